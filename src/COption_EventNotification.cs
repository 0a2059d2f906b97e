/*
 * Stores the event-notification choice as 1 for on and 0 for off. Start loads it from a copy of
 * the saved config and sets the toggles to match. SetInitButton replaces it, and ChangeVolume
 * updates it when a toggle turns on.
 */
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class COption_EventNotification : COption_VolumeBase
{
	private int onoff = 0;
	
	public void Start()
	{
		IUserConfigData configData = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData;
		
		// The toggles and onoff both come from eventNotification.
		CUserConfigData changeConfigData = new CUserConfigData(configData);
		onoff = (int)changeConfigData.eventNotification;
		SetVolume(onoff > 0 );
	}
	
	public void SetInitButton(int inButtonStatus)
	{
		SetVolume(inButtonStatus > 0 );
		onoff = inButtonStatus;
	}
	protected override void ChangeVolume(bool inOnoff)
	{
		onoff = inOnoff ? 1 : 0;
	}
	
	public int GetButtonStatus()
	{
		return onoff;
	}
}
