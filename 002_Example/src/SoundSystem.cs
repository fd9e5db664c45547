/*
 * Stores music and sound on/off as 1 or 0 in PlayerPrefs and mirrors them onto objects: a
 * background-music object, an all-sounds object and paired On/Off controls. Awake seeds the
 * defaults, and Start applies the saved state. The four toggle methods then change the display and
 * the saved value together. SoundClose and settingson hide and show the settings panel, pausing
 * the game while it is open in the match modes.
 */
using UnityEngine;

public class SoundSystem : MonoBehaviour {

	public GameObject Soundsystem;
	public GameObject MusicOnslider;
	public GameObject MusicOffSlider;
	public GameObject SoundOnSlider;
	public GameObject SoundoffSlider;

	public GameObject BGM;
	public GameObject AllSounds;
	// Use this for initialization

	void Awake()
	{
		// Writing back the value read with default 1 stores 1 on first run, so later reads that
		// give no default see music and sound as on.
		PlayerPrefs.SetInt("Music" , PlayerPrefs.GetInt("Music", 1));
		PlayerPrefs.SetInt ("Sound" ,PlayerPrefs.GetInt("Sound", 1));
	}
	void Start () {
		// When a channel is on, its On control is hidden and its Off control shown, so the visible
		// control is the one that switches to the other state.
		if(PlayerPrefs.GetInt("Music") == 1)
		{
			BGM.SetActive (true);
			MusicOnslider.SetActive (false);
			MusicOffSlider.SetActive (true);
		}else
		{
			BGM.SetActive (false);
			MusicOnslider.SetActive (true);
			MusicOffSlider.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Sound") == 1) 
		{
			AllSounds.SetActive (true);
			SoundOnSlider.SetActive (false);
			SoundoffSlider.SetActive (true);
		} else 
		{
			AllSounds.SetActive (false);
			SoundOnSlider.SetActive (true);
			SoundoffSlider.SetActive (false);
		}
	}

	public void MusicOn()
	{
		MusicOnslider.SetActive (false);
		MusicOffSlider.SetActive (true);
		PlayerPrefs.SetInt("Music" , 1);
		BGM.SetActive (true);
	}
	public void MusicOff()
	{
		MusicOnslider.SetActive (true);
		MusicOffSlider.SetActive (false);
		PlayerPrefs.SetInt("Music" , 0);
		BGM.SetActive (false);
	}
	public void SoundOn()
	{
		SoundOnSlider.SetActive (false);
		SoundoffSlider.SetActive (true);
		PlayerPrefs.SetInt ("Sound" ,1);
		AllSounds.SetActive (true);
	}
	public void SoundOff()
	{
		SoundOnSlider.SetActive (true);
		SoundoffSlider.SetActive (false);
		PlayerPrefs.SetInt ("Sound" ,0);
		AllSounds.SetActive (false);
	}
	public void SoundClose()
	{
		// Expects a MatchManagerScript on this same GameObject. In the daily challenge, tournament
		// and campaign modes, closing resumes time, undoing the timeScale 0 that settingson sets
		// in those modes only.
		if (GetComponent<MatchManagerScript> ().gamemode == MatchManagerScript.GameMode.DailyChallenge  || GetComponent<MatchManagerScript> ().gamemode == MatchManagerScript.GameMode.Tournment ||
			GetComponent<MatchManagerScript> ().gamemode == MatchManagerScript.GameMode.Campaign) 
		{
			Soundsystem.SetActive (false);
			Time.timeScale = 1;
		}else
		{
			Soundsystem.SetActive (false);
		}
	}
	public void settingson()
	{
		if (GetComponent<MatchManagerScript> ().gamemode == MatchManagerScript.GameMode.DailyChallenge  || GetComponent<MatchManagerScript> ().gamemode == MatchManagerScript.GameMode.Tournment ||
			GetComponent<MatchManagerScript> ().gamemode == MatchManagerScript.GameMode.Campaign) 
		{
			Soundsystem.SetActive (true);
			Time.timeScale = 0;
		}else
		{
			Soundsystem.SetActive (true);
		}
	}
}
