/*
 * Links the voice mute toggles and volume slider to the saved config and the audio manager, and
 * plays a sample voice. Start shows the saved mute state and volume and applies the mute through
 * ChangeVolume. A slider change stores value/100, saves it and sets VOICEVol, so 70 saves 0.7.
 */
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class COption_VolumeVoice : COption_VolumeBase
{
	[SerializeField]
	private Slider m_Slider;

	// 占い結果時のボイスID
	const int TEST_VOICE_HOROSCOPE = 1010000;

	public void Start()
	{
		IUserConfigData configData = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData;
		// SetVolume takes "sound on", so the saved mute flag is inverted.
		SetVolume(!configData.VoiceMute);
		ChangeVolume(!configData.VoiceMute);
		SetSentensitivity(configData.VoiceVolume);
	}

	protected override void ChangeVolume(bool onoff)
	{
		CSaveDataManager saveData = CMonoSingleton<CSaveDataManager>.Instance;
		// With no config loaded, nothing is saved and the mute is left unchanged.
		if (saveData.UserData.ConfigData != null)
		{
			CUserConfigData changeConfigData = new CUserConfigData(saveData.UserData.ConfigData);
			// The toggle means sound on, so the stored flag is its inverse.
			changeConfigData.voiceMute = !onoff;

			saveData.UserData.SetConfigData(changeConfigData);
			saveData.SaveUserData();
			
			CMonoSingleton<CAdxManager>.Instance.SetMute(CAdxManager.CategoryType.VOICE, (changeConfigData.voiceMute));
		}
	}

	public void SetSentensitivity(float value)
	{
		if (m_Slider)
		{
			// The saved volume is multiplied by 100 for the slider, so 0.25 shows as 25.
			m_Slider.value = value * 100;
		}
	}
	
	public void OnSentensitivityChange(Slider slider)
	{
		if (!slider)
			return;
		
		CSaveDataManager saveData = CMonoSingleton<CSaveDataManager>.Instance;
		CUserConfigData changeConfigData = new CUserConfigData(saveData.UserData.ConfigData);
		changeConfigData.voiceVolume = (slider.value / 100f);
		
		saveData.UserData.SetConfigData(changeConfigData);
		saveData.SaveUserData();
		
		CMonoSingleton<CAdxManager>.Instance.VOICEVol = (changeConfigData.voiceVolume);
	}
    /// <summary>
    /// Stops all voices through the audio manager, then plays the fixed sample voice ID at the
    /// current voice volume.
    /// </summary>
    public void OnClickTestVoice()
    {
        CMonoSingleton<CAdxManager>.Instance.StopVOICE_All(false);
        CMonoSingleton<CAdxManager>.Instance.PlayVOICE(TEST_VOICE_HOROSCOPE);
    }
}
