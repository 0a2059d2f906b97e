/// <summary>
/// 武器強化レベル定義: up to four reinforce params for one level (read side of CWeaponReinforceLevelData)
/// </summary>
public interface IWeaponReinforceLevelData
{
	CWeaponReinforceParamData Data0 { get; }
	CWeaponReinforceParamData Data1 { get; }
	CWeaponReinforceParamData Data2 { get; }
	CWeaponReinforceParamData Data3 { get; }
}
