/// <summary>
/// 武器定義 (read side of CWeaponDef)
/// </summary>
public interface IWeaponDef
{
	int Id { get; }
	EWeaponType WeaponType { get; }
	EObjectAttr ObjAttr { get; }
	EObjectCategory AntiObjCat { get; }
	ERarety Rarety { get; }
	string ModelResPath { get; }
	string PicResPath { get; }
	int UnlockCharacterLevel { get; }
	int Weight { get; }
	bool IsSharable { get; }
	string Name { get; }
	string ShortName { get; }
	string Description { get; }
	int ReinforceDefId { get; }
	int MaxLevel { get; }
	float ReloadTime { get; }
	int TradeInPriceGMoney { get; }
	int FireCueId { get; }
	int ReloadCueId { get; }
	int AddAmmoCueId { get; }
	string CategoryName { get; }

	IWeaponReinforceLevelData GetLevelReinforceData(int i_CurrentLevel);
	/// <summary>
	/// CUserWeaponData clones the result before applying reinforcement when it is a
	/// CWeaponPerfParams, and leaves the returned object itself unchanged.
	/// </summary>
	IWeaponPerfParams GetPerfParams(int i_Level);
	int CalcLevel(uint i_Exp);
	/// <summary>
	/// CUserWeaponData applies this ratio to the cloned parameters and shows 1 minus it as the
	/// performance percentage.
	/// </summary>
	float CalcDeteriorationRatio(int i_Level, float i_Fatigue);
	float CalcFatigue(int i_Level, float i_DeteriorationRatio);
	IUserWeaponData GetBrokenUserWeaponData(int i_Level);
}
