/*
 * Stages and animates result-screen characters. A Standby method must run first: it parents each
 * character under its anchor and stores its CEventPlayerPawn. It also sets up a disappear effect
 * that hides the character at once. The intro coroutines then play victory or defeat motions,
 * freeze the pawn, reveal it through the effect, unfreeze it and hold the pose. The single intro
 * ends by sliding the single-player anchor to targetCharacterPosition, and the battle-royal intro
 * ends by moving CameraHolder to the world origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultCharacterController : MonoBehaviour
{
    [SerializeField] float characterDistance;
    [SerializeField] Transform singlePlayerPosition;
    [SerializeField] Transform battleRoyalFirstRankPosition;

    [SerializeField] CharacterDisappearEffect disappearEffectModel;

    [SerializeField] Animator characterNodeAnimator;
    [SerializeField] Animator firstRankCharacterNodeAnimator;

    [SerializeField] GameObject firstRankAnimationObject;

    [SerializeField] Transform CameraHolder;

    CEventPlayerPawn eventPlayerPawn;
     CEventPlayerPawn firstRankPlayerPawn;


    /// <summary>
    /// The one disappear effect both intros drive; in battle royal it belongs to the first-rank
    /// character, not the local one.
    /// </summary>
    CharacterDisappearEffect disappearEffectList;

    [SerializeField] Vector3 targetCharacterPosition;

    [SerializeField] float moveCharacterPeroid = 0.6f;
    [SerializeField] float battleRoyalCameraMovementPeriod = 1f;

    [SerializeField] float characterDelayFadeTime = 0.6f;

    public IEnumerator PlayCharacterIntro(bool win, bool showFirstRank = false) {
        
        // Scheduled at the start, so the first-rank object switches to showFirstRank two seconds
        // in, however far the coroutine has got.
        BrilatoExtensions.DelayAction(this, 2f, () =>{
            firstRankAnimationObject.SetActive(showFirstRank);
        });
         
        var motionDef = eventPlayerPawn.ResultMotionDef;

        ResultCharacterMotionDef.MotionData data = null;
        if (win) {
             data = motionDef.PlayVictoryAnimation(eventPlayerPawn, characterNodeAnimator);
        }
        else {
             data = motionDef.PlayDefeatAnimation(eventPlayerPawn, characterNodeAnimator);
        } 

        // The pawn stays frozen while hidden and during the reveal, and resumes only after
        // characterDelayFadeTime plus TotalTransTime have passed.
        eventPlayerPawn.PlayerAnimator.enabled = false;
        eventPlayerPawn.enabled = false;
        eventPlayerPawn.PlayerAnimator.AnimatorRef.speed = 0f;
        disappearEffectList.DisappearImmediate();
        yield return null;
        disappearEffectList.stopTransparent();

        yield return new WaitForSeconds(characterDelayFadeTime);

        yield return new WaitForSeconds(disappearEffectList.TotalTransTime);

        eventPlayerPawn.enabled = true;
        eventPlayerPawn.PlayerAnimator.AnimatorRef.speed = 1f;

        // With the defaults the timeline is 0.6 s delay, TotalTransTime, 2 s, then data.HoldTime.
        // With TotalTransTime 1 and HoldTime 1.5, the slide starts about 5.1 s in and lasts
        // moveCharacterPeroid, 0.6 s.
        yield return new WaitForSeconds(2f);

        characterNodeAnimator.enabled = false;

        yield return new WaitForSeconds(data.HoldTime);

        yield return moveCharacterToSingleTransCoroutine();
    }

    public IEnumerator PlayBattleRoalCharacterIntro() {
        
        // The camera holder starts at the first-rank anchor and only moves back once the winner's
        // pose has been held.
        CameraHolder.position = battleRoyalFirstRankPosition.position;

        var motionDef = firstRankPlayerPawn.ResultMotionDef;
        var motionDef2 = eventPlayerPawn.ResultMotionDef;

        ResultCharacterMotionDef.MotionData data = null;
        ResultCharacterMotionDef.MotionData data2 = null;
        
        data = motionDef.PlayVictoryAnimation(firstRankPlayerPawn, firstRankCharacterNodeAnimator);
        data2 = motionDef2.PlayDefeatAnimation(eventPlayerPawn, characterNodeAnimator);

        // Unlike the single intro, the local character's node animator stops at once and its
        // anchor jumps straight to targetCharacterPosition with no slide.
        characterNodeAnimator.enabled = false;

        var targetCharacterTransform = singlePlayerPosition;
        Vector3 targetPosition = targetCharacterPosition;
        targetCharacterTransform.position = targetPosition;

        firstRankPlayerPawn.PlayerAnimator.enabled = false;
        firstRankPlayerPawn.enabled = false;
        firstRankPlayerPawn.PlayerAnimator.AnimatorRef.speed = 0f;
        disappearEffectList.DisappearImmediate();

        eventPlayerPawn.PlayerAnimator.enabled = false;
        eventPlayerPawn.enabled = false;
        eventPlayerPawn.PlayerAnimator.AnimatorRef.speed = 0f;

        yield return null;
        disappearEffectList.stopTransparent();

        yield return new WaitForSeconds(characterDelayFadeTime);

        yield return new WaitForSeconds(disappearEffectList.TotalTransTime);

        // Scheduled after the reveal, so the first-rank object appears as the following two-second
        // wait ends.
        BrilatoExtensions.DelayAction(this, 2f, () =>{
            firstRankAnimationObject.SetActive(true);
        });
        
        firstRankPlayerPawn.enabled = true;
        firstRankPlayerPawn.PlayerAnimator.AnimatorRef.speed = 1f;

        yield return new WaitForSeconds(2f);

        yield return new WaitForSeconds(data.HoldTime);
        
        // After the winner's hold, the first-rank object is hidden and the local pawn resumes
        // before the camera moves.
        firstRankAnimationObject.SetActive(false);
        eventPlayerPawn.enabled = true;
        eventPlayerPawn.PlayerAnimator.AnimatorRef.speed = 1f;

        var startPosition = CameraHolder.position;
        var targetCamera = Vector3.zero;

        // Linear move over battleRoyalCameraMovementPeriod seconds of frame time, from where the
        // holder stands to Vector3.zero.
        for (float t = 0f; t < battleRoyalCameraMovementPeriod;  t+= Time.deltaTime)
        {
            CameraHolder.position = Vector3.Lerp(startPosition, targetCamera, t / battleRoyalCameraMovementPeriod);
            yield return null;
        }

    }

    public void StandbyCharacter(GameObject characterObject) {
        
        // Zeroing the local pose puts the character exactly on the anchor, so moving
        // singlePlayerPosition later carries the character along.
        PositioningCharacter(characterObject, singlePlayerPosition);
        var controller = characterObject.GetComponent<CEventPlayerPawn>();
        eventPlayerPawn = controller;
        var disappearEffect = characterObject.AddComponent<CharacterDisappearEffect>(disappearEffectModel);
        setCharacterEffect(disappearEffect); 

    }

    public void StandbyBattleRoyalCharacter(GameObject firstRankCharacterObject, GameObject characterObject) {
        
        PositioningCharacter(firstRankCharacterObject, battleRoyalFirstRankPosition);
        var firstController = firstRankCharacterObject.GetComponent<CEventPlayerPawn>();
        firstRankPlayerPawn = firstController;

        // Only the winner gets a disappear effect, so in battle royal only the winner is hidden
        // and revealed; the local pawn is just frozen.
        var firstDisappearEffect = firstRankCharacterObject.AddComponent<CharacterDisappearEffect>(disappearEffectModel);

        PositioningCharacter(characterObject, singlePlayerPosition);
        var controller = characterObject.GetComponent<CEventPlayerPawn>();
        eventPlayerPawn = controller;

        setCharacterEffect(firstDisappearEffect); 

    }

    void setCharacterEffect(CharacterDisappearEffect effect) {
        disappearEffectList = effect;
        // Leaves the character invisible from standby until an intro calls stopTransparent.
        effect.changeShaderPath("TALLERIA/Home/Character/Disappear");
        effect.InitTranspareent();
        effect.DisappearImmediate();
    }

    void PositioningCharacter(GameObject characterObj, Transform targetParent) {
        characterObj.transform.SetParent(targetParent);
        characterObj.transform.localPosition = Vector3.zero;
        characterObj.transform.localRotation = Quaternion.identity;
    }

    IEnumerator moveCharacterToSingleTransCoroutine() {
        float t = 0f;
        var targetCharacterTransform = singlePlayerPosition;
        Vector3 startPosition = targetCharacterTransform.position;
        Vector3 targetPosition = targetCharacterPosition;

        // Each frame lerps the anchor by t / moveCharacterPeroid, about 36 steps for 0.6 s at 60
        // fps. The final assignment snaps to the exact target, since the last t stays below the
        // period.
        while (t < moveCharacterPeroid) {
            var pos = Vector3.Lerp(startPosition, targetPosition, t / moveCharacterPeroid);
            targetCharacterTransform.position = pos;
            t += Time.deltaTime;
            yield return null;
        }

        targetCharacterTransform.position = targetPosition;

    }

    public int FirstRankPlayerCharacterID{
        get{
            // Valid only after StandbyBattleRoyalCharacter has set firstRankPlayerPawn.
            return firstRankPlayerPawn.CharacterDef.Id;
        }
    }

}
