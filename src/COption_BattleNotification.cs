/*
 * Stores the battle-notification choice as 1 for on and 0 for off. Start sets the toggles from the
 * saved config; onoff changes through SetInitButton or through ChangeVolume.
 */
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class COption_BattleNotification : COption_VolumeBase
{
	private int onoff = 0;

	public void Start()
	{
		IUserConfigData configData = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData;

		// Any positive saved value counts as on.
		SetVolume(configData.BattleNotification > 0 );
		CUserConfigData changeConfigData = new CUserConfigData(configData);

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
