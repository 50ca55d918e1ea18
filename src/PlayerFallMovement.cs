/*
 * Same falling motion as CubeMoveScript: moves down by speed per second on each physics step, and
 * adds acceleration to speed after each 60 seconds of scaled time.
 */
using UnityEngine;

public class PlayerFallMovement : MonoBehaviour
{
	
	public static PlayerFallMovement instance{get;set;}
	
	
	
	void Start()
	{
		instance = this;
	}
	
	float time;
	public float speed = 15f;
	public float acceleration = 5.0f;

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
