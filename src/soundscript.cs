/*
 * Keeps the two toggles opposite and saves the choice as bgsound 1 or 0; every frame, Update
 * enables or disables the background AudioSource from that saved value.
 */
using UnityEngine;
using UnityEngine.UI;

public class soundscript : MonoBehaviour
{
	public Toggle on_tog , off_tog;
	public AudioSource bg_sound;
	// Use this for initialization
	void Start ()
	{
		
	}

	public void OnBtnClicked(Toggle tog)
	{
		switch (tog.name)
		{
			case "on tog":
				if (tog.isOn)
				{
					PlayerPrefs.SetInt("bgsound",1);
					off_tog.isOn = false;
				}
				else
				{
					PlayerPrefs.SetInt("bgsound",0);
					off_tog.isOn = true;
				}
			break;

			case "off tog":
				if (tog.isOn)
				{
					PlayerPrefs.SetInt("bgsound",0);
					on_tog.isOn = false;
				}
				else
				{
					PlayerPrefs.SetInt("bgsound",1);
					on_tog.isOn = true;
				}
			break;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

		// GetInt returns 0 for an unset key, so background sound stays off until a toggle stores
		// 1.
		if (PlayerPrefs.GetInt("bgsound")==0)
			{
				bg_sound.enabled = false;
			}
			else
			{
				bg_sound.enabled = true;
			}
			
	}
}
