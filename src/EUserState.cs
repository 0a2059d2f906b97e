public enum EUserState
{
    /// <summary>
    /// Unknown is zero, the default user state.
    /// </summary>
    Unknown,
    PreMatchingRoom, // マッチングルーム作成中
    MatchingRoom,    // マッチングルーム入室
    MatchingRoomStandby, // マッチングルーム入室トレーニングスタンバイ待機
    InGame,          // トレーニング
    BattleRoyalReady,// バトルロワイヤル準備中
}
