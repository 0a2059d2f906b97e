/// <summary>
/// A weapon's performance at one level (read side of CWeaponPerfParams).
/// </summary>
public interface IWeaponPerfParams
{
	uint NecessaryExp { get; }
	float Durability { get; }
	IWeaponStrengthParams StrengthParams { get; }

	IWeaponStrengthParams GetStrengthParams(EWeaponState i_eState);
	float CalcDeteriorationRatio(float i_Fatigue);
	float CalcFatigue(float i_DeteriorationRatio);
}
