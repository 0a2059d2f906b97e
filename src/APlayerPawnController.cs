/*
 * Adds player-pawn handling to the controller. On possession it keeps the pawn as a CPlayerPawn
 * and hands it GetFireWeaponTargetPos as its fire-target callback, and it removes that callback on
 * unpossession. Restart places the pawn at its last spawn point, or at this object's transform,
 * turns it toward the field centre in battle royal mode, syncs it and then calls ResetState.
 * Helpers for derived controllers search for cover ahead of and behind the pawn, raycast against
 * field objects to tell whether a target is hidden, and pick the nearest decoy able to attract
 * fire.
 */
using UnityEngine;
using System.Collections.Generic;

// 操作対象Pawnが物理特性を持つ可能性のあるクラス用.
public abstract class APlayerPawnController : APawnController
{
	// #### 操作関連のメンバ変数 #### 
	protected CPlayerPawn	m_PlayerPawn		= null;

	// 現在遮蔽物として操作してるフィールドオブジェクト.
	protected CFieldObject	m_CoveringFieldObj	= null;
	protected CHeadquartersUnit EnemyHQ
	{
		get
		{
			if(null == m_EnemyHQ)
			{
				// Cached after the first lookup. A null result is looked up again on the next
				// read.
				m_EnemyHQ = GameInfoBase.GetHeadquatersUnit(EnemyTeamID);
			}
			return m_EnemyHQ;
		}
	}


	// #### プロパティ #### 

	public CPlayerPawn PlayerPawn
	{
		get { return m_PlayerPawn; }
	}

	// バトルフィールドグリッドの取得.
	public CFieldGrid BattleFieldGrid
	{
		get
		{
			CGameInfoBase gameInfo = GameInfoBase;
			if(null != gameInfo)
			{
				return gameInfo.FieldGrid;
			}
			return null;
		}
	}

	// 現在遮蔽物として操作してるフィールドオブジェクトの取得.
	public CFieldObject CoveringFieldObj
	{
		get { return m_CoveringFieldObj; }
	}

	// 敵対拠点.
	CHeadquartersUnit m_EnemyHQ = null;


	protected Vector3 ForwardVec
	{
		get
		{
			// Vector3.zero marks "not computed yet". Once set, the direction is kept even if
			// TeamId later changes.
			if(m_forwardVec == Vector3.zero)
			{
				m_forwardVec = GameDef.TeamDirection(TeamId);
			}
			return m_forwardVec;
		}
	}


	// 武器の発射先座標の取得. --> 派生クラスで定義.
	protected abstract Vector3 GetFireWeaponTargetPos();


	// 指定ポーンが一致しなかった場合を弾いてから処理を行う.
	protected override void OnPossess(APawn i_Pawn)
	{
		// 基底クラスの呼び出し.
		base.OnPossess(i_Pawn);

		// 指定ポーンが期待したものじゃなかった場合.
		m_PlayerPawn = i_Pawn as CPlayerPawn;
		// m_PlayerPawn stays null when the pawn is not a CPlayerPawn, and then no callback is
		// installed.
		if(null != m_PlayerPawn)
		{
			m_PlayerPawn.GetFireWeaponTargetPosCallback = GetFireWeaponTargetPos;
		}
	}

	// ポーン操作解除時の処理.
	protected override void OnUnPossess()
	{
		if(null != m_PlayerPawn)
		{
			// The callback is cleared so that the released pawn no longer calls into this
			// controller.
			m_PlayerPawn.GetFireWeaponTargetPosCallback = null;
		}
		m_PlayerPawn = null;

		// 基底クラスの呼び出し.
		base.OnUnPossess();
	}

	// ポーンの強制リセット.
	public override void Restart()
	{
		// スポーン前の座標を記録（エフェクトの為に先に取得しておく） ====
		Vector3	vPrevPosition;
		Quaternion  qPrevRotation;
		if(null != Pawn.LastSpawnPoint)
		{
			// The spawn pose comes from the pawn's last spawn point, or from this controller's own
			// transform when there is none.
			vPrevPosition	= Pawn.LastSpawnPoint.Position;
			qPrevRotation	= Pawn.LastSpawnPoint.Rotation;
		}
		else
		{
			vPrevPosition	= transform.position;
			qPrevRotation	= transform.rotation;
		}

		// もしバトルロイヤル設定なら、中央方向に向いた回転にする
		if (AGameInfo.Current.GRI.GRD.GameRuleData.GameMode == EGameMode.BattleRoyal)
		{
			// The centre is half the grid's AreaSize on x and z at height 0. For example, a 40 by
			// 60 area gives (20, 0, 30), and LookRotation of the offset turns the pawn toward that
			// point.
			var center = new Vector3(CGameInfoBase.Current.FieldGrid.AreaSize.x / 2, 0, CGameInfoBase.Current.FieldGrid.AreaSize.z / 2);
			qPrevRotation = Quaternion.LookRotation(center - vPrevPosition);
		}


		// ポーンのトランスフォームを設定し同期.
		Pawn.SetTransform(ENetTargets.All, vPrevPosition, qPrevRotation);

		// ポーンの同期設定しておく.
		Pawn.NetSync_Restart();

		// 復活処理.
		ResetState();
	}


