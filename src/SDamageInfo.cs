using UnityEngine;

/// <summary>
/// One hit: who caused it (instigator and its pawn, and the object that dealt it), the weapon,
/// attributes, amount and where it landed. Sent as CPBDamageInfo.
/// </summary>
public struct SDamageInfo
{
	public GameObject instigator;
	public APawn instigatorPawn;
	public GameObject damageCauser;
	public int weaponId;
	public EDamageAttr eDamageAttrs;
	public float damage;
	public float duration;
	public Vector3 vPosition;
	public Vector3 vNormal;
	public Vector3 vMomentum;
	public HitShieldEffectType hitShieldEffect;
}
