/*
 * Keeps a pair of on/off toggles opposite each other and passes the chosen side to the subclass's
 * ChangeVolume. Only a toggle turning on reacts, so each switch is reported once.
 */
using UnityEngine;

using UnityEngine.UI;

public abstract class COption_VolumeBase : MonoBehaviour 
{
	[SerializeField]
	private Toggle m_OnObject;
	[SerializeField]
	private Toggle m_OffObject;

	private bool isFirstTimeOpen = false;

	protected abstract void ChangeVolume(bool onoff);

	private void OnEnable()
	{
		isFirstTimeOpen = true;
	}

	/// <summary>
	/// Sets the two toggles opposite each other and skips any that is unassigned.
	/// </summary>
	public void SetVolume(bool onoff)
	{
		if(onoff)
		{
			if (m_OnObject)
			{
				m_OnObject.isOn = true;
			}
			if (m_OffObject)
			{
				m_OffObject.isOn = false;
			}
		}
		else
		{
			if (m_OnObject)
			{
				m_OnObject.isOn = false;
			}
			if (m_OffObject)
			{
				m_OffObject.isOn = true;
			}
		}
	}

	public void OnChangeOn(Toggle toggle)
	{
		// A toggle turning off is ignored; the other toggle's handler reports the switch.
		if (!toggle || !toggle.isOn)
			return;
		
		ChangeVolume(true);
		// The first change reported after each OnEnable plays no tab sound; later changes do.
		if (!isFirstTimeOpen)
			CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
		else
			isFirstTimeOpen = false;
	}

	public void OnChangeOff(Toggle toggle)
	{
		if (!toggle || !toggle.isOn)
			return;

		ChangeVolume(false);
		if (!isFirstTimeOpen)
			CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
		else
			isFirstTimeOpen = false;
	}
}
