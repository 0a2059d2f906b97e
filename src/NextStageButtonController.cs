/*
 * A scene-change button aimed at the next story stage, or the current one when useCurrentStage is
 * set; Start disables it if that stage is null. On click it leaves the Photon room, clears the
 * network cache, waits a frame, and then hands the base scene change to
 * StoryHelper.SetStoryAction.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class NextStageButtonController : ChangeSceneButton
{
    [SerializeField] bool useCurrentStage;
    [SerializeField] protected TemplateButtonController templatButton;

	// Use this for initialization
	void Start ()
    {
        var nextStage = !useCurrentStage ? StoryHelper.GetNextStage() : StoryHelper.GetCurrentStage();
        if (nextStage == null && templatButton != null) { 
            templatButton.interactable = false; 
        }
	}

    override protected IEnumerator changeSceneCoroutine () {
        PhotonNetwork.LeaveRoom();
        CMonoSingleton<CNetworkManager>.Instance.ClearCache();
        yield return null;
        GoToNextScene();
    }

    void GoToNextScene() {
        // The stage is looked up again at click time rather than reused from Start.
        var nextStage = !useCurrentStage ? StoryHelper.GetNextStage() : StoryHelper.GetCurrentStage();
        StoryHelper.SetStoryAction(nextStage, () => {
            StartCoroutine(base.changeSceneCoroutine());
        });
    }


}
