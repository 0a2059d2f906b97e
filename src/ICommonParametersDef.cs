/// <summary>
///共通設定値
/// </summary>
public interface ICommonParametersDef
{
    /// <summary>
    /// プレイヤー名変更にかかる費用（レッドマネー消費量）
    /// </summary>
    int RenamePriceRMoney { get; }

    /// <summary>
    /// リスポーン短縮にかかる費用
    /// 個数に対して二乗で増えていく　
    /// </summary>
    uint RespawnShorteningPriceRMoney { get; }
	/// <summary>
	/// Icon paths for the currencies and item kinds shown in the UI.
	/// </summary>
	string IconResPathGMoney { get; }
    string IconResPathRMoney { get; }
    string IconResPathBaseMap { get; }
    string IconResPathChatMsg { get; }

    /// <summary>
    /// メダル表示名
    /// </summary>
    string TextMedalName { get; }

    /// <summary>
    /// Exp表示名
    /// </summary>
    string TextExpName { get; }

	/// <summary>
	/// マップ効果なしテキスト
	/// </summary>
	string TextMapEffectNone { get; }


	/// <summary>
	/// プレイヤーHP増加テキスト
	/// </summary>
	string TextMapEffectPlayerHpUp { get; }

	/// <summary>
	/// プレイヤー攻撃力増加テキスト
	/// </summary>
	string TextMapEffectPlayerAttackUp { get; }

	/// <summary>
	/// プレイヤーClass増加テキスト
	/// </summary>
	string TextMapEffectPlayerClassUp { get; }

	/// <summary>
	/// フィールドオブジェクトHP増加テキスト
	/// </summary>
	string TextMapEffectFieldObjHpUp { get; }

	/// <summary>
	/// フィールドオブジェクト攻撃力増加テキスト
	/// </summary>
	string TextMapEffectFieldObjAttackUp { get; }

	/// <summary>
	/// プレイヤー速度増加テキスト
	/// </summary>
	string TextMapEffectPlayerSpeedUp { get; }
	
	/// <summary>
    /// スタミナアイテム使用による回復量
    /// </summary>
    int StaminaItemRecoverValue { get; }

    /// <summary>
    /// スタミナ回復速度（秒/１個）
    /// </summary>
    int StaminaOneRecoverSec { get; }

    /// <summary>
    /// ストーリーモードの消費スタミナ量
    /// </summary>
    int StaminaStoryUseValue { get; }

    /// <summary>
    /// マップで配置可能な爆弾のID
    /// </summary>
    int MineWeaponId { get; }
    /// <summary>
    /// チュートリアルの武器ID
    /// </summary>
    int TutorialWeaponId { get; }

    /// <summary>
    /// シールドが展開されている方向(上向き面)から防御判定の境界角度
    /// </summary>
    float ShieldAngle { get; }

    /// <summary>
    /// シールドで防御した場合の被ダメージの軽減率
    /// </summary>
    float ShieldMitigation { get; }

    /// <summary>
    /// フレンドBOTのダメージ軽減
    /// </summary>
    float FriendBotMitigation { get; }
}
