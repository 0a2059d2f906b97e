/// <summary>
/// コスチューム定義のインターフェース
/// </summary>
public interface IClothesDef : ITradeInItemDef
{
    /// <summary>
    /// コスチュームＩＤ
    /// </summary>
    int Id { get; }

    /// <summary>
    /// 装着可能キャラクター
    /// </summary>
    ECharacter EquippableChara { get; }
    /// <summary>
    /// コスチュームカテゴリ
    /// </summary>
    EForClothes CostumeCategory { get; }
    /// <summary>
    /// 装備タイプ
    /// </summary>
    EClothesType ClothesType { get; }
    /// <summary>
    /// 装備場所
    /// </summary>
    EClothesPosition ClothesPosition { get; }

    /// <summary>
    /// 顔メッシュを非表示にするか
    /// </summary>
    bool HideFaceMesh { get; }

    /// <summary>
    /// トシアキ専用の服であるか
    /// </summary>
    bool IsToshiaki { get; }

    /// <summary>
    /// オブジェクト属性
    /// </summary>
    EObjectAttr ObjAttr { get; }

    /// <summary>
    /// レアリティ
    /// </summary>
    ERarety Rarety { get; }

    /// <summary>
    /// モデルリソースのパス
    /// </summary>
    string ModelResPath { get; }

    /// <summary>
    /// 装備中のモデルリソースのパス
    /// </summary>
    string EventModelResPath { get; }
    /// <summary>
    /// アイコンリソースのパス
    /// </summary>
    string IconResPath { get; }
    /// <summary>
    /// 立ち絵リソースのパス
    /// </summary>
    string PicResPath { get; }
    /// <summary>
    /// 通常解放プレイヤーレベル
    /// </summary>
    int UnlockPlayerLevel { get; }
    /// <summary>
    /// 名称
    /// </summary>
    string Name { get; }
    /// <summary>
    /// 説明
    /// </summary>
    string Description { get; }
	/// <summary>
	/// 繰り返し使う
	/// </summary>
	/// <param name="pos"></param>
	bool IsShowPosition( EClothesPosition pos );
	/// <summary>
	/// Display text for the equip position.
	/// </summary>
	string PositionName { get; }
	/// <summary>
	/// Display text naming which characters can equip this item.
	/// </summary>
	string EquippableText { get; }
	/// <summary>
	/// 女性用の服かどうかを判別する
	/// </summary>
	/// <returns></returns>
	bool IsClothForFemale();
    }
