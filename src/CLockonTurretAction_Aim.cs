// System
using System;
using System.Collections;

// Unity
using UnityEngine;

/// <summary>
/// Pawn action that turns the turret's neck toward one fixed point chosen when the action starts.
/// It also tells a targeted player's controller when the lock-on starts and when it is cancelled.
/// </summary>
public class CLockonTurretAction_Aim : APawnAction
{
  //===============================
  // Public  
  //===============================
	//-------------------------------
  // Public Class  
	//-------------------------------  
  public class CStartParams : APawnAction.IStartParams
  {
    /// <summary>
    /// May be null. In that case the aim point is one unit ahead of the neck along the turret
    /// body's forward direction.
    /// </summary>
    public APawn targetPawn;
    /// <summary>
    /// Called on every frame in which the neck is on target or past the visibility limit, not just
    /// once.
    /// </summary>
    public System.Action rotateEndAction;
  }
  //===============================
  // -
  //===============================
  CStartParams m_StartParams;
  CLockonTurretUnit m_Turret;
  Vector3 m_TargetPosition;
	//-------------------------------
  // Public Method  
	//-------------------------------  
  // 액션 발동.
  public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, APawnAction.IStartParams i_Params)
  {
    // Starts the action on this machine first, unless local execution is excluded. The RPC below
    // covers the other machines.
    if(CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
    {
      Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, i_Params);
    }
    
    if(NetworkID != -1 && i_eTargets != ENetTargets.Local)
    {
      CStartParams vParams = i_Params as CStartParams;
      // Only the target's network id crosses the network, with -1 meaning no target.
      // rotateEndAction is not sent, so remote copies run without the callback.
      int iTargetNetworkId = vParams.targetPawn != null ? vParams.targetPawn.NetworkID : -1;
      NetworkView.RPC("RPC_StartAction_Aim", i_eTargets, true, i_bForceStart, i_PrevActionId, iTargetNetworkId);
    }

    return true;
  }
	//-------------------------------
  // Override  
	//-------------------------------  
  [PunRPC, RPC]
  protected void RPC_StartAction_Aim(bool i_bForceStart, int i_PrevActionId, int i_TargetNetworkId)
  {
    // If the id does not resolve to an object, targetPawn stays null and the remote copy aims
    // straight ahead.
    GameObject targetObject = CNetworkManager.FindGameObject(i_TargetNetworkId);
    CStartParams Params = new CStartParams();
    Params.targetPawn = targetObject != null ? targetObject.GetComponent<APawn>() : null;
    Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, Params);
  }
  
  public override bool CanOverrideActionWith(int i_NewActionId)
  {
    return true;
  }
  // 취소 프리.
  public override bool CanOverrideAction(int i_CurrentActionId)
  {
    return true;
  }
  public override void ActionStarted(int i_PrevActionId, APawnAction.IStartParams i_Params)
  {
    m_StartParams = i_Params as CStartParams;
    m_Turret = Pawn as CLockonTurretUnit;
    // The target position is captured once here. The coroutine keeps turning toward this point and
    // does not follow the target if it moves later.
    m_TargetPosition = m_StartParams.targetPawn != null ? m_StartParams.targetPawn.AimCenterPosition : m_Turret.NeckTransform.position + m_Turret.trans.forward;
    CPlayerPawn player = m_StartParams.targetPawn as CPlayerPawn;
    if (!player.IsNull() && !player.PlayerPawnController.IsNull())
      player.PlayerPawnController.OnLockedOn(Pawn);
  }
  public override void ActionEnded(int i_NextActionId)
  {
    // Reads m_StartParams, so ActionStarted must have run before this for the same activation.
    CPlayerPawn player = m_StartParams.targetPawn as CPlayerPawn;
    if (!player.IsNull() && !player.PlayerPawnController.IsNull())
      player.PlayerPawnController.OnCancelLockedOn(Pawn);
    
    m_StartParams = null;
  }
  //--------------------------
  // Coroutine
  //--------------------------
  protected override IEnumerator ActionCoroutine()
  {
    // The lock-on sound plays only when the target is driven by a CPlayerController and the turret
    // has an audio controller.
    if(m_StartParams.targetPawn != null && m_StartParams.targetPawn.PawnController is CPlayerController && m_Turret.AudioController != null)
    {
      CMonoSingleton<CAdxManager>.Instance.PlaySE(m_Turret.AudioController.GetCueId(CLockonTurretUnit.AudioClipHash_LockOn), null, null);
    }

    while(true)
    {
      Vector3 vNeckPos = m_Turret.NeckTransform.position;
      Vector3 vDir     = m_TargetPosition - vNeckPos;
      // Flattening the direction means only yaw is chased, and the neck never pitches toward the
      // target.
      vDir.y = 0.0f;
      vDir.Normalize();

      // nowAngle is how far the neck has already swung away from the turret body's forward.
      float nowAngle = Mathf.Abs(Vector3.Angle(m_Turret.trans.forward, m_Turret.NeckTransform.forward));
      float diffAngle = Mathf.Abs(Vector3.Angle(m_Turret.NeckTransform.forward, vDir));
      
      // Rotation stops once the neck is beyond VisibilityAngle from the body or within 0.1 degrees
      // of the target. This loop never turns the neck back, so it stays in this branch every
      // frame.
      if(m_Turret.VisibilityAngle < nowAngle || diffAngle < 0.1f)
      {
        // 회전 종료 콜백 호출.
        if(m_StartParams.rotateEndAction != null)
          m_StartParams.rotateEndAction();

        yield return null;
        continue;
      }
      
      // RotateTowards caps each step at RotateSpeed * deltaTime degrees. For example, 90 deg/s at
      // 0.02 s per frame gives 1.8 degrees per frame.
      m_Turret.NeckTransform.rotation = Quaternion.RotateTowards(m_Turret.NeckTransform.rotation, Quaternion.LookRotation(vDir), m_Turret.RotateSpeed * Time.deltaTime);
      
      yield return null;
    }
  }
}
