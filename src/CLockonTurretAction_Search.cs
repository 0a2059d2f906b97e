/*
 * Idle action for a lock-on turret: starting it runs the shared start path, locally, by RPC or
 * both, and it neither blocks nor is blocked by any other action.
 */
using UnityEngine;

/// <summary>
/// ロックオンタレット側が何もしていない時の動き
/// </summary>
public class CLockonTurretAction_Search : APawnAction
{
	public override bool CallActionStartRPC( ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, IStartParams i_Params )
	{
		if( CNetworkManager.IsLocalTarget( i_eTargets ) == true &&
			i_bExcludeLocal == false )
		{
			Pawn.StartActionOverNetwork( i_bForceStart, i_PrevActionId, ActionId, i_Params );
		}
		// Only a networked instance sends the RPC, and not when the target is the local peer
		// alone.
		if( NetworkID != -1 &&
			i_eTargets != ENetTargets.Local )
		{
			NetworkView.RPC( "RPC_StartAction_Idle", i_eTargets, true, i_bForceStart, i_PrevActionId );
		}
		return true;
	}
	[PunRPCAttribute][RPCAttribute]
	protected void RPC_StartAction_Idle( bool i_bForceStart, int i_PrevActionId )
	{
		// Remote starts carry no start parameters.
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
