/// <summary>
/// 武器強化定義 (read side of CWeaponReinforceDef)
/// </summary>
public interface IWeaponReinforceDef
{
	int Id { get; }
	int DataCount { get; }

	/// <summary>
	/// Null when the level is past the table.
	/// </summary>
	IWeaponReinforceData GetReinforceData(int i_CurrentLevel);
}
