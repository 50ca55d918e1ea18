/*
 * Each click on the tunnel toggles it between green and grey, swapping its sprite and setting the
 * static tunnelCode that EnterColliderScript reads to choose a replacement.
 */
using UnityEngine;

public class gamelogic : MonoBehaviour
{
	
	public Sprite greenTunnel;
	public Sprite greyTunnel;
	public bool click = true;
	public string trminal = "green";
	public static string tunnelCode = "green";
	public GameObject tunnelAnimator;
	private SpriteRenderer sr;
	public static gamelogic instance{get;set;}
	
	// Use this for initialization
	void Start ()
	{
		// Static fields outlive a scene reload, so Start sets tunnelCode back to green, matching
		// click's starting value.
		trminal = "green";
		tunnelCode = "green";
		instance = this;
		sr = this.gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{          
	
	}

	
	
	public void OnMouseDown ()
	{
		if (click == true) {
			click = !click;
			sr.sprite = greyTunnel;
			trminal = "grey";
			tunnelCode = "grey";
		} else {
			click = !click;
			sr.sprite = greenTunnel;
			trminal = "green";
			tunnelCode = "green";
		}
		
	}

}
