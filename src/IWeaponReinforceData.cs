/// <summary>
/// 武器強化データ定義: cost and odds of one reinforce step (read side of CWeaponReinforceData)
/// </summary>
public interface IWeaponReinforceData
{
	int NeedPoint { get; }
	float BaseSuccessPercent { get; }
	float FailureCorruptPercent { get; }
}
