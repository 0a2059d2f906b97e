/*
 * Inactive standard-turret action with no behaviour of its own: starting it goes through the
 * shared local-or-RPC path, and it allows overrides both ways.
 */
using UnityEngine;

/// <summary>
/// 発電装置が破壊されているので、攻撃できない場合の動き
/// </summary>
public class CStandardTurretAction_Inactive : APawnAction
{
	public override bool CallActionStartRPC( ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, IStartParams i_Params )
	{
		if( CNetworkManager.IsLocalTarget( i_eTargets ) == true &&
			i_bExcludeLocal == false )
		{
			Pawn.StartActionOverNetwork( i_bForceStart, i_PrevActionId, ActionId, i_Params );
		}
		// No RPC is sent when NetworkID is -1 or the target is the local peer only.
		if( NetworkID != -1 &&
			i_eTargets != ENetTargets.Local )
		{
			NetworkView.RPC( "RPC_StartAction_Inactive", i_eTargets, true, i_bForceStart, i_PrevActionId );
		}
		return true;
	}
	[PunRPCAttribute][RPCAttribute]
	protected void RPC_StartAction_Inactive( bool i_bForceStart, int i_PrevActionId )
	{
		// Remote peers start it without start parameters.
		Pawn.StartActionOverNetwork( i_bForceStart, i_PrevActionId, ActionId );
	}
	/// <summary>
	/// Returning true lets any new action replace this one.
	/// </summary>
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
