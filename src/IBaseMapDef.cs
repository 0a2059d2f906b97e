using System.Collections.Generic;

/// <summary>
/// マップ定義のインターフェース
/// </summary>
public interface IBaseMapDef : ITradeInItemDef
{
    /// <summary>
    /// マップID
    /// </summary>
    int Id { get; }

    /// <summary>
    /// レアリティ
    /// </summary>
    ERarety Rarety { get; }

    /// <summary>
    /// マップ名
    /// </summary>
    string Name { get; }
    /// <summary>
    /// マップ名(マップ作成用
    /// </summary>
    string PreviewName { get; }
    /// <summary>
    /// マップの説明
    /// </summary>
    string Description { get; }
    /// <summary>
    /// アイコンリソースのパス
    /// </summary>
    string IconResPath { get; }
    /// <summary>
    /// プレビューリソースのパス
    /// </summary>
    string PreviewTextureResPath { get; }
    /// <summary>
    /// テキストリソースのパス
    /// </summary>
    string DetailTextureResPath { get; }
    /// <summary>
    /// マップのルールデータ
    /// </summary>
    string MapData { get; }
    /// <summary>
    /// マップ効果の種別
    /// </summary>
    EMapEffectType MapEffectType { get; }
    /// <summary>
    /// マップ効果値
    /// </summary>
    int MapEffectValue { get; }
    /// <summary>
    /// マップ効果係数
    /// </summary>
    float MapEffectFactor { get; }

    /// <summary>
    /// The map size is measured in integer XZ grid units.
    /// </summary>
    SIVectorXZ MapSize { get; }
	/// <summary>
	/// This bundles the map effect type, value and factor above into one value.
	/// </summary>
	SMapEffectInfo MapEffectInfo { get; }
	bool HasHeadquarter { get; }
    /// <summary>
    /// Spawn points given here are added on top of the defaults, as grid XZ positions.
    /// </summary>
    List<SIVectorXZ> ExtraSpawnPoint { get; }

    EnvironmentObjectInfo EnvironmentInfo { get; }
    List<SubAreaInfo> SubAreaInfoList { get; }
}
