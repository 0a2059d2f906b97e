/*
 * Drives a standard turret through coroutine states. It waits for a match in progress, stays
 * inactive until the turret is active, searches for WaitTime, picks a target, aims, optionally
 * fires, and then returns to waiting. OnPossess and OnUnPossess set the turret every state uses.
 * Enemy attack pawns are ranked by the color GetEnemyColor returns, with ties broken by distance.
 * While firing, gun events aim each burst at NowTargetPosition and reveal the turret to all
 * clients.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 通常タレットController
/// </summary>
public class CStandardTurretController : APawnController
{
    private CStandardTurretUnit m_Turret;
    //--------------------------------------------------
    #region コンストラクタ定義
    //==================================================
    public CStandardTurretController(){}
    #endregion
    //--------------------------------------------------
    #region プロパティ定義
    //==================================================
    public TargetPawn CurrentTarget
    {
        get;
        private set;
    }

    public float WaitTime
    {
        get
        {
            // Defaults to 1 second when there is no turret or no perf params.
            return (m_Turret != null && m_Turret.CurrentPerfParams != null) ? m_Turret.CurrentPerfParams.WaitTime : 1.0f;
        }
    }
    #endregion
    //--------------------------------------------------
    #region パブリック関数定義
    //==================================================

    #endregion
    //--------------------------------------------------
    #region 仮想関数定義
    //==================================================
    /// <summary>
    /// 新しく所持者が決まった時に呼ばれる
    /// </summary>
    protected override void OnPossess(APawn i_Pawn)
    {
        // Becomes null if the possessed pawn is not a standard turret.
        m_Turret = i_Pawn as CStandardTurretUnit;
    }
    protected override void OnUnPossess()
    {
        m_Turret = null;
    }

    public override void Restart()
    {
      base.Restart();

      // Ammo is refilled before the state loop restarts. m_Turret must already be set.
      if( null != m_Turret.GunWeapon ){ m_Turret.GunWeapon.ResetAmmo();	}

      ResetState();
    }

    public override void OnMatchEnd()
    {
      base.OnMatchEnd();

      StopStateCoroutine();
    }

    protected virtual void ResetState()
    {
      StartStateCoroutine(this.State_WaitForStartMatch());
    }


    /// <summary>
    /// 目標の物体の色を更新。索敵内にいる最も近い敵を
    /// </summary>
    private void SetEnemyColor()
    {
      // The target is rebuilt on every search and stays null when no enemy attack pawn exists.
      CurrentTarget = null;
      System.Collections.Generic.List<APawn> AttackFieldObjectPawns = GameInfoBase.GetAttackFieldObjectPawns(this.EnemyTeamID);
      for (int i = 0; i < AttackFieldObjectPawns.Count; i++)
      {
        TargetColor color    = m_Turret.GetEnemyColor(AttackFieldObjectPawns[i]);
        // A higher color replaces the current target. An equal color replaces it only when nearer.
        // For example, two Red pawns at 30 and 20 keep the one at 20.
        if (  CurrentTarget == null
            || CurrentTarget.color < color)
        {
          float distance = m_Turret.GetDistancePawn(AttackFieldObjectPawns[i]);
          CurrentTarget = new TargetPawn(AttackFieldObjectPawns[i], color, false, distance, false);
        }
        else if (CurrentTarget.color == color)
        {
          float distance = m_Turret.GetDistancePawn(AttackFieldObjectPawns[i]);
          if (CurrentTarget.distance > distance)
          {
            CurrentTarget = new TargetPawn(AttackFieldObjectPawns[i], color, false, distance, false);
          }
        }
      }
    }

    IEnumerator State_WaitForStartMatch()
    {
      while (AGameInfo.Current == null || !AGameInfo.Current.IsMatchInProgress) yield return null;

      if(m_Turret.AliveState != EAliveState.Alive)
      {
        StartStateCoroutine(this.State_Inactive());
      }
      else
      {
        StartStateCoroutine(this.State_SearchForEnemy());
      }
    }
    IEnumerator State_Inactive()
    {
      m_Turret.StartAction(ENetTargets.All, CStandardTurretUnit.ActionId_Inactive);
      // The do-while waits at least 0.2 s, then rechecks every 0.2 s until the turret is active.
      do{ yield return new WaitForSeconds(0.2f);}while(false == m_Turret.IsActive);
      StartStateCoroutine(this.State_SearchForEnemy());
    }

    IEnumerator State_SearchForEnemy()
    {
      m_Turret.StartAction(ENetTargets.All, CStandardTurretUnit.ActionId_Search);
      float waitTime = WaitTime;
      float nowTime = 0.0f;
      while(m_Turret.CurrentActionId == CStandardTurretUnit.ActionId_Search)
      {
        // Searching ends when WaitTime elapses, the turret becomes inactive, or another action
        // replaces Search.
        if(nowTime > waitTime || !m_Turret.IsActive){ break; }
        nowTime += Time.deltaTime;
        yield return null;
      }
      
      // The enemy search coroutine finishes before colors are computed.
      yield return StartCoroutine(m_Turret.SearchEnemy(m_Turret.trans.forward, false));
      SetEnemyColor();

      // With no target the state loop returns to the wait state and searches again.
      if(m_Turret.IsActive)
      {
        if(CurrentTarget != null)
        {
          // White and Orange targets are aimed at without firing, since the Aim action then gets a
          // null target.
          bool isFire = (CurrentTarget.color != TargetColor.White) && (CurrentTarget.color != TargetColor.Orange);
          StartStateCoroutine(this.State_Fire(isFire));
        }
        else
        {
          StartStateCoroutine(this.State_WaitForStartMatch());
        }
      }
      else
      {
        StartStateCoroutine(this.State_WaitForStartMatch());
      }
    }

    private void OnWeaponFireStart(int i_BurstCount)
    { 
      if(null != this.CurrentTarget.pawn) {
        AGun gun = m_Turret.GunWeapon;
        // The lambda reads NowTargetPosition each time a burst fires.
        gun.Fire( ()=>{return gun.OffsetBallisticPosition(NowTargetPosition, 1f);} );
      }
      // Firing reveals an undiscovered turret to all clients, sent only by its owner.
      if (this.Pawn.IsNetOwner && !this.Pawn.IsDiscovery)
      {
        this.Pawn.SetDiscoveryState(ENetTargets.All, true);
      }
	  m_Turret.GunWeapon.addReticleSize();

      
    }
    private void OnWeaponFireEnd(int i_BurstCount, bool i_bFireNext)
    {
    }

    Vector3 NowTargetPosition;//レーザーサイトの位置制御用
    IEnumerator State_Fire(bool isFire)
    {
      AGun gun = m_Turret.GunWeapon;
      // Captured once when the state starts, not updated while aiming.
      NowTargetPosition = CurrentTarget.pawn.AimCenterPosition;
      bool bRotateEnd = false;
      CStandardTurretAction_Aim.CStartParams startParams = new CStandardTurretAction_Aim.CStartParams();
      startParams.targetPawn = isFire ? this.CurrentTarget.pawn  : null;
      // The Aim action calls this when rotation finishes, releasing the wait loop below.
      startParams.rotateEndAction = () => {bRotateEnd = true;};

      m_Turret.StartAction(ENetTargets.All, CStandardTurretUnit.ActionId_Aim, startParams);

      while(false == bRotateEnd) { yield return null; }

      if(isFire)
      {
        // Removing before adding keeps each handler attached exactly once.
        gun.OnFireStart -= OnWeaponFireStart;
        gun.OnFireEnd   -= OnWeaponFireEnd;
        gun.OnFireStart += OnWeaponFireStart;
        gun.OnFireEnd   += OnWeaponFireEnd;
		if (!gun.IsFiring) {
			if (gun.MagazineAmmoCount == 0) {
				// Reloads an empty magazine when MaxSpareAmmoCount is negative or spare ammo
				// remains. Otherwise no fire starts.
				if(0 > gun.MaxSpareAmmoCount || 0 < gun.SpareAmmoCount) {
					gun.ReloadAmmo();
				}
			}
			if(0 < gun.MagazineAmmoCount) {
				gun.StartFire(-1f);
			}
		}

        // Handlers are detached only after firing stops, so every burst of this volley is aimed.
        while(gun.IsFiring) { yield return null; }
        gun.OnFireStart -= OnWeaponFireStart;
        gun.OnFireEnd   -= OnWeaponFireEnd;
        
        
      }

      // Every path through Fire loops back to the match wait state.
      StartStateCoroutine(this.State_WaitForStartMatch());
    }
	

    /// <summary>
    /// 毎フレーム呼ばれる
    /// </summary>
    protected override void Update()
    {
        base.Update();
		
		if(m_Turret != null && m_Turret.GunWeapon != null)
		{
            // Runs every frame while a weapon exists, independent of the current state.
            m_Turret.GunWeapon.updateGunShootingBlur();
		}
    }

    private void OnDrawGizmos()
    {
      // Editor line from the muzzle to the target's head, colored by rank. White targets draw
      // nothing.
      if(this.CurrentTarget != null && this.CurrentTarget.pawn.IsValid())
      {
        if(this.CurrentTarget.color != TargetColor.White)
        {
          switch(this.CurrentTarget.color)
          {
          case TargetColor.Green:  Gizmos.color = Color.green; break;
          case TargetColor.Orange: Gizmos.color = Color.magenta;    break;
          case TargetColor.Yellow: Gizmos.color = Color.yellow;    break;
          case TargetColor.Red:    Gizmos.color = Color.red;       break;
          default:                 Gizmos.color = Color.white;     break;
          }
          Gizmos.DrawLine(
            m_Turret.GetCurrentWeaponMuzzlePosition(),
            this.CurrentTarget.pawn.AimHeadShotPosition);
        }
      }

    }
    #endregion
}
