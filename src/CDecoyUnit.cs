/*
 * Field unit whose material follows the battery-supply transitions of its base class, with an
 * effect distance taken from the x component of AreaEffectSizeParam.
 */
using UnityEngine;

public class CDecoyUnit : CDependOnBatteryFieldObject
{
	public float DecoyEffectDistance
	{
		get
		{
			return AreaEffectSizeParam.x;
		}
	}

	protected override void OnPowerSupplyOn()
	{
		SetMaterialPowerSwitchValue(PowerOnSwitchValue);
	}

	protected override void OnPowerSupplyOff()
	{
		SetMaterialPowerSwitchValue(PowerOffSwitchValue);
	}
}
