/*
 * Binds one slider to either effect or music volume. Awake restores the saved value from
 * PlayerPrefs, or 1.0 when none is stored. Start hooks SliderUpdate to onDragFinished, which saves
 * the value under the same key and applies it to the GuiSoundManager or the GameManager's menu
 * music. OnDestroy unhooks it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingsSlider : MonoBehaviour {

	public enum SettingType
	{
		EffectVolume,
		MusicVolume,
	}

	public UIProgressBar slider;
	public SettingType type;
	EventDelegate evt;

	// Use this for initialization
	void Awake () {
		switch(type)
		{
			case SettingType.EffectVolume:
				if(PlayerPrefs.HasKey("OptionEffectVolume"))
				{
					slider.value = PlayerPrefs.GetFloat("OptionEffectVolume");
				}
				else
				{
					slider.value = 1.0f;
				}
				break;
			case SettingType.MusicVolume:
				if (PlayerPrefs.HasKey("OptionMusicVolume"))
				{
					slider.value = PlayerPrefs.GetFloat("OptionMusicVolume");
				}
				else
				{
					slider.value = 1.0f;
				}
				break;
		}

	}
	
	// Use this for initialization
	void Start () {
		slider.onDragFinished += SliderUpdate;
	}
	
	public void OnDragFinished()
	{
		SliderUpdate();
	}
	
	/// <summary>
	/// The PlayerPrefs keys here must match those read in Awake, or the saved volume is not
	/// restored next time.
	/// </summary>
	public void SliderUpdate()
	{
		switch(type)
		{
			case SettingType.EffectVolume:
				PlayerPrefs.SetFloat("OptionEffectVolume", slider.value);
				FindObjectOfType<GuiSoundManager>().SetVolume(slider.value, true);
				break;
			case SettingType.MusicVolume:
				Debug.Log("sliderVolume is: " + slider.value);
				PlayerPrefs.SetFloat("OptionMusicVolume", slider.value);
				FindObjectOfType<GameManager>().mainMenuMusic.volume = slider.value;
				break;
			default:
				break;
		}
	}

	void OnDestroy()
	{
		slider.onChange.Remove(evt);
		slider.onDragFinished -= SliderUpdate;
	}
}