	// ポーンの強制リセット後のフラグ操作アクション.
	public virtual void OnPawnRestarted()
	{
	}

	// 武器が変更された時の処理. --> i_WeaponOld, i_WeaponNewはnull有りうる.
	public virtual void OnSwitchToWeapon(AWeapon i_WeaponOld, AWeapon i_WeaponNew)
	{
	}
	// 武器が使用された時の処理.
	public virtual void OnWeaponFired(AWeapon i_Weapon)
	{
	}

	// 状態の初期化.
	protected virtual void ResetState()
	{
	}


	// ロックオンされた時の処理.
	public virtual void OnLockedOn(APawn i_LockOnBy)
	{
		return;
	}

	// ロックオンが解除された時の処理.
	public virtual void OnCancelLockedOn(APawn i_LockOnBy)
	{
		return;
	}

	// アクション発動.
	public virtual void OnClassActionExecuted()
	{
	}

	// アクションで発射した弾が破壊された時の処理.
	public virtual void OnClassActionProjectileDestroyed()
	{
	}


	// 物陰を探す.
 	protected bool FindNearestCoverLocation(int i_CoverPointIndex, bool i_CoverPointIndexForce, int i_CoverPointTeamId, out CBattleFieldLocation o_CoverPoint)
	{
		CFieldGrid			grid = BattleFieldGrid;

		if(null == grid || null == PlayerPawn)
		{
			o_CoverPoint = null;
			return false;
		}

		// 現在のグリッド座標を求める.
		SIVectorXZ currentGrid;
		// If the pawn's world position cannot be mapped to a grid cell, no search is made.
		if(!grid.PositionToGridLocation(PlayerPawn.transform.position, CFieldGrid.ECoordSpace.World, out currentGrid))
		{
			o_CoverPoint = null;
			return false;
		}

		// 前方を探す.
		CBattleFieldLocation	 foundPoint;
		// Ahead is tried first, so a cover point in front is preferred. The backward search, with
		// the same index and team filters, runs only when nothing is found ahead.
		if(PlayerPawn.FindNeighborhoodCoverPoint(false, currentGrid, Vector3.zero, PlayerPawn.transform.forward, i_CoverPointIndex, i_CoverPointIndexForce, i_CoverPointTeamId, out foundPoint))
		{
			o_CoverPoint = foundPoint;
			return true;
		}

		// 後方を探す.
		if(PlayerPawn.FindNeighborhoodCoverPoint(false, currentGrid, Vector3.zero, -PlayerPawn.transform.forward, i_CoverPointIndex, i_CoverPointIndexForce, i_CoverPointTeamId, out foundPoint))
		{
			o_CoverPoint = foundPoint;
			return true;
		}

		o_CoverPoint = null;
		return false;
	}


	// 照準先が遮蔽物で隠されているかを判定.
	protected bool CheckAimTargetShielding(ITakeDamageObject i_DamageObj, Vector3 i_vCheckAnchorPos)
	{
		// 判定対象がいない場合はスキップ.
		if(i_DamageObj.IsNull())
		{
			return false;
		}
		
		Vector3	vTargetPos	= i_DamageObj.AimCenterPosition;
		Vector3	vDiffVec	= vTargetPos - i_vCheckAnchorPos;
		int		iMask		= GameDef.LayerMask_FieldObject;

		RaycastHit	rcInfo;
		// The ray runs from the anchor toward the target's aim centre and stops at the target's
		// distance. Only colliders in GameDef.LayerMask_FieldObject are tested.
		if(!Physics.Raycast(i_vCheckAnchorPos, vDiffVec.normalized, out rcInfo, vDiffVec.magnitude, iMask))
		{	// 間にオブジェクトが無い.
			return false;
		}
		
		// わかっているのはどこかに当たっていること.
		// --> 照準先がObjectRoot直下でない可能性もあるのでFindTakeDamageObjectを使う.
		ITakeDamageObject	damageObj = AWeapon.FindTakeDamageObject(rcInfo.transform);
		// Raycast reports the nearest hit, so hitting the target itself means nothing closer
		// blocked the line.
		if(object.ReferenceEquals(damageObj, i_DamageObj))
		{	// 遮蔽物sなし.
			return false;
		}

		// 遮蔽物あり.
		return true;
	}
	

