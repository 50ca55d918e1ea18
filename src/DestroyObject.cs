/*
 * Destroys whatever collides with it, first logging the name when that name is "Enemy".
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour
{

	

	void OnCollisionEnter2D (Collision2D collision)
	{
		
		if(collision.gameObject.name == "Enemy")
        {
            Debug.Log("collision name = "+ collision.gameObject.name);
        }

		Destroy (collision.gameObject);
	}
}
