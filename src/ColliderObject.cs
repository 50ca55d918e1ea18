/*
 * Counts players reaching the goal and ends the level either way. A WhitePlayer hit lowers the
 * remaining target in target and raises score; reaching levelCount pauses, shows the
 * congratulation panel and adds 0.5 to BoxScript.speed. A BlackPlayer hit pauses, shows the replay
 * panel, resets the level to 1 and sets GameOve so BoxScript's Start resumes after a reload.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColliderObject : MonoBehaviour
{

	
	public GameObject replayPanel;
	public GameObject gamePanel;
	public GameObject tunnel;
	public GameObject congratulationPanel;
	public GameObject House;
	public GameObject House1;
	public GameObject House2;
	public GameObject House3;
	public GameObject Smoke;
	public GameObject House4;
	public Text target;
	public Text score;
	public int Count = 0;
	int tempTarget;
	/// <summary>
	/// Number of whites needed to finish; if it is 0 or less, Count never equals it.
	/// </summary>
	public static int levelCount;

	public AudioClip saw;
	public AudioClip saw1;
	public bool see;


	public static ColliderObject instance{get;set;}



	void Start ()
	{

		instance = this;
		target.text = levelCount.ToString ();
		GetComponent<AudioSource> ().playOnAwake = false;
		GetComponent<AudioSource>().clip = saw;
		GetComponent<AudioSource> ().playOnAwake = false;
		// The second clip assignment replaces the first, so Play uses saw1.
		GetComponent<AudioSource>().clip = saw1;

	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		
		if (collision.gameObject.tag == "WhitePlayer") 
		{
			
			Count++;
			// target.text must hold an integer, which Start writes. With levelCount 5 it shows 5,
			// and after five whites it reads 0.
			tempTarget = int.Parse (target.text);
			tempTarget--;
			target.text = tempTarget.ToString ();
			
			score.text = Count.ToString();

			
			if (Count == levelCount) 
			{
				
				Count = 0;	
				tempTarget = 0;
				congratulationPanel.SetActive (true);
				Time.timeScale = 0;
				BoxScript.instance.tunnel.SetActive(false);
				gamePanel.SetActive (false);
				BoxScript.speed += 0.5f;
				BoxScript.instance.MenuCanvas.sortingOrder = 15;
				House.SetActive(false);
				House1.SetActive(false);
				House2.SetActive(false);
				House3.SetActive(false);
				House4.SetActive(false);
				Smoke.SetActive(false);
				
				GetComponent<AudioSource>().Play();
			}
		}
		if (collision.gameObject.tag =="BlackPlayer") 
		{

			Count = 0;
			Time.timeScale = 0;
			Handheld.Vibrate ();

			BoxScript.instance.MenuCanvas.sortingOrder = 15;
			replayPanel.SetActive (true);
			gamePanel.SetActive (false);
			scene2.instance.LevelCanvas.enabled = false;
			scene2.instance.MenuCanvas.enabled = true;
			BoxScript.instance.menuPanel.SetActive (false);
			gamePanel.SetActive (true);


			scene2.currentlevel = 1;
			
			Count = 0;
			// A false see is what makes BoxScript case 0 restore the houses and unpause on
			// restart.
			see = false;
			PlayerPrefs.SetInt("GameOve", 1);
			
			tunnel.SetActive(false);
			House.SetActive(false);
			House1.SetActive(false);
			House2.SetActive(false);
			House3.SetActive(false);
			House4.SetActive(false);
			Smoke.SetActive(false);
			
			GetComponent<AudioSource>().Play();
		}
		
	}
	
}
