/*
 * Drives a bot in the single-game mode. MoveMode picks the bot's movement goal from the inherited
 * supply flag and its own human-tracking flag. IsFriendBot and IsEnemyBot split bots by comparing
 * the team id with the friend team. Each respawn clears the tracking state.
 */
using UnityEngine;

public class CBotController_SingleGame : CBotController {
    private enum EMoveMode {
        ///<summary>支援武器出現場所へ移動</summary>
        SupplyPrimary,

        ///<summary>人追いかける用</summary>
        HumanTracking,

        Default,
    }

    private bool m_bHumanTracking;
    private float m_fCheckHumanTrackingTime;
    private float m_fCheckHumanTrackingInterval;

    public CBotController_SingleGame() {
    }

    /// <summary>
    /// Supply takes priority over tracking: when both flags are true the result is SupplyPrimary.
    /// Default is returned only when both are false.
    /// </summary>
    private EMoveMode MoveMode {
        get {
            if(m_SupplyPrimary) {
                return EMoveMode.SupplyPrimary;
            }
            else {
                if(m_bHumanTracking)
                    return EMoveMode.HumanTracking;
            }

            return EMoveMode.Default;
        }
    }

    private bool IsFriendBot() {
        return TeamId == SingleGameRuleExtraData.FriendTeamID;
    }

    /// <summary>
    /// Any team id other than the friend team counts as an enemy, so there are exactly two sides.
    /// </summary>
    private bool IsEnemyBot() {
        return IsFriendBot() == false;
    }

    /// <summary>
    /// The base restart runs first, then tracking is switched off and its timer and interval are
    /// zeroed, so a respawned bot re-evaluates tracking from scratch.
    /// </summary>
    public override void OnPawnRestarted() {
        base.OnPawnRestarted();

        m_bHumanTracking = false;
        m_fCheckHumanTrackingTime = 0f;
        m_fCheckHumanTrackingInterval = 0f;
    }

    #region デバッグ用

    /// <summary>
    /// ContextMenu makes this callable from the component's menu in the Unity inspector, so the
    /// current target can be checked while playing.
    /// </summary>
    [ContextMenu("NowColor")]
    public void NowColor() {
        if(CurrentTarget != null) {
            Debug.Log("Now Color == " + CurrentTarget.color);
            Debug.Log("Now Target Name == " + CurrentTarget.pawn.name);
        }
        else {
            Debug.Log("Target NULL");
        }
    }

    #endregion
}
