/// <summary>
/// 報酬アイテム種別
/// </summary>
public enum ERewardItemType
{
    BOOST,	//	ブーストアイテム
    MATERIAL,	//	交換素材
    RADIO,	//	キャラクター・コスチューム チケット
    MAP,	//	マップ
    WEAPON,	//	武器
    COSTUME,	//	コスチューム
    MEDAL,	//	メダル
    GIFT_GOLD,	//	ギフトゴールド
    GACHA_TICKET,	//	ガチャチケット
    EXP,	//	経験値
    CHIP,	//	チップ
	/// <summary>
	/// FieldObject implicitly takes 11; LimitIncreaser then skips to 13 explicitly.
	/// </summary>
	FieldObject,  //  フィールドオブジェクト
    LimitIncreaser = 13, // 上限解放アイテム
    TREASURE, 	//	トレジャーボックス
    /// <summary>
    /// The values 98 to 100 are fixed and are mirrored by EReceiveBoxItemType.
    /// </summary>
    CHARACTER = 98, //　キャラクター
    PAID_GOLD = 99,
    Unknown = 100,
}
