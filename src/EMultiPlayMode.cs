public enum EMultiPlayMode
{
    /// <summary>
    /// Unknown is the zero default before any mode is chosen.
    /// </summary>
    Unknown,
    TeamBattle, 	//	チームバトル
    CoopStory,		//	ストーリー
    BattleRoyal, 	//	お散歩	//バトルロワイヤル
    Quick,	//簡単対戦
}
