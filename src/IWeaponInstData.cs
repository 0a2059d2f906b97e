/// <summary>
/// 武器インスタンスデータ: what a spawned weapon is sent with (read side of CWeaponInstData)
/// </summary>
public interface IWeaponInstData
{
	int OwnerNetworkId { get; }
	int WeaponId { get; }
	int WeaponLevel { get; }
	float Deterioration { get; }
	float ReinforceFireInterval { get; }
	float ReinforceMuzzleBlur { get; }
	float ReinforceDamageToHuman { get; }
	float ReinforceDamageToMaterial { get; }
	float ReinforceDamageAreaMaxRange { get; }
	int ReinforceMaxMagazineAmmoCount { get; }
	int ReinforceMaxSpareAmmoCount { get; }
	float ReinforceMaxBalisticAngle { get; }

	byte[] Serialize();
}
