/*
 * Runs the main scene's spawning, its menu, level and pause screens, and the sound setting. Start
 * reads the PlayerPrefs flags "Reload", "GameOve" and "Check" to choose whether the scene opens on
 * the menu, the level screen or a resumed level. OnMainBtnClick and ColliderObject set those flags
 * before scene 0 is loaded again. Update counts down between spawns, and Spawn places a random Box
 * prefab at a fixed start point. OnMainBtnClick maps button numbers to screen changes by toggling
 * panels, canvases, ColliderObject's houses and Time.timeScale, while the static speed is read by
 * moveElement and raised by ColliderObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class BoxScript : MonoBehaviour
{
	
	public GameObject pauseBtn;
	public GameObject gamePlay;
	public GameObject pausePanel;

	public GameObject menuPanel;
	public GameObject reaskPanel;
	public GameObject sharePanel;
	/// <summary>
	/// Tracks whether sound is on; OnSoundBtnClick flips it and switchSound sets it from the saved
	/// choice.
	/// </summary>
	public bool click = false;
	/// <summary>
	/// When false, the next Spawn call creates nothing and only sets this back to true.
	/// </summary>
	public bool spwnObject = true;
	public Image SoundOff;
	public Image SoundOn;
	public Transform teleport;
	/// <summary>
	/// Number of spawns Update still has to make; each spawn lowers it by one, and spawning stops
	/// at zero.
	/// </summary>
	public static int peopleCount = 0;
	/// <summary>
	/// Spawn picks from these prefabs at random, so the array must hold at least one.
	/// </summary>
	public GameObject[] Box;
	public GameObject tunnel;
	public SpriteRenderer house;
	public float spawnTime = 1.3f;
	[Space(3)]
    public float waitingForNextSpawn = 20f;
    /// <summary>
    /// Time left before the next spawn; starting at 20 means the first spawn also waits 20 seconds.
    /// </summary>
    public float theCountdown = 20f;
    // The wait that the scene starts with, which each level reduces by its own step.
    public float baseWaitingForNextSpawn{get;set;}
    /// <summary>
    /// Must be true, along with a positive peopleCount, for Update to count down at all.
    /// </summary>
    public static bool spawnFlag;
	public SpriteRenderer House1;
	public SpriteRenderer House2;
	public SpriteRenderer House3;
	public SpriteRenderer House4;
    public SpriteRenderer House5;
    public SpriteRenderer smoke;
    public GameObject house1;
	public GameObject house2;
	public GameObject house3;
	public GameObject house4;
	public GameObject house5;
	public Canvas LevelCanvas;
	public Canvas MenuCanvas;
	/// <summary>
	/// Set in Start; ColliderObject reaches tunnel, menuPanel and MenuCanvas through it.
	/// </summary>
	public static BoxScript instance{get;set;}
 
 

	
	/// <summary>
	/// Chooses the opening screen from flags left by the previous load. The Reload check and the
	/// GameOve/Check checks are separate, so both can act in one call. Relies on scene2.instance
	/// and ColliderObject.instance already being assigned.
	/// </summary>
	void Start ()
	{
		
		instance = this;
		// Captures the inspector value before anything later changes waitingForNextSpawn.
		baseWaitingForNextSpawn = waitingForNextSpawn;
		
	    House1.enabled = false;
		House2.enabled = false;
		House3.enabled = false;

		House4.enabled = false;
		House5.enabled = false;

		house1.SetActive(false);
		house2.SetActive(false);
		house3.SetActive(false);

		house4.SetActive(false);
		house5.SetActive(false);

		scene2.instance.tunnel.sortingOrder = 3;

		// Reload 1 opens straight into play. Case 1 and then case 10 of OnMainBtnClick run first,
		// so timeScale ends at 1, and the canvas lines after them override what case 10 set.
		if(PlayerPrefs.GetInt("Reload") == 1)
		{
			
			
			menuPanel.SetActive(false);
			OnMainBtnClick(1);
			OnMainBtnClick(10);
			gamePlay.SetActive(false);
			
			
			
			
			ColliderObject.instance.House.SetActive(true);
	        ColliderObject.instance.House1.SetActive(true);
	        ColliderObject.instance.House2.SetActive(true);
	        ColliderObject.instance.House3.SetActive(true);
	        ColliderObject.instance.House4.SetActive(true);
	        ColliderObject.instance.Smoke.SetActive(true);
			
			
			
		   instance.MenuCanvas.sortingOrder = 17;
		   LevelCanvas.enabled = true;
		   MenuCanvas.enabled = false;
		   LevelCanvas.sortingOrder = 26;

           // Cleared so the next load does not take this path again.
           PlayerPrefs.SetInt("Reload", 0);
		   
	       

		   
		   Time.timeScale = 1;

		   menuPanel.SetActive(false);
		   
		}
		else
		{
			menuPanel.SetActive(true);
			MenuCanvas.enabled = true;
			LevelCanvas.enabled = false;
			
			menuPanel.SetActive(true);

		}
		
		

		// Resume path after a BlackPlayer hit or case 16. It needs GameOve 1 and Check 0, so a
		// pending Check takes priority. The level shown is one past the saved lastLevel, so
		// lastLevel 4 gives "Level: 5".
		if (PlayerPrefs.GetInt ("GameOve") == 1 && PlayerPrefs.GetInt ("Check") == 0) 
		{
			// Cleared first so each set of the flag causes only one resume.
			PlayerPrefs.SetInt ("GameOve", 0);
			scene2.instance.LevelCanvas.enabled = false;
			scene2.instance.MenuCanvas.enabled = true;
		    instance.menuPanel.SetActive (false);

		    ColliderObject.instance.gamePanel.SetActive(true);

		    Debug.Log("Current Level " + PlayerPrefs.GetInt("lastLevel"));
		    scene2.instance.OnLevelCount(PlayerPrefs.GetInt("lastLevel"));
		    scene2.currentlevel = PlayerPrefs.GetInt("lastLevel")+1;
			scene2.instance.levelValue.text = "Level: " + scene2.currentlevel.ToString ();
			ColliderObject.instance.Count = 0;
			ColliderObject.instance.replayPanel.SetActive (false);
			ColliderObject.instance.see = true;
			spwnObject = true;
			scene2.instance.MenuCanvas.sortingOrder = 0;
     	   scene2.instance.tunnel.sortingOrder=3;
		   ColliderObject.instance.see = true;
		   tunnel.SetActive(true);
		   Debug.Log("StartCalled...!!!");
		}
		else if(PlayerPrefs.GetInt ("Check") == 1)
		{
			// Check 1 is set by cases 13 and 15 before they reload scene 0. This branch opens the
			// level canvas with the game paused and then clears the flag.
			Time.timeScale = 0;
			menuPanel.SetActive(false);
			LevelCanvas.enabled = true;
			LevelCanvas.sortingOrder = 26;
			PlayerPrefs.SetInt ("Check", 0);
			Debug.Log("StartCalled...22222!!!");
		}
	
		
		else 
		{
			
			MenuCanvas.enabled = true;
			menuPanel.SetActive(true);
			
			
			 
		}
		

		// The coroutine makes one countdown step and at most one spawn, then ends; repeated
		// spawning comes from Update.
		StartCoroutine("OnPeople");

		house.sortingOrder = 19;


		// Applies the saved sound choice; switchSound decides what an unset value means.
		switchSound (PlayerPrefs.GetString ("Sound"));

        ColliderObject.instance.Smoke.SetActive(true);
        
    }
    
	
	/// <summary>
	/// The countdown uses the scaled Time.deltaTime, so it halts while Time.timeScale is 0. With
	/// peopleCount 3 and a 20 s wait, spawns come at about 20, 40 and 60 seconds, then stop.
	/// </summary>
	void Update ()
	{
       
		if (peopleCount > 0 && spawnFlag) 
		{
			theCountdown -= Time.deltaTime;
			if (theCountdown <= 0) 
			{
            		
                Spawn ();
				theCountdown = waitingForNextSpawn;
				peopleCount--;
			}
		}
	
      
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{
			// On Android, Escape sends the app to the background through the current activity
			// instead of ending it; on other platforms it quits.
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
				activity.Call<bool>("moveTaskToBack", true);
			}
			else
			{
				Application.Quit();
			}
		}
	}
	
	
	/// <summary>
	/// Shared walking speed that every moveElement reads on each physics step. ColliderObject adds
	/// 0.5 per completed level, and case 10 resets it from levelSpeed.
	/// </summary>
	public static float speed = 2f;

	/// <summary>
	/// The speed that the level last set, which screen 10 lowers.
	/// </summary>
	public static float levelSpeed = 2f;
	
	/// <summary>
	/// Creates one random Box prefab at x -9.22, y -3.01, using teleport's z. If spwnObject is
	/// false, the call spawns nothing and only flips the flag, so the following call spawns.
	/// </summary>
	public void Spawn () 
	{
		
			
        if (spwnObject) 
		{
			Instantiate (Box[Random.Range (0, Box.Length)], new Vector3 (-9.22f, -3.01f, teleport.transform.position.z), Quaternion.Euler (new Vector3 (0, 0, 0)));
		} 
		else 
		{
			spwnObject = !spwnObject;
		}
	}
	
	/// <summary>
	/// Counts down only when ColliderObject.levelCount is positive. A spawn here also resets
	/// theCountdown, which Update uses as well.
	/// </summary>
	IEnumerator OnPeople () 
	{
		theCountdown -= Time.deltaTime;
        if (ColliderObject.levelCount>0) 
		{
			if (theCountdown <= 0) {

				Spawn ();
				theCountdown = waitingForNextSpawn;
				
			}
		}
		yield return new WaitForSeconds (0f);
		
		
	}
	
	/// <summary>
	/// Button handler keyed by number; values outside 0 to 16 do nothing. Several cases reload
	/// scene 0, after which Start reads the PlayerPrefs flags set here.
	/// </summary>
	public void OnMainBtnClick (int button)
	{
		switch (button) {
		// Restart. If see is true, this only logs. If see is false, as ColliderObject leaves it
		// after a BlackPlayer hit, it clears GameOve, restores the houses and unpauses. Either way
		// scene 0 is loaded again.
		case 0:
			if (ColliderObject.instance.see == true) {
				Debug.Log("Test...!!!");
			}
			else{
				PlayerPrefs.SetInt ("GameOve", 0);
				ColliderObject.instance.House.SetActive(true);
				ColliderObject.instance.House1.SetActive(true);
				ColliderObject.instance.House2.SetActive(true);
				ColliderObject.instance.House3.SetActive(true);
				ColliderObject.instance.House4.SetActive(true);
				ColliderObject.instance.Smoke.SetActive(true);
				
				scene2.instance.tunnel.sortingOrder = 3;
				
				
				house1.SetActive(false);
				house2.SetActive(false);
				house3.SetActive(false);
				house4.SetActive(false);
				house5.SetActive(false);
			    Time.timeScale = 1;
			}
			
			gamePlay.SetActive(true);
			ColliderObject.instance.replayPanel.SetActive(false);
			scene2.instance.MenuCanvas.sortingOrder = 0;
			SceneManager.LoadScene (0);
			
		    // SceneManager.LoadScene completes on the next frame, so the tagged players still
		    // exist here and are destroyed.
		    DestroyAll("WhitePlayer");
			DestroyAll("BlackPlayer");
			break;
			
		// Level-select screen: pauses, shows the level canvas, hides the play objects and shows
		// ColliderObject's houses.
		case 1:
			 Time.timeScale = 0;
			
			LevelCanvas.enabled = true;
		    MenuCanvas.enabled= false;
			menuPanel.SetActive(false);
			reaskPanel.SetActive(false);
			gamePlay.SetActive(false);
			tunnel.SetActive(false);
			
			
			
			
			House1.enabled = false;
		    House2.enabled = false;
		    House3.enabled = false;
		    House4.enabled = false;
		    House5.enabled = false;

            scene2.instance.LevelCanvas.sortingOrder = 17;

		    ColliderObject.instance.House.SetActive(true);
			ColliderObject.instance.House1.SetActive(true);
			ColliderObject.instance.House2.SetActive(true);
			ColliderObject.instance.House3.SetActive(true);
			ColliderObject.instance.House4.SetActive(true);
			ColliderObject.instance.Smoke.SetActive(true);
            
			break;
		
			// Opens the reask panel paused, leaving the play area visible.
			case 2:
			reaskPanel.SetActive(true);
			Time.timeScale = 0;
			Debug.Log("PlayTrue...!!!");
			break;
			
			// Like case 2, but it also hides play, the tunnel and ColliderObject's houses, shows
			// this script's house sprites and puts the menu canvas at order 10.
			case 3:
			
			Time.timeScale = 0;
			gamePlay.SetActive(false);
			reaskPanel.SetActive(true);
			tunnel.SetActive(false);
			instance.MenuCanvas.sortingOrder = 10;
			ColliderObject.instance.House.SetActive(false);
			ColliderObject.instance.House1.SetActive(false);
			ColliderObject.instance.House2.SetActive(false);
			ColliderObject.instance.House3.SetActive(false);
			ColliderObject.instance.House4.SetActive(false);
			ColliderObject.instance.Smoke.SetActive(false);
			
			House1.enabled = true;
		    House5.enabled = true;
		    House2.enabled = true;
		    House3.enabled = true;
		    House4.enabled = true;

			ColliderObject.instance.Smoke.SetActive(true);


			
			Debug.Log("PauseTrue...!!!");
			
			break;
			
			case 4:
			Time.timeScale = 0;
			pausePanel.SetActive (true);
			
			break;
			
		// GameOve is cleared before quitting so the next launch does not resume.
		case 5:
			PlayerPrefs.SetInt ("GameOve", 0);
			Application.Quit ();
			break;
		
		case 6:
			Time.timeScale = 1;
			pauseBtn.SetActive (true);
			reaskPanel.SetActive (false);
			break;
			
		// Resumes from the reask panel: unpauses and shows this script's house sprites and
		// objects, and hides ColliderObject's houses but keeps its smoke.
		case 7:
			Time.timeScale = 1;
			gamePlay.SetActive (true);
			reaskPanel.SetActive (false);
			tunnel.SetActive (true);
			scene2.instance.tunnel.sortingOrder=3;
			ColliderObject.instance.House.SetActive (false);
			ColliderObject.instance.House1.SetActive (false);
			ColliderObject.instance.House2.SetActive (false);
			ColliderObject.instance.House3.SetActive (false);
			ColliderObject.instance.House4.SetActive (false);
			ColliderObject.instance.Smoke.SetActive (true);

			smoke.sortingOrder = 0;
			House1.enabled = true;
		    House2.enabled = true;
		    House3.enabled = true;
		    House4.enabled = true;
		    House5.enabled = true;

		    house1.SetActive(true);
			house2.SetActive(true);
			house3.SetActive(true);
			house4.SetActive(true);
			house5.SetActive(true);

			instance.MenuCanvas.sortingOrder = 0;


			
			Debug.Log("PauseTrue...!!!");
			break;
			
			case 8:
			sharePanel.SetActive (true);
			pausePanel.SetActive (false);
			break;
			
			case 9:
			sharePanel.SetActive (false);
			pausePanel.SetActive (true);
			break;

			// Enters play: unpauses, shows the tunnel and house sprites, and clears Reload.
			case 10:
			Time.timeScale = 1;
			menuPanel.SetActive(false);
			reaskPanel.SetActive(false);
			gamePlay.SetActive(true);
			tunnel.SetActive(true);


			LevelCanvas.enabled = false;
		    MenuCanvas.enabled= true;
			// Each entry into play through this screen walks at the level's speed less 0.5.
			speed = levelSpeed - 0.5f;

			House1.enabled = true;
		    House2.enabled = true;
		    House3.enabled = true;
		    House4.enabled = true;
		    House5.enabled = true;

			ColliderObject.instance.Smoke.SetActive(false);
			PlayerPrefs.SetInt("Reload", 0);
			break;
			
			case 11:
				Time.timeScale = 1;
				gamePlay.SetActive(true);
				pausePanel.SetActive(false);
				menuPanel.SetActive(false);
				tunnel.SetActive(true);
				reaskPanel.SetActive (false);
				break;
				
			case 12:
			LevelCanvas.enabled = false;
		    MenuCanvas.enabled= true;
			menuPanel.SetActive(true);
			break;
			
			// Check 1 makes the reloaded scene's Start open paused on the level canvas.
			case 13:
			LevelCanvas.enabled = true;
		    MenuCanvas.enabled= false;
			menuPanel.SetActive(false);
			tunnel.SetActive(false);
			scene2.instance.Smoke.sortingOrder=-1;
			 PlayerPrefs.SetInt ("Check", 1);
			SceneManager.LoadScene (0);
			
			break;
			
			case 14:
			
			// Plain reload; the flags already stored decide what Start shows.
			SceneManager.LoadScene (0);
			
			break;
			
			case 15:
			
			LevelCanvas.enabled = true;
		    MenuCanvas.enabled= false;
			menuPanel.SetActive(false);
			scene2.instance.Smoke.sortingOrder=-1;
			// Unlocks levels through scene2 and restarts from level 1. Setting Check makes Start
			// open the level canvas paused after the reload.
			scene2.instance.on_lvl_unlock();
			scene2.currentlevel = 1;
			
			instance.LevelCanvas.sortingOrder = 26;
			PlayerPrefs.SetInt("Check", 1);
			SceneManager.LoadScene (0);
			
			break;
			
			case 16:
            
			Time.timeScale = 1;
			// GameOve 1 before the reload makes Start's resume path continue at lastLevel + 1; the
			// tagged players are destroyed before loading.
			PlayerPrefs.SetInt ("GameOve", 1);
			menuPanel.SetActive(false);
			reaskPanel.SetActive(false);
			gamePlay.SetActive(true);
			tunnel.SetActive(true);


			LevelCanvas.enabled = false;
		    MenuCanvas.enabled= true;
			ColliderObject.instance.House.SetActive(true);
			ColliderObject.instance.House1.SetActive(true);
			ColliderObject.instance.House2.SetActive(true);
			ColliderObject.instance.House3.SetActive(true);
			ColliderObject.instance.House4.SetActive(true);
			ColliderObject.instance.Smoke.SetActive(true);

			ColliderObject.instance.Smoke.SetActive(true);
			instance.MenuCanvas.sortingOrder = 0;
			
			DestroyAll("WhitePlayer");
			DestroyAll("BlackPlayer");
			
			SceneManager.LoadScene (0);
			break;
			
		}
	}
	
	
	/// <summary>
	/// Toggles sound from click: mutes or restores AudioListener.volume, swaps the icons and saves
	/// the choice under "Sound" for switchSound on the next Start.
	/// </summary>
	public void OnSoundBtnClick ()
	{
		
		if (click == true) {
			click = false;
			AudioListener.volume = 0;
			SoundOff.enabled = true;
			SoundOn.enabled = false;
			
			PlayerPrefs.SetString ("Sound", "SoundOff");
		} else {
			click = true;
			AudioListener.volume = 1;
			SoundOff.enabled = false;
			SoundOn.enabled = true;
			PlayerPrefs.SetString ("Sound", "SoundOn");
		}
	}
	
	
	/// <summary>
	/// Applies a saved choice without saving it. Only "SoundOff" mutes; any other value, including
	/// an unset key, turns sound on.
	/// </summary>
	public void switchSound (string isSound)
	{
		if (isSound.Equals ("SoundOff")) {
			
			click = false;
			AudioListener.volume = 0;
			SoundOff.enabled = true;
			SoundOn.enabled = false;
			
		} else {
			click = true;
			AudioListener.volume = 1;
			SoundOff.enabled = false;
			SoundOn.enabled = true;
		}
		
		
	}
	
	
	/// <summary>
	/// Clears all three reload flags so a fresh launch opens on the menu.
	/// </summary>
	void OnApplicationQuit ()
	{
		PlayerPrefs.SetInt ("GameOve", 0);
		PlayerPrefs.SetInt ("Reload", 0);
		PlayerPrefs.SetInt ("Check", 0);
		Debug.Log ("Application ending after " + Time.time + " seconds");
	}
	
	/// <summary>
	/// Destroys every active object with the given tag; Unity removes them at the end of the frame.
	/// </summary>
	public void DestroyAll(string tag)
	{
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag(tag);
		for(var i=0; i<gos.Length; i++)
		{
			Destroy(gos[i]);
		}
	}
}
