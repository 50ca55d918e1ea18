using UnityEngine;

/// <summary>
/// Only logs collisions and has no game effect.
/// </summary>
public class devilCircle : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	
			
	}

	void OnCollisionEnter2D (Collision2D collision)
		{
		Debug.Log("Collision Occur");
		
		}
}
