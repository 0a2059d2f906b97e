using UnityEngine;

/// <summary>
/// A change of health (negative for damage). Sent as CPBAddHealthInfo.
/// </summary>
public struct SAddHealthInfo
{
	public GameObject instigator;
	public APawn instigatorPawn;
	public EAddHealthAttr eAddHealthAttr;
	public float addHealth;
}
