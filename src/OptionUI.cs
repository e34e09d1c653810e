/*
 * An options panel bound to SettingData.Instance: on enable it shows the sound, music and language
 * state and loads the sensitivity slider, and on disable it saves the settings. The buttons toggle
 * effect or music volume between 0 and 1 and then refresh the marks. Each method that reads
 * settings expects SettingData.Instance to exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionUI : DCAnimateClose 
{
	public Text langaugeNameText;
	public Text sensitiveText;

	public GameObject soundStateMark;
	public GameObject musicStateMark;
	public Slider sensitiveSlider;

	void OnEnable()
	{
		if(SettingData.Instance == null)
			return;

		UpdateUI();

		sensitiveSlider.value = SettingData.Instance.sensitive;
		// Writes the slider value back into the settings and fills in the label.
		OnSensitiveChange();
	}

	void OnDisable()
	{
		if(SettingData.Instance == null)
			return;

		SettingData.Instance.SaveSetting();
	}

	void UpdateUI()
	{
		if(soundStateMark != null)
		{
			// A mark shows as on for any volume above zero.
			soundStateMark.SetActive(SettingData.Instance.effectVolume > 0 ? true : false);
		}

		if(musicStateMark != null)
		{
			musicStateMark.SetActive(SettingData.Instance.musicVolume > 0 ? true : false);
		}

		if(langaugeNameText != null)
		{
			langaugeNameText.text = Localization.Get(SettingData.Instance.language);
		}
	}

	public void ButtonAct_Effect()
	{
		if(SettingData.Instance.effectVolume > 0f)
			SettingData.Instance.effectVolume = 0f;
		else
			SettingData.Instance.effectVolume = 1f;

		UpdateUI();
		// Only the effect toggle notifies OnSettingChange listeners, with "effect"; the music
		// toggle sets the MusicManager volume directly instead.
		SettingData.Instance.OnSettingChange.doAction("effect");
	}
	
	/// <summary>
	/// Rebuilds the sensitivity label so that it uses the current localized word.
	/// </summary>
	void OnLocalize()
	{
		OnSensitiveChange();
	}

	public void OnSensitiveChange()
	{
		SettingData.Instance.sensitive = sensitiveSlider.value;
		// The value is shown with one decimal, e.g. 1.234 appears as "(1.2)" in yellow.
		sensitiveText.text = string.Format("{0} <color=yellow>({1:0.0})</color>", Localization.Get("sensitive"), SettingData.Instance.sensitive);
	}
	
	public void ButtonAct_Music()
	{
		if(SettingData.Instance.musicVolume > 0)
			SettingData.Instance.musicVolume = 0f;
		else
			SettingData.Instance.musicVolume = 1f;
		
		MusicManager.setVolume(SettingData.Instance.musicVolume != 0 ? 1f : 0f);
		UpdateUI();
	}
}
