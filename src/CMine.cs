using UnityEngine;

/// <summary>
/// Engineer's mine: laid at a cover of a field object, armed by Fire, and set off by the first
/// enemy pawn that touches it, which takes an explosion with Flag_Mine. The server decides.
/// </summary>
public class CMine : AWeaponProjectile
{
	private CFieldObject m_CoverFieldObject = null;
	private int m_CoverTeamId = -1;
	private bool m_bExploded = false;


	public void LayMine(CFieldObject i_FieldObject, int i_CoverTeamId)
	{
		m_CoverFieldObject = i_FieldObject;
		m_CoverTeamId = i_CoverTeamId;
	}

	private void OnTriggerEnter(Collider i_Other)
	{
		if (!m_bFired || m_bExploded || !CMonoSingleton<CNetworkManager>.Instance.IsServer) {
			return;
		}
		APawn pawn = i_Other.GetComponentInParent<APawn>();
		if (pawn == null || pawn.AliveState != EAliveState.Alive || pawn.TeamId == this.TeamId) {
			return;
		}
		Explode(pawn);
	}

	private void Explode(APawn i_Victim)
	{
		m_bExploded = true;

		SDamageInfo info = new SDamageInfo();
		info.instigator = this.OwnerGameObject;
		info.instigatorPawn = this.OwnerPawn;
		info.damageCauser = this.gameObject;
		info.weaponId = (m_WeaponDef == null) ? 0 : m_WeaponDef.Id;
		info.eDamageAttrs = EDamageAttr.Type_Explosion | EDamageAttr.Flag_Mine;
		info.damage = (this.CurrentStrengthParams == null) ? 0f : this.CurrentStrengthParams.DamageToHuman;
		info.vPosition = i_Victim.transform.position;
		info.vNormal = (i_Victim.transform.position - this.transform.position).normalized;
		info.vMomentum = info.vNormal * info.damage;
		i_Victim.TakeDamage(ref info);

		CMonoBehaviour.DestroyResource(this.gameObject);
	}
}
