/*
 * Shows the saved sensitivity on a slider multiplied by 100, and saves slider changes divided by
 * 100, so a saved 0.35 shows as 35. The increase and decrease buttons move the slider by one whole
 * step.
 */
using UnityEngine;

using UnityEngine.UI;

public class COption_Sentensitivity : MonoBehaviour 
{
	[SerializeField]
	private Slider m_Slider;
    [SerializeField]
    private Text m_Sentensitivity;

    public void Start()
    {
        IUserConfigData configData = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData;

        // The cast truncates, so 0.357 shows as 35.
        SetSentensitivity((int)((configData.Sensitivity) * 100));
    }

	public void SetSentensitivity(int value)
	{
        if (m_Slider)
		{
			m_Slider.value = value;
		}
	}
	
	public void OnSentensitivityChange(Slider slider)
	{
		if (!slider)
			return;

        CSaveDataManager saveData = CMonoSingleton<CSaveDataManager>.Instance;
		CUserConfigData changeConfigData = new CUserConfigData(saveData.UserData.ConfigData);
        changeConfigData.sensitivity = (slider.value / 100f);

		saveData.UserData.SetConfigData(changeConfigData);
		saveData.SaveUserData();
	}

	public void OnIncrease()
	{
		if (m_Slider)
		{
			// The value is truncated before adding, so 35.6 becomes 36. The slider keeps the
			// result within its own minimum and maximum.
			SetSentensitivity((int)m_Slider.value + 1);
		}
	}
	
	public void OnDecrease()
	{
		if (m_Slider)
		{
			SetSentensitivity((int)m_Slider.value - 1);
		}
	}
}