	// AIM支援判定用座標を返す.
	protected Vector3 GetPawnAimAssistWorldPos(APawn i_Target)
	{
		if(i_Target is CPlayerPawn)
		{	// 操作キャラの場合は発射位置を返す.
			return (i_Target as CPlayerPawn).ChestPosition;
		}
		else if (i_Target is CDecoyUnit)
		{
			return i_Target.AimCenterPosition;
		}
		else
		{	// それ以外は対象外.
			// Only a CPlayerPawn (chest position) or a CDecoyUnit (aim centre) gets a point. Any
			// other pawn yields the invalid marker, which CheckAimAssistTargetShielding treats as
			// not shielded.
			return CVectorExtension.InvalidVector3;
		}
	}

	// 照準先が遮蔽物で隠されているかを判定.
	protected bool CheckAimAssistTargetShielding(APawn i_Pawn, Vector3 i_vCheckAnchorPos)
	{
		// 判定対象がいない場合はスキップ.
		if(i_Pawn.IsNull())
		{
			return false;
		}

		// 照準先の座標を取得する.
		Vector3	vTargetPos	= GetPawnAimAssistWorldPos(i_Pawn);
		if(CVectorExtension.IsInvalid(vTargetPos))
		{
			return false;
		}

		// 差分を計算し間にオブジェクトが無いか確認する.
		Vector3	vDiffVec	= vTargetPos - i_vCheckAnchorPos;
		int		iMask		= GameDef.LayerMask_FieldObject;
		RaycastHit	rcInfo;
		if(!Physics.Raycast(i_vCheckAnchorPos, vDiffVec.normalized, out rcInfo, vDiffVec.magnitude, iMask))
		{	// 間にオブジェクトが無い.
			return false;
		}
		
		// わかっているのはどこかに当たっていること.
		// --> 照準先がObjectRoot直下でない可能性もあるのでFindTakeDamageObjectを使う.
		ITakeDamageObject	damageObj = AWeapon.FindTakeDamageObject(rcInfo.transform);
		// The hit is compared as an APawn, so a hit whose damage object is not a pawn counts as
		// shielding.
		if(damageObj as APawn == i_Pawn)
		{	// 遮蔽物sなし.
			return false;
		}

		// 遮蔽物あり.
		return true;
	}


	// 効果判定可能なデコイのみで反応し、もっとも近いものを取得する
	protected CDecoyUnit FindEffectDecoyIn(List<ITakeDamageObject> i_DamageObjList, EObjectAttr i_eWeaponAttr)
	{
		var evPosition = PlayerPawn.AimCenterPosition;
		var evDistance = float.MaxValue;

		CDecoyUnit evTarget = null;

		foreach( var damageObject in i_DamageObjList )
		{
			var decoy = damageObject as CDecoyUnit;
			if( decoy == null ) continue;

			// 有効なデコイでなければ、スキップ
			if( decoy.AliveState != EAliveState.Alive ) continue;
			if( !decoy.IsPowerSupplyOn ) continue;

			// 攻撃者と同属性のデコイの場合は、スキップ
			if( i_eWeaponAttr != EObjectAttr.None && i_eWeaponAttr == decoy.ObjectAttr ) continue;

			// 引き付け効果距離外ならば、スキップ
			var distanceVect = decoy.AimCenterPosition - evPosition;
			var distanceSqr = distanceVect.sqrMagnitude;
			// Distances stay squared. With an effect distance of 10, a decoy 8 units away gives 64
			// ≤ 100 and is kept, while one 11 units away gives 121 > 100 and is skipped.
			if( decoy.DecoyEffectDistance*decoy.DecoyEffectDistance < distanceSqr ) continue; 

			// 現在の最短距離より遠ければ、スキップ
			if( evDistance <= distanceSqr ) continue;

			// 遮蔽物のチェックは別途

			evDistance = distanceSqr;
			evTarget   = decoy;
		}

		return evTarget;
	}


	Vector3 m_forwardVec = Vector3.zero;
}
