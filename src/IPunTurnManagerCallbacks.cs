/// <summary>
/// IPunTurnManagerCallbacks.cs のコピー
/// </summary>
public interface IPunTurnManagerCallbacks
{


    /// <summary>Called when a new turn begins. Also see PhotonNetwork.PunTurnManager.Turn.</summary>
    void OnTurnBegins(int turn);

    /// <summary>Called when someone finished a turn(by any means). Also see PhotonNetwork.PunTurnManager.OnTurnCompleted.</summary>
    void OnTurnCompleted(int turn);

    /// <summary>Called by PunTurnExtensions whenever new moves are received. You can check the last "move" with tm.Turn and turn -1.</summary>
    void OnPlayerMove(PhotonPlayer player, int turn, object move);

    /// <summary>Called by PunTurnExtensions whenever someone finished a turn.By now, finished might not be correct because we might be done with turn x while someone is still on  turn &lt; x.</summary>
    void OnPlayerFinished(PhotonPlayer player, int turn, object move);

    /// <summary>Called by PunTurnExtensions when the turn is completed(timed out).</summary>
    void OnTurnTimeEnds(int turn);
}
