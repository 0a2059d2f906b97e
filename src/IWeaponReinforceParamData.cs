/// <summary>
/// 武器強化パラメータ定義 (read side of CWeaponReinforceParamData)
/// </summary>
public interface IWeaponReinforceParamData
{
	EWeaponReinforceParamType Type { get; }
	float Min { get; }
	float Max { get; }
}
