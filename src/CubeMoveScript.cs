/*
 * Moves its object down each physics step at speed units per second, and after every 60 seconds of
 * scaled time adds acceleration, for example 15 to 20.
 */
using UnityEngine;

public class CubeMoveScript : MonoBehaviour
{
	
	float time;
	public float speed = 15f;
	public float acceleration = 5.0f;

	public static CubeMoveScript instance{get;set;}
	
	
	
	void Start()
	{
		instance = this;
	}

	void FixedUpdate ()
	{
		ObjectMove ();
	}
	
	
	void Update()
	{
		time += Time.deltaTime;
		if (time >= 60f) 
		{
			time = 0;
			speed +=acceleration;
		}
		
	}
	void ObjectMove()
	{
		transform.Translate (Vector3.down * speed * Time.deltaTime);
	}
}
