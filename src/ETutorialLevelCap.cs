/// <summary>
/// チュートリアル中はストーリーをプレイしなくてもレベルが上がってしまうので、上限を設けれない。
/// そのため、このように固定値をデフォルデータに明記しておく。
/// 
/// 武器強化→レベルキャップ１に設定
/// キャラクター強化→レベルキャップ２に設定
/// CRAN（機能制御）→レベルキャップ３、４に設定
/// </summary>
public enum ETutorialLevelCap
{
    /// <summary>
    /// Members map in order to level caps: WeaponUpgrade to 1, CharacterUpgrade to 2, Cran to 3 and
    /// 4.
    /// </summary>
    WeaponUpgrade,
    CharacterUpgrade,
    Cran,
}
