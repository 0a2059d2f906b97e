/*
 * Search action for a mortar while nothing is captured: it only runs the shared start path and
 * never refuses an override in either direction.
 */
using UnityEngine;

/// <summary>
/// 何も捕捉していない時の動き
/// </summary>
public class CMortarAction_Search : APawnAction 
{
	public override bool CallActionStartRPC( ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, IStartParams i_Params )
	{
		if( CNetworkManager.IsLocalTarget( i_eTargets ) == true &&
			i_bExcludeLocal == false )
		{
			Pawn.StartActionOverNetwork( i_bForceStart, i_PrevActionId, ActionId, i_Params );
		}
		// With NetworkID -1 or a Local-only target no RPC is sent.
		if( NetworkID != -1 &&
			i_eTargets != ENetTargets.Local )
		{
			// The RPC name matches RPC_StartAction_Idle below, which starts the action without
			// parameters.
			NetworkView.RPC( "RPC_StartAction_Idle", i_eTargets, true, i_bForceStart, i_PrevActionId );
		}
		return true;
	}
	[PunRPCAttribute][RPCAttribute]
	protected void RPC_StartAction_Idle( bool i_bForceStart, int i_PrevActionId )
	{
		Pawn.StartActionOverNetwork( i_bForceStart, i_PrevActionId, ActionId );
	}
	public override bool CanOverrideActionWith( int i_NewActionId )
	{
		return true;
	}
	public override bool CanOverrideAction( int i_CurrentActionId )
	{
		return true;
	}
	public override void ActionStarted( int i_PrevActionId, IStartParams i_Params  )
	{

	}

}
