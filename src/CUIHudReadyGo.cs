/*
 * Public hooks that play sound cues through CAdxManager: the mission-target cue for the
 * smart-body-connected and game-mode starts, and the ready cue for the ready start.
 */
using UnityEngine;

public class CUIHudReadyGo : MonoBehaviour {
    public const int CueId_OnMissionTargetShow = 10030;
    public const int CueId_OnReadyShow = 10031;

    public void OnSmartBodyConnectedStart() {
        CMonoSingleton<CAdxManager>.Instance.PlaySE(CueId_OnMissionTargetShow, null);
    }

    public void OnGameModeStart() {
        CMonoSingleton<CAdxManager>.Instance.PlaySE(CueId_OnMissionTargetShow, null);
    }

    public void OnReadyStart() {
        CMonoSingleton<CAdxManager>.Instance.PlaySE(CueId_OnReadyShow, null);
    }
}
