using UnityEngine;

/// <summary>
/// Engineer's class-action item: when it comes into play it repairs each field object of its
/// team within Range by Power (a heal of its health), then goes away. The server applies it.
/// </summary>
public class CRepairSystem : AProjectile
{
	public float Power { get; set; }
	public float Range { get; set; }

	protected override void Start()
	{
		base.Start();

		AGameInfoInGame GameInfo = AGameInfoInGame.Current;
		if (GameInfo != null && CMonoSingleton<CNetworkManager>.Instance.IsServer) {
			foreach (APawn pawn in GameInfo.GetAttackFieldObjectPawns(this.TeamId)) {
				CFieldObject fieldObj = pawn as CFieldObject;
				if (fieldObj == null) {
					continue;
				}
				if (Range < Vector3.Distance(fieldObj.transform.position, this.transform.position)) {
					continue;
				}
				SAddHealthInfo info = new SAddHealthInfo();
				info.instigator = this.OwnerGameObject;
				info.instigatorPawn = this.OwnerPawn;
				info.eAddHealthAttr = EAddHealthAttr.Type_Heal;
				info.addHealth = Power;
				fieldObj.AddHealth(ENetTargets.All, ref info);
			}
		}
		CMonoBehaviour.DestroyResource(this.gameObject);
	}
}
