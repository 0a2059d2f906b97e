using System;

/// <summary>
/// ユーザー所持武器データ: one owned weapon (its reinforce bonuses are the IWeaponReinforceValues part)
/// </summary>
public interface IUserWeaponData : IWeaponReinforceValues
{
	long BelongingId		{ get; }
	int WeaponId			{ get; }
	int Level				{ get; }
	float Fatigue			{ get; }
	EWeaponState State		{ get; }
	DateTime RepairBeginDate	{ get; }
	DateTime RepairEndDate		{ get; }

	IWeaponDef Def			{ get; }
	string NameWithLevel	{ get; }

	/// <summary>
	/// The level's perf params with reinforce values and (unless i_bNoDeterioration) wear applied, on a copy.
	/// </summary>
	IWeaponPerfParams GetAppliedPerfParams(bool i_bNoDeterioration = false);

	string GetValueString(SelectWeaponStatusDiff.WeaponStatusType i_eType, bool i_bNoDeterioration);

	/// <summary>
	/// The character that has this weapon in a slot, or null.
	/// </summary>
	ICharacterDef GetWeaponEquipCharacterData();

	ERepairState CheckRepairState(DateTime i_Now);
	float CheckRepairRatio(DateTime i_Now);

	/// <summary>
	/// Repair period as server ticks (UTC).
	/// </summary>
	void SetRepair(long i_BeginTicks, long i_EndTicks);
}
