public enum EMissionPlayMode
{
    /// <summary>
    /// None is the zero default, for a mission that is tied to no play mode.
    /// </summary>
    None,
    InGameStory,	//　ストーリーモード
    InGameVS,		//　対戦モード　（チームバトル、ランチャーモード、お散歩バトルなど）
};
