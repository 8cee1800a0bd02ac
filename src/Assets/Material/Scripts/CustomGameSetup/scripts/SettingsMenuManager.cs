/*
 * Keeps the menu music volume in step with a slider, writing each value to the Canvas AudioSource
 * and to GameSettings.menuVolume.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenuManager : MonoBehaviour
{

	public Slider menuVolumeSlider;

	public void Start()
	{
		menuVolumeSlider.onValueChanged.AddListener (delegate {
			MenuVolumeChanged (menuVolumeSlider.value);
		});
		// Applies the slider's starting value once, so the volume matches before any change.
		MenuVolumeChanged (menuVolumeSlider.value);
	}
	
	public void MenuVolumeChanged (float value)
	{
		try {
			AudioSource menumusic = GameObject.Find("Canvas").GetComponent<AudioSource>();
			menumusic.volume = value;
			GameSettings.menuVolume = value;
		} 
		catch(UnityException ex) {
			Debug.LogError(ex.Message);
			Debug.LogError(ex.StackTrace);
		}
	}


}
