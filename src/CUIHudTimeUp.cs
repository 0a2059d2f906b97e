/*
 * Plays the time-up sound cue CueId_OnTimeUp when OnTimeUpStart is called.
 */
using UnityEngine;


public class CUIHudTimeUp : MonoBehaviour {
    public const int CueId_OnTimeUp = 10041;

    public void OnTimeUpStart() {
        CMonoSingleton<CAdxManager>.Instance.PlaySE(CUIHudTimeUp.CueId_OnTimeUp, null, null);
    }
}
