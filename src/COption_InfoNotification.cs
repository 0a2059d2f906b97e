/*
 * Links one local-notification type to an on/off toggle. SetLocalType reads from the notification
 * manager whether that type is active, ChangeVolume and SetInitButton set onoff to 1 or 0, and
 * SaveLocalType writes onoff back for the type.
 */
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class COption_InfoNotification : COption_VolumeBase
{
	private int onoff = 0;
	public NotificationManager.LocalNotificationType type;
	
	public void SetInitButton(int inButtonStatus)
	{
		SetVolume(inButtonStatus > 0);
		onoff = inButtonStatus;
	}
	
	public void SetLocalType()
	{
		bool _isBool = CMonoSingleton<NotificationManager>.Instance.IsActiveLocalNotification(type);
		SetVolume(_isBool);
		onoff = _isBool ? 1 : 0;
	}
	
	protected override void ChangeVolume(bool inOnoff)
	{
		onoff = inOnoff ? 1 : 0;
	}
	
	public int GetButtonStatus()
	{
		return onoff;
	}
	
	public void SaveLocalType()
	{
		CMonoSingleton<NotificationManager>.Instance.SetNotificationType(type, onoff);
	}
}
