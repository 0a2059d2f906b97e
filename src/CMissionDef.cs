using UnityEngine;
using System;

/// <summary>
/// ミッションマスタデータ定義。
/// </summary>
[Serializable]
public class CMissionDef : IMissionDef
{
    /// <summary>
    /// Zero marks a definition that is not set.
    /// </summary>
    public const int InvalidId = 0;

    //==========================================
    // 項目定義
    //==========================================
    public int id;  //!< ID
    public string name; //!< 名前
    public string description;  //!< 説明文
    public EMissionCategory eCategory;  //!< ミッションタイプ
    /// <summary>
    /// How the mission is issued to the player.
    /// </summary>
    public EMissionOrderType eOrderType;  //!< 挑戦指示タイプ
    public EMissionPlayMode ePlayMode;    //!< プレイモード
    /// <summary>
    /// How progress toward iCount is counted.
    /// </summary>
    public EMissionCountType eCoutnType;    //!< カウントタイプ
    /// <summary>
    /// The weapon, field object, character and class fields narrow which actions count. Each is
    /// read only by missions of the matching kind.
    /// </summary>
    public EWeaponType eWeaponType; //!< 武器タイプ
    public EFieldObjectType eFieldObjectType;  //!< 設置物タイプ
    public ECharacter eCharacterType;   //!< 搭乗者タイプ
    public EClass eClassType; //!< 兵科タイプ
    /// <summary>
    /// The specific target the mission counts, if any.
    /// </summary>
    public int iTargetId;    //!< 対象ID
    /// <summary>
    /// Number of counted actions needed to finish the mission.
    /// </summary>
    public int iCount;    //!< 対象数
    /// <summary>
    /// ID of the matching mission reward definition.
    /// </summary>
    public int iRewardId;    //!< 報酬ID

    //==========================================
    // プロパティ
    //==========================================

    /// <summary>
    /// ID
    /// </summary>
    public int Id { get { return this.id; } }
    /// <summary>
    /// 名前
    /// </summary>
    public string Name { get { return this.name; } }
    /// <summary>
    /// 説明文
    /// </summary>
    public string Description { get { return this.description; } }
    /// <summary>
    /// ミッションタイプ
    /// </summary>
    public EMissionCategory Category { get { return this.eCategory; } }
    /// <summary>
    /// 挑戦指示タイプ
    /// </summary>
    public EMissionOrderType OrderType { get { return this.eOrderType; } }
    /// <summary>
    /// プレイモード
    /// </summary>
    public EMissionPlayMode PlayMode { get { return this.ePlayMode; } }
    /// <summary>
    /// カウントタイプ
    /// </summary>
    public EMissionCountType CoutnType { get { return this.eCoutnType; } }
    /// <summary>
    /// 特定武器タイプミッション指定用武器タイプ
    /// </summary>
    public EWeaponType WeaponType { get { return this.eWeaponType; } }
    /// <summary>
    /// 設置物タイプミッション指定用設置物タイプ
    /// </summary>
    public EFieldObjectType FieldObjectType { get { return this.eFieldObjectType; } }
    /// <summary>
    /// 特定搭乗者タイプミッション指定用キャラクタ
    /// </summary>
    public ECharacter CharacterType { get { return this.eCharacterType; } }
    /// <summary>
    /// 特定兵科タイプミッション指定用兵科タイプ
    /// </summary>
    public EClass ClassType { get { return this.eClassType; } }
    /// <summary>
    /// 対象ID
    /// </summary>
    public int TargetId { get { return this.iTargetId; } }
    /// <summary>
    /// 対象数
    /// </summary>
    public int Count { get { return this.iCount; } }
    /// <summary>
    /// 報酬ID
    /// </summary>
    public int RewardId { get { return this.iRewardId; } }
}
