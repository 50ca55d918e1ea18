/*
 * Replaces each WhitePlayer or BlackPlayer that hits it with a prefab chosen by
 * gamelogic.tunnelCode, placed at x -1.2, y -3.01. White with green and black with grey give
 * Green; white with grey and black with green give White.
 */
using UnityEngine;

public class EnterColliderScript : MonoBehaviour
{
	
	public GameObject Green;
	public GameObject White;
	
	public Transform teleport;
	public Transform WhiteTransform;
	/// <summary>
	/// Set true by every swap except white with grey, and never reset here.
	/// </summary>
	public bool gameoverstatus;


	
	public static EnterColliderScript instance{get;set;}
	
	void Start ()
	{
		instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnCollisionEnter2D (Collision2D collision)
	{

		if(collision.gameObject.tag == "WhitePlayer" ||  collision.gameObject.tag == "BlackPlayer")
		{
			Debug.Log("Spawn collider");
		}

		if (collision.gameObject.tag == "WhitePlayer" && gamelogic.tunnelCode == "green") 
		{
			if(!gameoverstatus)
			{
				gameoverstatus = true;
			}

			// The incoming object is destroyed before its replacement is created; objects with
			// other tags are left as they are.
			Destroy (collision.gameObject);
			Instantiate (Green, new Vector3 (-1.2f, -3.01f, 0), Quaternion.Euler (new Vector3 (0, 0, 0)));

		}
		
		else if (collision.gameObject.tag == "WhitePlayer" && gamelogic.tunnelCode == "grey") 
		{
			Destroy (collision.gameObject);
			// This case takes its z from teleport, the black-with-grey case takes it from
			// WhiteTransform, and the other two use 0.
			Instantiate (White, new Vector3 (-1.2f, -3.01f, teleport.transform.position.z), Quaternion.Euler (new Vector3 (0, 0, 0)));

		}
		

		else if (collision.gameObject.tag == "BlackPlayer" && gamelogic.tunnelCode == "grey") 
		{
			Debug.Log("black with grey");
			if(!gameoverstatus)
			{
				gameoverstatus = true;
			}
			Destroy (collision.gameObject);
			Instantiate (Green, new Vector3 (-1.2f, -3.01f, WhiteTransform.transform.position.z), Quaternion.Euler (new Vector3 (0, 0, 0)));

		}
		
		else if (collision.gameObject.tag == "BlackPlayer" && gamelogic.tunnelCode == "green") 
		{
			Debug.Log("black with green");
			if(!gameoverstatus)
			{
				gameoverstatus = true;
			}
			Destroy (collision.gameObject);
			Instantiate (White, new Vector3 (-1.2f, -3.01f, 0), Quaternion.Euler (new Vector3 (0, 0, 0)));

		}
	}
	
	
}
