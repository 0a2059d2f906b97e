using System.Collections.Generic;

/// <summary>
/// A bot definition supplies a user-like profile and loadout for spawning.
/// </summary>
public interface IBotDef
{
    /// <summary>
    /// ID
    /// </summary>
    int Id { get; }

    /// <summary>
    /// ユーザー名
    /// </summary>
    string UserName { get; }

    /// <summary>
    /// ユーザーレベル
    /// </summary>
    int UserLevel { get; }

    /// <summary>
    /// キャラクターID
    /// </summary>
    int CharacterId { get; }

    /// <summary>
    /// キャラクターレベル
    /// </summary>
    int CharacterLevel { get; }

    /// <summary>
    /// アクセサリー
    /// </summary>
    int ClothesIdAccessory { get; }
    /// <summary>
    /// トップス
    /// </summary>
    int ClothesIdTops { get; }
    /// <summary>
    /// ボトムス
    /// </summary>
    int ClothesIdBottoms { get; }
	/// <summary>
	/// Returns the weapon assigned to the given pawn weapon slot.
	/// </summary>
	int GetWeaponId(CPlayerPawn.EWeaponSlot i_eSlot);


    /// <summary>
    /// ボット名称
    /// </summary>
    string Name { get; }

    /// <summary>
    /// 説明
    /// </summary>
    string Description { get; }

    /// <summary>
    /// 好戦的。大きい数値ほど戦う
    /// </summary>
    int Positiveness { get; }

    /// <summary>
    /// 装着IDＬｉｓｔ作成
    /// </summary>
    /// <returns></returns>
    List<int> CreateClothesIdList();

    /// <summary>
    /// 動的に変化するデータを含まないデータ作成
    /// </summary>
    /// <returns></returns>
    CPlayerPawnInstData CreateInstantiateData();
    /// <summary>
    /// URDクラス作成
    /// </summary>
    /// <returns></returns>
        CUserReplicationData CreateURD(ref SUserId i_UserId);

    /// <summary>
    /// 同キャラ使用有無
    /// </summary>
    bool SameNowSelectChara { get; }
}
