using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アイテム定義.
/// </summary>
[System.Serializable]
public class CBaseMapDef : IBaseMapDef, ITradeInItemDef
{
	public const int InvalidId = 0;
	public const int DefaultId = 100020101;

	public const string BaseMapPrefix = "BaseMap_";

	/// <summary>
	/// Example: DefaultId 100020101 follows this layout.
	/// </summary>
	public int								    id;				// [SQL] --> iconresid / id の末尾
															// xxxxx_aaaayyzz
															// xxxxx: 300 or 400(固定）
															// aaaa : アイテム種別. (0001:Status/0002:Skill)
															// yy   : キャラ識別とか使うかね
															// zz   : レア度. (01〜04)

	public ERarety								eRarety;		// [SQL] --> rare.
	public string				        		name;			// [SQL] --> name
	public string                               preview_name;  //[SQL] --> name
    public string								previewTextureResPath;	// プレビューに使用するサムネイル
	public string								detailTextureResPath;	// 詳細情報に使用するサムネイル
	[Multiline(2)]
	public string								description;	// [SQL] --> Text
	[Multiline(5)]
	public string				        		mapData;		// [SQL] --> mapdata
	public EMapEffectType						eMapEffectType;	// [SQL] --> effecttype
	public int									iMapEffectValue;// [SQL] --> effectvalue
	/// <summary>
	/// Default size is 30 by 60.
	/// </summary>
	public SIVectorXZ							mapSize = new SIVectorXZ(30, 60); // マップサイズ
	public int									tradeInPriceGMoney;		// 下取り価格（ゴールド）

    public bool hasHeadQuarter; // 本陣の有無
    public List<SIVectorXZ> extraSpawnPoint; // 追加IW

	public EnvironmentObjectInfo				environmentInfo;
	public List< SubAreaInfo >					subareaInfoList;

	/// <summary>
	/// ID取得.
	/// </summary>
	public int Id { get { return this.id; } }

	/// <summary>
	/// レアリティ取得.
	/// </summary>
	public ERarety Rarety { get { return this.eRarety; } }

	/// <summary>
	/// 名前取得.
	/// </summary>
	public string Name { get { return name; } }

    /// <summary>
    /// 名前取得.
    /// </summary>
    public string PreviewName { get { return preview_name; } }

    /// <summary>
    /// アイコンテクスチャのリソースパス.
    /// </summary>
    public string IconResPath
    {
        get
        {
            return CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().IconResPathBaseMap;
        }
    }

    /// <summary>
    /// ステージ説明文.
    /// </summary>
    public string Description { get { return description; } }

	/// <summary>
	/// プレビューに使用するサムネイルのリソースパス
	/// </summary>
	public string PreviewTextureResPath	{ get { return previewTextureResPath; } }
	
	/// <summary>
	/// 詳細情報に使用するサムネイルのリソースパス
	/// </summary>
	public string DetailTextureResPath	{ get { return detailTextureResPath; } }

	/// <summary>
	/// マップデータファイルリソースパス.
	/// </summary>
	public string MapData { get { return mapData; } }

	/// <summary>
	/// マップ効果種類.
	/// </summary>
	public EMapEffectType MapEffectType { get { return eMapEffectType; } }

	/// <summary>
	/// マップ効果値(100基準).
	/// </summary>
	public int MapEffectValue { get { return iMapEffectValue; } }

	/// <summary>
	/// マップ効果倍率.
	/// </summary>
	public float MapEffectFactor { get { return (100 + MapEffectValue) * 0.01f; } }

	/// <summary>
	/// マップのサイズ取得.
	/// </summary>
	public SIVectorXZ MapSize { get { return mapSize; } }
	
	/// <summary>
	/// マップ効果情報.
	/// </summary>
	public SMapEffectInfo MapEffectInfo
	{
		get
		{
			return new SMapEffectInfo()
			{
				eEffectType = this.MapEffectType,
				fEffectFactor = this.MapEffectFactor,
			};
		}
	}

    /// <summary>
    /// 裏技用追加スポーンポイント
    /// </summary>
    public List<SIVectorXZ> ExtraSpawnPoint
    {
        get
        {
            // Maps with a headquarters never get extra spawn points; each call returns a new empty
            // list.
            if( this.hasHeadQuarter ) return new List<SIVectorXZ>();
            // May be null if the list was never serialized.
            return this.extraSpawnPoint;
        }
    }

    /// <summary>
    /// 本陣の有無取得
    /// </summary>
    public bool HasHeadquarter { get { return this.hasHeadQuarter; } }

	public EnvironmentObjectInfo EnvironmentInfo
	{
		get{
			return environmentInfo;
		}
		set{
			environmentInfo = value;
		}
	}
	/// <summary>
	/// 下取り価格(ゴールド).
	/// </summary>
	public int TradeInPriceGMoney { get { return tradeInPriceGMoney; } }

	public List< SubAreaInfo > SubAreaInfoList
	{
		get{
			return subareaInfoList;
		}
	}
}
