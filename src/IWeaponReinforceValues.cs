/// <summary>
/// 武器の強化値: bonuses added to a weapon's strength params (CWeaponStrengthParams.ApplyParams)
/// </summary>
public interface IWeaponReinforceValues
{
	float ReinforceFireInterval { get; }
	float ReinforceMuzzleBlur { get; }
	float ReinforceDamageToHuman { get; }
	float ReinforceDamageToMaterial { get; }
	float ReinforceDamageAreaMaxRange { get; }
	float ReinforceMaxRange { get; }
	int ReinforceMaxMagazineAmmoCount { get; }
	int ReinforceMaxSpareAmmoCount { get; }
	float ReinforceMaxBalisticAngle { get; }
	float ReinforceMinBalisticAngle { get; }
}
