/*
 * Declares a coroutine field and empty Start and Update methods, and does nothing else.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirstColliderScript : MonoBehaviour
{
	IEnumerator coroutine;
	

	void Start()
	{
	}
	
	void Update()
	{
		
	}

}
