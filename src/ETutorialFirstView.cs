/// <summary>
/// チュートリアルを起動する画面
/// </summary>
public enum ETutorialFirstView
{
    /// <summary>
    /// Members are numbered from 0 upward in order, so inserting one shifts the value of every
    /// later member up to BattleRoyal.
    /// </summary>
    UpgradeTop,
    CharacterUpgradeSelect,
    CharacterUpgrade,
    WeaponUpgrade,
    WeaponUpgradeMaterialSelect,
    WeaponRepair,
    WeaponDecompose,
    CharacterCustomTop,
    CharacterSelect,
    WeaponSelect,
    WeaponSelectDetail,
    ClothesSelect,
    ChatSelect,
    Gacha,
    Mission,
    RecieveBox,
    TreasureBox,
    Story,
    MainStory,
    PartyList,
    RealtimeBattle,
    TreasureBoxRecieve,
    ItemBox,
    BattleRoyal,
    /// <summary>
    /// Set explicitly to 98 and 99, apart from the implicit run, so these two keep their values
    /// when screens are added.
    /// </summary>
    TutorialSelectWin = 98,
    TutorialSelectWin2 = 99
}
