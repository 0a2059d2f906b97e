// System

// Unity
using UnityEngine;

/// <summary>
/// Action with no behaviour of its own: it only starts locally and over the network, and
/// ActionStarted is empty.
/// </summary>
public class CLockonTurretAction_Inactive : APawnAction
{
  //===============================
  // Public  
  //===============================
	//-------------------------------
  // Public Class  
	//-------------------------------  
	//-------------------------------
  // Public Method  
	//-------------------------------  
  // 액션 발동.
  public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, APawnAction.IStartParams i_Params)
  {
    if(CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
    {
      Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, i_Params);
    }
    
    if(NetworkID != -1 && i_eTargets != ENetTargets.Local)
    {
      // No parameters are sent, unlike the aim action.
      NetworkView.RPC("RPC_StartAction_Inactive", i_eTargets, true, i_bForceStart, i_PrevActionId);
    }

    return true;
  }
	//-------------------------------
  // Override  
	//-------------------------------  
  [PunRPC, RPC]
  protected void RPC_StartAction_Inactive(bool i_bForceStart, int i_PrevActionId)
  {
    // Remote copies always start with null parameters.
    Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, null);
  }
  
  public override bool CanOverrideActionWith(int i_NewActionId)
  {
    // Any action may replace this one, and in the next method it may replace any action.
    return true;
  }
  // 취소 프리.
  public override bool CanOverrideAction(int i_CurrentActionId)
  {
    return true;
  }
  public override void ActionStarted(int i_PrevActionId, APawnAction.IStartParams i_Params)
  {
    // 없오~
  }
}
