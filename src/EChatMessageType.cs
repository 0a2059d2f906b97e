/// <summary>
/// ラジオチャットの種類 (numbers index CUI_NCC_SelectRadioChatMenu's category names; None = すべて)
/// </summary>
public enum EChatMessageType
{
	None = 0,
	DontMind,		// ドンマイ
	Praise,			// 称賛
	Refuse,			// 拒否
	Agree,			// 了承
	Apology,		// 謝罪
	Thanks,			// 感謝
	AttackReport,	// 攻撃報告
	Advance,		// 前進合図
	BaseAttack,		// 拠点攻撃合図
	FacilityAttack,	// 施設攻撃合図
	CoverRequest,	// 援護要請
	RepairRequest,	// 修理要請
	SupplyRequest,	// 補給要請
	HealRequest,	// 回復要請
	DownHealRequest,	// ダウン回復要請
}
