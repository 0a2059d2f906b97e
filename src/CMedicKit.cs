using UnityEngine;

/// <summary>
/// Medic's class-action item: when it comes into play it heals each live player of its team
/// within Range by Power, then goes away. The server applies the heal.
/// </summary>
public class CMedicKit : AProjectile
{
	public float Power { get; set; }
	public float Range { get; set; }

	protected override void Start()
	{
		base.Start();

		AGameInfoInGame GameInfo = AGameInfoInGame.Current;
		if (GameInfo != null && CMonoSingleton<CNetworkManager>.Instance.IsServer) {
			foreach (APawn pawn in GameInfo.GetAttackFieldObjectPawns(this.TeamId)) {
				CPlayerPawn player = pawn as CPlayerPawn;
				if (player == null || player.AliveState != EAliveState.Alive) {
					continue;
				}
				if (Range < Vector3.Distance(player.transform.position, this.transform.position)) {
					continue;
				}
				SHealInfo info = new SHealInfo();
				info.instigator = this.OwnerGameObject;
				info.instigatorPawn = this.OwnerPawn;
				info.eHealType = EHealType.ClassSkill;
				info.fAddHealth = Power;
				player.Heal(ref info);
			}
		}
		CMonoBehaviour.DestroyResource(this.gameObject);
	}
}
