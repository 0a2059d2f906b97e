/*
 * Gives tutorial bots fixed, scripted behaviour by overriding the cover-idle and auto-aim states
 * with coroutines that do almost nothing and then wait forever. In cover, the pawn's team picks
 * the callback: friendly bots stay idle and enemy bots switch to aiming. Auto-aim starts with
 * every callback inert, so the bot holds a pose but never tracks, fires or reloads.
 */
using UnityEngine;

/// <summary>
/// チュートリアル用タッチ機能内蔵ボットコントローラ
/// </summary>
public class CBotController_Tutorial : CBotController {

    public CBotController_Tutorial() {}

    protected void UpdateCoverTutorialFriend() {
    }

    /// <summary>
    /// Enemy bots do not stay in cover; they move straight to the aim state once the cover state
    /// has been entered.
    /// </summary>
    protected void UpdateCoverTutorialEnemy() {
        ChangeState_Aim();
    }

    // カバーアニメ待機の基底ステート
    protected System.Collections.IEnumerator State_CoverIdleCommon(CBattleFieldPawn.ECoverDir i_eCoverDir, CPPA_Cover.UpdateCoverDelegate i_FnUpate) {
        // The nearest field object is looked up at the cover action's last checked position and
        // kept in m_CoveringFieldObj, so the cover being held is known while idling.
        var coverAction = PlayerPawn.GetAction(CPlayerPawn.ActionId_Cover) as CPPA_Cover;
        var pawnState = coverAction.LastCheckedPawnState;
        m_CoveringFieldObj = PlayerPawn.GetNearestFieldObject(pawnState.xz, true);

        // One frame is yielded before running the team callback so the cover state is entered
        // before it may be left.
        yield return null;

        // Runs the per-team callback exactly once: empty for friends, ChangeState_Aim for enemies.
        i_FnUpate();

        // Parks the coroutine; a state change requested from outside ends it.
        while(true) {
            yield return null;
        }
    }

    /// <summary>
    /// The team is read from PlayerPawn rather than from the controller, so the pawn's own team
    /// decides which callback the shared cover routine receives.
    /// </summary>
    protected override System.Collections.IEnumerator State_CoverIdle(CBattleFieldPawn.ECoverDir i_eCoverDir) {
        //カバー位置にプレイヤー経由で複数のBotが連れてこられた場合に[稼働対象から除外]対応漏れによる自由移動状態Botのチーム不一致(#0399)
        if(PlayerPawn.TeamId == SingleGameRuleExtraData.FriendTeamID) {
            yield return State_CoverIdleCommon(i_eCoverDir, UpdateCoverTutorialFriend);
        }
        else {
            yield return State_CoverIdleCommon(i_eCoverDir, UpdateCoverTutorialEnemy);
        }
    }

    protected void UpdateAutoAimTutorial() {
    }

    /// <summary>
    /// The auto-aim action is started with a fixed position and a dummy target. Its callbacks are
    /// either null or lambdas that return nothing useful.
    /// </summary>
    protected override System.Collections.IEnumerator State_AutoAim() {
        var startParams = new CPPA_AutoAim.CStartParams();

        startParams.vPos                = PlayerPawn.transform.position;
        startParams.targetObj           = null;
        startParams.onAimTransitionBegin= null;    // エイム変化開始要求
        startParams.onAimTransitionEnd  = null;    // エイム変化終了通知
        // The forward vector is a constant, so the aim direction does not follow the pawn while
        // the action runs.
        startParams.getPawnForwardVec   = () => -Vector3.forward;  // エイムしている間に実行される。自機正面ベクトル取得
        startParams.getAimTargetPos     = () => CVectorExtension.InvalidVector3;    // エイムしている間に実行される。エイム先座標取得
        startParams.getAimTarget        = () => null;   // エイムしている間に実行される。エイム先を返す。
        startParams.updateAim           = UpdateAutoAimTutorial;
        startParams.onFireStart         = null;    // エイム開始時に実行される
        startParams.onFireEnd           = null;    // エイム終了時に実行される
        // Fire, reload and cover-reload checks all return false, so this state can aim but never
        // shoots or reloads.
        startParams.checkFire           = (bool i_bPressed)=> { return false; };
        startParams.checkReload         = ()=>{ return false; };
        startParams.onRequestCoverReload = ()=>{ return false; };

        // If StartAction returns false the coroutine ends at once; otherwise it parks until an
        // outside state change replaces it.
        if(PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_AutoAim, startParams, false)) {
            while(true) {
                yield return null;
            }
        }
    }
}
