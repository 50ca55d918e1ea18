/*
 * Shows wall-clock time since Start as mm:ss. It keeps running while Time.timeScale is 0, and the
 * minutes wrap after an hour, so 75 minutes shows 15.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour 
{
	private System.DateTime startTime;
	private System.TimeSpan elapsedTime;
	public Text timerText;
	
	void Start () 
	{
		
		startTime = System.DateTime.Now;
	}
	
	
	void LateUpdate () 
	{
		elapsedTime = System.DateTime.Now - startTime;
		string timer = string.Format("{0:00}:{1:00}", elapsedTime.Minutes , elapsedTime.Seconds);
		Debug.Log(timer);
		timerText.text = timer;
	}
}
