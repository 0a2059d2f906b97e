/*
 * Links the SE mute toggles and volume slider to the saved config and the audio manager. Start
 * shows the saved mute state and volume and applies the mute through ChangeVolume. A slider change
 * stores value/100, saves it and sets SEVol, so 50 saves 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class COption_VolumeSE : COption_VolumeBase
{
	[SerializeField]
	private Slider m_Slider;

	public void Start()
	{
		IUserConfigData configData = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData;
		// SetVolume takes "sound on", so the saved mute flag is inverted.
		SetVolume(!configData.SeMute);
		ChangeVolume(!configData.SeMute);
		// The saved volume is multiplied by 100 for the slider, so 0.5 shows as 50.
		SetSentensitivity(configData.SeVolume);
	}

	protected override void ChangeVolume(bool onoff)
	{
		// Logs every call, including the one Start makes.
		Debug.Log("onoff::" + onoff);

		CSaveDataManager saveData = CMonoSingleton<CSaveDataManager>.Instance;
		// With no config loaded, nothing is saved and the mute is left unchanged.
		if (saveData.UserData.ConfigData != null)
		{
			CUserConfigData changeConfigData = new CUserConfigData(saveData.UserData.ConfigData);
			changeConfigData.seMute = !onoff;
			
			saveData.UserData.SetConfigData(changeConfigData);
			saveData.SaveUserData();
			
			CMonoSingleton<CAdxManager>.Instance.SetMute(CAdxManager.CategoryType.SE, (changeConfigData.seMute));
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
		changeConfigData.seVolume = (slider.value / 100f);
		
		saveData.UserData.SetConfigData(changeConfigData);
		saveData.SaveUserData();
		
		CMonoSingleton<CAdxManager>.Instance.SEVol = (changeConfigData.seVolume);
	}
}
