using UnityEngine;

/// <summary>
/// Empty behaviour, kept only so it can be attached in scenes.
/// </summary>
public class exitCollider : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
