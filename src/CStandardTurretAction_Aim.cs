/*
 * Turns a standard turret's neck horizontally toward an aim point fixed at action start, notifies
 * a targeted player pawn of lock-on and release, and plays a lock-on sound at the turret's
 * position. The RPC sends only the target's network ID, so remote peers rebuild parameters without
 * rotateEndAction. The coroutine and gizmo rely on m_Turret and m_StartParams set in
 * ActionStarted.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 照準を合わせる処理(ロックオンされている時)
/// </summary>
public class CStandardTurretAction_Aim : APawnAction
{
	/// <summary>
	/// Action開始に必要な情報
	/// </summary>
	public class CStartParams : IStartParams
	{
		public APawn	targetPawn;

		/// <summary>
		/// Invoked on each frame the neck is not turned; never sent over the network.
		/// </summary>
		public System.Action rotateEndAction;
	};

	private CStartParams	m_StartParams;
	private CStandardTurretUnit		m_Turret;

	private Vector3 m_TargetPosition;		// ターゲットにする座標

	public override bool CallActionStartRPC( ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, IStartParams i_Params )
	{
		if( CNetworkManager.IsLocalTarget( i_eTargets ) == true &&
			i_bExcludeLocal == false )
		{
			Pawn.StartActionOverNetwork( i_bForceStart, i_PrevActionId, ActionId, i_Params );
		}
		if( NetworkID != -1 &&
			i_eTargets != ENetTargets.Local )
		{
			CStartParams _params = i_Params as CStartParams;

			// -1 is sent when there is no target pawn.
			int targetNetwkId = _params.targetPawn == null ? -1 : _params.targetPawn.NetworkID;

			NetworkView.RPC( "RPC_StartAction_Aim", i_eTargets, true, i_bForceStart, i_PrevActionId, targetNetwkId );
		}
		return true;
	}
	[PunRPCAttribute][RPCAttribute]
	protected void RPC_StartAction_Aim( bool i_bForceStart, int i_PrevActionId, int i_TargetNetworkId )
	{
		GameObject targetObj = CNetworkManager.FindGameObject( i_TargetNetworkId );

		CStartParams _param = new CStartParams();
		// A target not found on this peer becomes null, which makes ActionStarted aim one unit
		// ahead of the neck along the body's forward.
		_param.targetPawn = targetObj == null ? null : targetObj.GetComponent<APawn>();
		Pawn.StartActionOverNetwork( i_bForceStart, i_PrevActionId, ActionId, _param );
	}
	public override bool CanOverrideActionWith( int i_NewActionId )
	{
		return true;
	}
	public override bool CanOverrideAction( int i_CurrentActionId )
	{
		return true;
	}
	public override void ActionStarted( int i_PrevActionId, IStartParams i_Params )
	{
		m_StartParams = i_Params as CStartParams;
		m_Turret	  = Pawn as CStandardTurretUnit;

		// 照準を合わせる座標の設定
		if( m_StartParams.targetPawn != null )
		{
			m_TargetPosition = m_StartParams.targetPawn.AimCenterPosition;
		}
		else
		{
			m_TargetPosition = m_Turret.NeckTransform.position + m_Turret.trans.forward;
		}

		// ロックオン後の処理
		CPlayerPawn playerPawn = m_StartParams.targetPawn as CPlayerPawn;
		if( playerPawn.IsNull() == false )
		{
			if( playerPawn.PlayerPawnController.IsNull() == false )
			{
				playerPawn.PlayerPawnController.OnLockedOn( Pawn );
			}
		}
	}
	public override void ActionEnded( int i_NextActionId )
	{
		CPlayerPawn playerPawn = m_StartParams.targetPawn as CPlayerPawn;
		if( playerPawn.IsNull() == false )
		{
			if( playerPawn.PlayerPawnController.IsNull() == false )
			{
				playerPawn.PlayerPawnController.OnCancelLockedOn( Pawn );
			}
		}

		m_StartParams = null;
	}

	/// <summary>
	/// コルーチン部分
	/// </summary>
	/// <returns></returns>
	protected override IEnumerator ActionCoroutine()
	{
		// ロックオン警告音を鳴らす
		if( m_StartParams.targetPawn != null )
		{
			// The warning sound plays once, at the turret's position, and only for a target driven
			// by a CPlayerController.
			if( m_StartParams.targetPawn.PawnController is CPlayerController )
			{
				if( m_Turret.AudioController != null )
				{
					CMonoSingleton<CAdxManager>.Instance.PlaySE3D( m_Turret.AudioController.GetCueId( CStandardTurretUnit.AudioClipHash_LockOn ), m_Turret.transform.position );
				}
			}
		}

		// Yields once per frame with no exit of its own.
		while( true )
		{
			Vector3 vNeckPos = m_Turret.NeckTransform.position;
			Vector3 vDir = m_TargetPosition - vNeckPos;
			vDir.y = 0.0f;		// Y成分は無視
			vDir.Normalize();

			// 回転可能な角度かチェック
			float nowAngle = Mathf.Abs( Vector3.Angle( m_Turret.trans.forward, m_Turret.NeckTransform.forward ) );
			float diffAngle = Mathf.Abs( Vector3.Angle( m_Turret.NeckTransform.forward, vDir ) );
			// Past VisibilityAngle from the body the neck stops turning, and within 0.1 degrees it
			// counts as aimed; either way the callback fires again every frame this holds.
			if( m_Turret.VisibilityAngle < nowAngle ||
				diffAngle < 0.1f/*回転ほとんど無いなら回転処理は飛ばす*/)
			{
				if( m_StartParams.rotateEndAction != null )
				{
					m_StartParams.rotateEndAction();
				}

				yield return null;
			}
			else
			{
				// Turns at most RotateSpeed * deltaTime degrees per frame, e.g. 90 at 60 fps gives
				// 1.5 degrees.
				m_Turret.NeckTransform.rotation = Quaternion.RotateTowards( m_Turret.NeckTransform.rotation, Quaternion.LookRotation( vDir ),
																			  m_Turret.RotateSpeed * Time.deltaTime );
				yield return null;
			}
		}
	}

	void OnDrawGizmos()
	{
		if( m_Turret != null && m_Turret.CurrentActionId == CStandardTurretUnit.ActionId_Aim )
		{
			Vector3 vNeckPos = m_Turret.NeckTransform.position;
			// Normalize undoes the scaling, so the red line is one unit long, flat, toward the
			// stored aim point.
			Vector3 vDir = ( m_TargetPosition - vNeckPos ) * 10.0f;
			vDir.y = 0.0f;		// Y成分は無視
			vDir.Normalize();

			Gizmos.color = Color.red;
			Gizmos.DrawLine( m_Turret.NeckTransform.position, m_Turret.NeckTransform.position + vDir );
		}
	}
}
