/*
 * Button handlers for the main menu. Settings and Cosmetics toggle two panels, of which at most
 * one is open, and hide the gesture controls while either is open. Play and Credits fade to black
 * and then load a scene by build index. Volumes are kept in PlayerPrefs as integers, seeded to 100
 * on first run, and only the music value drives AudioListener.volume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainMenuFunctions : MonoBehaviour {

	public GameObject settingsMenu;
	public GameObject cosmeticsMenu;
	public GameObject gestureControls;
	public GameObject musicVolumeSlider;
	public GameObject effectsVolumeSlider;
	
	// Use this for initialization
	void Start ()
	{
		// Replaces any inspector value; if no object has the Gestures tag the field becomes null,
		// which the toggles below check for.
		gestureControls = GameObject.FindGameObjectWithTag("Gestures");
		cosmeticsMenu.SetActive(false);
		settingsMenu.SetActive(false);
		
		if(PlayerPrefs.HasKey("EffectsVolume"))
		{
			effectsVolumeSlider.GetComponent<Slider>().value = PlayerPrefs.GetInt("EffectsVolume");
		}
		else
		{
			effectsVolumeSlider.GetComponent<Slider>().value = 100;
			PlayerPrefs.SetInt("EffectsVolume", 100);
			PlayerPrefs.Save();
		}
		if(PlayerPrefs.HasKey("MusicVolume"))
		{
			musicVolumeSlider.GetComponent<Slider>().value = PlayerPrefs.GetInt("MusicVolume");
		}
		else
		{
			musicVolumeSlider.GetComponent<Slider>().value = 100;
			PlayerPrefs.SetInt("MusicVolume", 100);
			PlayerPrefs.Save();
		}
		UpdateVolume();
	}
	
	public void Play()
	{
		StartCoroutine(FadeOutWithDelay(2));
	}
	
	public void FacebookLink()
	{
		Application.OpenURL("http://facebook.com/solrelin/");
	}

	public void Credits()
	{
		StartCoroutine(FadeOutWithDelay(35));
	}
	
	/// <summary>
	/// level is a build index for Application.LoadLevel.
	/// </summary>
	IEnumerator FadeOutWithDelay(int level)
	{
		SceneFadeInOut script = GameObject.Find("Scripts").GetComponent<SceneFadeInOut>();
		// Zero delay and a 0.5 s fade, followed by a 0.6 s wait, let the screen go black before
		// the scene loads; an object named Scripts with a SceneFadeInOut must exist.
		script.fadeOutDelay = 0;
		script.fadeOutDuration = 0.5f;
		script.FadeToBlack();
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel(level);
	}
	
	public void Cosmetics()
	{
		settingsMenu.SetActive(false);
		
		// The other panel is always closed first, so gestures come back exactly when this toggle
		// closes the last open panel.
		if(cosmeticsMenu.activeInHierarchy)
		{
			cosmeticsMenu.SetActive(false);
			if(gestureControls)
			{
				gestureControls.SetActive(true);
			}
		}
		else
		{
			cosmeticsMenu.SetActive(true);
			if(gestureControls)
			{
				gestureControls.SetActive(false);
			}
		}
	}
	
	public void Settings()
	{
		cosmeticsMenu.SetActive(false);
		
		if(settingsMenu.activeInHierarchy)
		{
			settingsMenu.SetActive(false);
			if(gestureControls)
			{
				gestureControls.SetActive(true);
			}
		}
		else
		{
			settingsMenu.SetActive(true);
			if(gestureControls)
			{
				gestureControls.SetActive(false);
			}
		}
	}
	
	public void MusicVolumeChanged()
	{
		// Values are written only while the settings panel is active, so a slider value set while
		// it is hidden, as in Start, is not saved back.
		if(settingsMenu.activeInHierarchy)
		{
			PlayerPrefs.SetInt("MusicVolume", Mathf.RoundToInt(musicVolumeSlider.GetComponent<Slider>().value));
			PlayerPrefs.Save();
		}
		UpdateVolume();
	}
	
	public void EffectsVolumeChanged()
	{
		if(settingsMenu.activeInHierarchy)
		{
			PlayerPrefs.SetInt("EffectsVolume", Mathf.RoundToInt(effectsVolumeSlider.GetComponent<Slider>().value));
			PlayerPrefs.Save();
		}
		UpdateVolume();
	}
	
	public void UpdateVolume()
	{
		// Dividing by 100f turns a stored 100 into full volume 1.0 and 50 into 0.5; EffectsVolume
		// is saved but not applied here.
		AudioListener.volume = ((PlayerPrefs.GetInt("MusicVolume")/100f));
	}
}
