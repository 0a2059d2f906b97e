/*
 * Holds game-wide settings that are not tied to one item or character: prices in R money, icon
 * paths, display texts for map effects, stamina rules, special weapon ids, and shield and
 * friendly-bot damage factors. Fields are filled from serialized data and each has a read-only
 * getter; nothing here derives or checks values. Other definitions read it through
 * CResourceManager's DB, as CChatMessageDef does for its icon path and CCharacterPerfParams does
 * for the mine weapon.
 */
using System;

/// <summary>
///     汎用的なパラメータ類の定義。
/// </summary>
[Serializable]
public class CCommonParametersDef : ICommonParametersDef
{
    /// <summary>
    /// 　リネーム価格R宝石
    /// </summary>
    public int renamePriceRMoney;

    /// <summary>
    /// 　待ち時間短縮価格R宝石
    /// </summary>
    public uint respawnShorteningPriceRMoney;

    /// <summary>
    /// 　アイコンリソースパスG宝石
    /// </summary>
    public string iconResPathGMoney;

    /// <summary>
    /// 　アイコンリソースパスR宝石
    /// </summary>
    public string iconResPathRMoney;

    /// <summary>
    /// 基地マップアイコンリソースパス。
    /// </summary>
    public string iconResPathBaseMap;

    /// <summary>
    /// 　チャットメッセージアイコンリソースパス
    /// </summary>
    public string iconResPathChatMsg;

    /// <summary>
    /// 　メダル名称テキスト
    /// </summary>
    public string textMedalName;

    /// <summary>
    /// 　経験値名称テキスト
    /// </summary>
    public string textExpName;

    /// <summary>
    /// なしマップ効果テキスト。
    /// </summary>
    public string textMapEffectNone;

    /// <summary>
    /// プレイヤーＨＰ増加量マップ効果テキスト。
    /// </summary>
    public string textMapEffectPlayerHpUp;

    /// <summary>
    /// プレイヤー攻撃力マップ効果テキスト。
    /// </summary>
    public string textMapEffectPlayerAttackUp;

    /// <summary>
    /// プレイヤークラスマップ効果テキスト。
    /// </summary>
    public string textMapEffectPlayerClassUp;

    /// <summary>
    /// フィールドオブジェクトＨＰ増加量マップ効果テキスト。
    /// </summary>
    public string textMapEffectFieldObjHpUp;

    /// <summary>
    /// フィールドオブジェクト攻撃力マップ効果テキスト。
    /// </summary>
    public string textMapEffectFieldObjAttackUp;

    /// <summary>
    /// プレイヤー移動力マップ効果テキスト。
    /// </summary>
    public string textMapEffectPlayerSpeedUp;

    /// <summary>
    /// スタミナ回復量（スタミナアイテム）。
    /// </summary>
    public int staminaItemRecoverValue;

    /// <summary>
    /// スタミナ1回復にかかる時間(秒)。
    /// </summary>
    public int staminaOneRecoverSec;

    /// <summary>
    /// ストーリー時1回に消費するスタミナ値。
    /// </summary>
    public int staminaStoryUseValue;

    /// <summary>
    /// Slot3地雷武器ID。
    /// </summary>
    public int mineWeaponId;

    /// <summary>
    /// チュートリアル武器ID。
    /// </summary>
    public int tutorialWeaponId;

    /// <summary>
    /// 指向性シールドで防ぐ事が出来る角度(片側)。
    /// </summary>
    public float shieldAngle;

    /// <summary>
    /// 指向性シールドでの防御力倍率。
    /// </summary>
    public float shieldMitigation;

    /// <summary>
    /// 味方BOT(フレンドリーボット)に対するダメージ減衰係数。
    /// </summary>
    public float friendBotMitigation;

    public int RenamePriceRMoney
    {
        get { return this.renamePriceRMoney; }
    }

    /// <summary>
    /// Unlike the rename price, this price is unsigned, so it can never be negative.
    /// </summary>
    public uint RespawnShorteningPriceRMoney
    {
        get { return this.respawnShorteningPriceRMoney; }
    }

    public string IconResPathGMoney
    {
        get { return this.iconResPathGMoney; }
    }

    public string IconResPathRMoney
    {
        get { return this.iconResPathRMoney; }
    }

    /// <summary>
    /// 基地マップアイコンリソースパス。
    /// </summary>
    public string IconResPathBaseMap
    {
        get { return this.iconResPathBaseMap; }
    }

    /// <summary>
    /// Shared icon path that CChatMessageDef.IconResPath returns for every chat message.
    /// </summary>
    public string IconResPathChatMsg
    {
        get { return this.iconResPathChatMsg; }
    }

    public string TextMedalName
    {
        get { return this.textMedalName; }
    }

    public string TextExpName
    {
        get { return this.textExpName; }
    }

    public string TextMapEffectNone
    {
        get { return this.textMapEffectNone; }
    }

    public string TextMapEffectPlayerHpUp
    {
        get { return this.textMapEffectPlayerHpUp; }
    }

    public string TextMapEffectPlayerAttackUp
    {
        get { return this.textMapEffectPlayerAttackUp; }
    }

    public string TextMapEffectPlayerClassUp
    {
        get { return this.textMapEffectPlayerClassUp; }
    }

    public string TextMapEffectFieldObjHpUp
    {
        get { return this.textMapEffectFieldObjHpUp; }
    }

    public string TextMapEffectFieldObjAttackUp
    {
        get { return this.textMapEffectFieldObjAttackUp; }
    }

    public string TextMapEffectPlayerSpeedUp
    {
        get { return this.textMapEffectPlayerSpeedUp; }
    }

    public int StaminaItemRecoverValue
    {
        get { return this.staminaItemRecoverValue; }
    }

    /// <summary>
    /// Seconds per single stamina point; e.g. a value of 300 means recovering 5 points takes 1500
    /// seconds.
    /// </summary>
    public int StaminaOneRecoverSec
    {
        get { return this.staminaOneRecoverSec; }
    }

    /// <summary>
    /// Stamina spent per story play; with a value of 10 and staminaOneRecoverSec at 300, one play
    /// takes 3000 seconds to recover.
    /// </summary>
    public int StaminaStoryUseValue
    {
        get { return this.staminaStoryUseValue; }
    }

    /// <summary>
    /// CCharacterPerfParams.ClassRangeText looks this id up in the weapon table for the Defender
    /// class.
    /// </summary>
    public int MineWeaponId
    {
        get { return this.mineWeaponId; }
    }

    public int TutorialWeaponId
    {
        get { return this.tutorialWeaponId; }
    }

    /// <summary>
    /// The angle covers one side only, so the full blocked arc is twice this value; e.g. 45 gives
    /// 90 degrees.
    /// </summary>
    public float ShieldAngle
    {
        get { return this.shieldAngle; }
    }

    public float ShieldMitigation
    {
        get { return this.shieldMitigation; }
    }

    public float FriendBotMitigation
    {
        get { return this.friendBotMitigation; }
    }
}
