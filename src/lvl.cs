using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the lock image for one level button. It adds no behaviour of its own.
/// </summary>
public class lvl : MonoBehaviour
{

	public Image lvl_lock;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
