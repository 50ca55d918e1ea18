/*
 * Moves its object right on each physics step at the shared BoxScript.speed, read fresh each step
 * so speed changes affect objects already moving.
 */
using UnityEngine;

public class moveElement : MonoBehaviour
{

	float time;
	public float speed = 1.2f;
	public float acceleration = 5.0f;
	// Use this for initialization
	void Start ()
	{
		speed = BoxScript.speed;
	}

	void FixedUpdate ()
	{
		ObjectMove ();
	}
	
	
	void Update()
	{
		
		
		
	}
	void ObjectMove()
	{
		transform.Translate (Vector3.right * BoxScript.speed  * Time.deltaTime);
	}
}
