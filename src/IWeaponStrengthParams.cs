/// <summary>
/// A weapon's strength at one level and state (read side of CWeaponStrengthParams).
/// </summary>
public interface IWeaponStrengthParams
{
	EWeaponFireType FireType { get; }
	float FireInterval { get; }
	int BurstFireCount { get; }
	float BurstFireInterval { get; }
	float DamageToHuman { get; }
	float DamageToMaterial { get; }
	float DamageToNoCategory { get; }
	float DamageAreaForcibleRange { get; }
	float DamageAreaMaxRange { get; }
	float DamageAreaMaxRangeDamageScale { get; }
	float MaxRange { get; }
	int MaxMagazineAmmoCount { get; }
	int MaxSpareAmmoCount { get; }
	int MaxTotalAmmoCount { get; }
	int PelletCount { get; }
	float MuzzleBlurPerShot { get; }
	float MuzzleBlurMinReticleSize { get; }
	float MaxMuzzleBur { get; }
	float MuzzleBlurRecoverySpeed { get; }
	float MinReticleArea { get; }
	float MaxReticleArea { get; }
	float AverageReticleArea { get; }
	float ReticleExandPerShot { get; }
	float ReticleShrinkSpeed { get; }
	float SupplyInterval { get; }
	float HeadShotDamageRate { get; }
	float MinDeterioration { get; }
	float MaxDeterioration { get; }
	ACameraMode.IActivateParams CameraParams { get; }
	float MaxDamage { get; }

	/// <summary>
	/// Shots per minute with i_DiffInterval added to the fire interval.
	/// </summary>
	float FiringRate(float i_DiffInterval = 0f);

	/// <summary>
	/// A copy that reinforcement can be applied to without touching the definition.
	/// </summary>
	CWeaponStrengthParams Clone();
}
