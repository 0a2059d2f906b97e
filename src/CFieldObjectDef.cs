/*
 * Serializable master-data record for a placeable field object. It holds the object's grid
 * footprint, height, rarity, resource paths, unlock level, cost and a per-level list of
 * performance parameters. Properties expose the public fields read-only through the interface.
 * GetPerfParams clamps a level into the per-level list. The static IsUserPlacableType decides from
 * the object type alone whether a user may place it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

//
// 配置設備用構築マスタデータ定義
//
[Serializable]
public class CFieldObjectDef : IFieldObjectDef
{
    public const int InvalidId = 0;

    //==========================================
    // 項目定義
    //==========================================
    public int id;  //!< ID
    public EFieldObjectType eFieldObjType;  //!< 設置物タイプ
    /// <summary>
    /// Footprint in map cells; with gridZCount it gives the occupied rectangle, e.g. 2 by 3 covers
    /// six cells.
    /// </summary>
    public int gridXCount;  //!< 占有するマップチップのX方向の数
    public int gridZCount;  //!< 占有するマップチップのZ方向の数
    public float height;    //!< オブジェクトの高さ
    public EObjectAttr eObjAttr;    //!< オブジェクト属性
    public ERarety eRarety;    //!< レア度
    public string modelResPath;    //!< モデルをDBに登録するパス
    public string iconResPath;    //!< アイコンをDBに登録するパス
    public string picResPath;    //!< 信号図をDBに登録するパス
    public int unlockPlayerLevel;    //!< 解放可能になるプレイヤーレベル
    public int placementCost;    //!< 配置コスト
    public bool bSharable;    //!< 配置数↑2に対応するかどうか
    public string name; //!< バッテリー種別名
    [Multiline(2)]
    public string description;  //!< バッテリー種別の説明文
    /// <summary>
    /// One entry per level: its count is MaxLevel, and GetPerfParams indexes it by level.
    /// </summary>
    public List<CFieldObjectPerfParams> perfParamsList;
    public EFieldObjectSoundType soundType;

    //==========================================
    // プロパティ
    //==========================================

    /// <summary>
    /// ID
    /// </summary>
    public int Id               { get { return this.id; } }
    /// <summary>
    /// フィールド配置物タイプ
    /// </summary>
    public EFieldObjectType FieldObjType        { get { return this.eFieldObjType; } }
    /// <summary>
    /// 占有するマップチップのX方向の数
    /// </summary>
    public int GridXCount       { get { return this.gridXCount; } }
    /// <summary>
    /// 占有するマップチップのZ方向の数
    /// </summary>
    public int GridZCount       { get { return this.gridZCount; } }
    /// <summary>
    /// 設置物の高さ
    /// </summary>
    public float Height         { get { return this.height; } }
    /// <summary>
    /// 設置物属性
    /// </summary>
    public EObjectAttr ObjAttr  { get { return this.eObjAttr; } }
    /// <summary>
    /// レア度
    /// </summary>
    public ERarety Rarety       { get { return this.eRarety; } }

    /// <summary>
    /// モデルのDB登録パス
    /// </summary>
    public string ModelResPath    { get { return this.modelResPath; } }
    /// <summary>
    /// アイコン画像のDB登録パス
    /// </summary>
    public string IconResPath   { get { return this.iconResPath; } }
    /// <summary>
    /// 信号図画像のDB登録パス
    /// </summary>
    public string PicResPath    { get { return this.picResPath; } }
    /// <summary>
    /// 解放可能になるプレイヤーレベル
    /// </summary>
    public int UnlockPlayerLevel    { get { return this.unlockPlayerLevel; } }
    /// <summary>
    /// 設置物配置コスト
    /// </summary>
    public int PlacementCost    { get { return this.placementCost; } }
    /// <summary>
    /// 設置数↑2に対応するかどうか
    /// </summary>
    public bool IsSharable      { get { return this.bSharable; } }

    /// <summary>
    /// バッテリー種別名
    /// </summary>
    public string Name          { get { return this.name; } }
    /// <summary>
    /// バッテリー種別説明
    /// </summary>
    public string Description   { get { return this.description; } }
    /// <summary>
    /// 最大レベル数
    /// </summary>
    public int MaxLevel { get { return (perfParamsList == null ? 0 : perfParamsList.Count); } }

    /// <summary> サウンドタイプ </summary>
    public EFieldObjectSoundType SoundType {  get { return soundType; } }

    //==========================================
    // メソッド
    //==========================================

    public IFieldObjectPerfParams GetPerfParams(int i_Level)
    {
        // A null or empty list has no level to clamp to, so null is returned.
        if (perfParamsList == null || perfParamsList.Count == 0) { return null; }

        // Levels are clamped into the list: negative levels give the first entry and levels at or
        // past the count give the last, e.g. with 3 entries level 5 returns index 2 and level -1
        // returns index 0.
        if (i_Level < 0) { return perfParamsList[0]; }
        int count = perfParamsList.Count;
        if (count <= i_Level) { return perfParamsList[count - 1]; }
        else { return perfParamsList[i_Level]; }
    }

    /// <summary>
    /// Spawn points, headquarters and batteries are never user-placeable; every other type is
    /// placeable except enum value 0.
    /// </summary>
    public static bool IsUserPlacableType(EFieldObjectType i_eType)
    {
        switch (i_eType)
        {
            case EFieldObjectType.SpawnPoint:
            case EFieldObjectType.Headquarters:
            case EFieldObjectType.Battery:
                return false;
            default:
                // Value 0 is rejected too, so an unset type field never counts as placeable.
                return (i_eType != 0);
        }
    }
}
