using UnityEngine;

/// <summary>
/// A heal given to a pawn (class skill or rescue from down). Sent as CPBHealInfo.
/// </summary>
public struct SHealInfo
{
	public GameObject instigator;
	public APawn instigatorPawn;
	public EHealType eHealType;
	public float fAddHealth;
}
