/*
 * Links the BGM mute toggles and volume slider to the saved config and the audio manager. Start
 * shows the saved mute state and volume, then applies the mute through ChangeVolume. A slider
 * change stores value/100 and sets BGMVol, so 80 saves 0.8.
 */
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class COption_VolumeBGM : COption_VolumeBase
{
	[SerializeField]
	private Slider m_Slider;

	public void Start()
	{
		IUserConfigData configData = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData;
		SetVolume(!configData.BgmMute);
		// Pushes the saved mute to the audio manager at start, which also saves the config once.
		ChangeVolume(!configData.BgmMute);
		SetSentensitivity(configData.BgmVolume);
	}

	protected override void ChangeVolume(bool onoff)
	{
		CSaveDataManager saveData = CMonoSingleton<CSaveDataManager>.Instance;
		// With no config loaded, nothing is saved and the mute is left unchanged.
		if (saveData.UserData.ConfigData != null)
		{
			CUserConfigData changeConfigData = new CUserConfigData(saveData.UserData.ConfigData);
			// The toggle means sound on, so the stored flag is its inverse.
			changeConfigData.bgmMute = !onoff;

			saveData.UserData.SetConfigData(changeConfigData);
			saveData.SaveUserData();
			
			CMonoSingleton<CAdxManager>.Instance.SetMute(CAdxManager.CategoryType.BGM, changeConfigData.bgmMute);
		}
	}

	public void SetSentensitivity(float value)
	{
		if (m_Slider)
		{
			m_Slider.value = value * 100;
		}
	}
	
	public void OnSentensitivityChange(Slider slider)
	{
		if (!slider)
			return;
		
		CSaveDataManager saveData = CMonoSingleton<CSaveDataManager>.Instance;
		CUserConfigData changeConfigData = new CUserConfigData(saveData.UserData.ConfigData);
		changeConfigData.bgmVolume = (slider.value / 100f);
		
		saveData.UserData.SetConfigData(changeConfigData);
		saveData.SaveUserData();

		CMonoSingleton<CAdxManager>.Instance.BGMVol = (changeConfigData.bgmVolume);
	}
}
