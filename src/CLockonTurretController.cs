/*
 * AI controller for a lock-on turret that cycles through coroutine states: wait for the match,
 * stay inactive until the turret reactivates, search for a set time, pick a target by threat
 * color, then aim and fire before returning to the wait state. SetEnemyColor stores the chosen
 * target in CurrentTarget, and State_Fire captures its aim point in NowTargetPosition.
 * OnWeaponFireStart, subscribed only while firing, shoots at that point. m_Turret is set on
 * possess and cleared on unpossess.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CLockonTurretController : APawnController {

	// Member
	private CLockonTurretUnit m_Turret = null;
	public TargetPawn CurrentTarget{ get; private set; }
	private Vector3 NowTargetPosition;

	// Property
	public float WaitTime{
		get{
			// Seconds the search state lingers; 1 second when no turret or performance parameters
			// are present.
			return (m_Turret!=null && m_Turret.CurrentPerfParams!=null) ? m_Turret.CurrentPerfParams.WaitTime : 1.0f;
		}
	}

	// Method
	protected override void OnPossess( APawn i_Pawn ){
		m_Turret = i_Pawn as CLockonTurretUnit;
	}

	protected override void OnUnPossess(){
		m_Turret = null;
	}

	public override void Restart(){
		base.Restart();
		if( m_Turret.GunWeapon != null ) m_Turret.GunWeapon.ResetAmmo();
		ResetState();
	}

	protected virtual void ResetState(){
		StartStateCoroutine( State_WaitForStartMatch() );
	}

	public override void OnMatchEnd() {
		base.OnMatchEnd ();
		StopStateCoroutine();
	}

	/// <summary>
	/// Keeps the enemy with the highest TargetColor value, breaking ties by the smaller distance;
	/// with an empty list CurrentTarget stays null.
	/// </summary>
	private void SetEnemyColor(){
		CurrentTarget = null;
		List<APawn> enemyList = GameInfoBase.GetAttackFieldObjectPawns(EnemyTeamID);
		for (int i = 0; i < enemyList.Count; ++i) {
			TargetColor color = m_Turret.GetEnemyColor( enemyList[i] );
			if(CurrentTarget == null || CurrentTarget.color < color){
				float distance = m_Turret.GetDistancePawn( enemyList[i] );
				CurrentTarget = new TargetPawn( enemyList[i], color, false, distance, false);
			} else
			if( CurrentTarget.color == color ) {
				float distance = m_Turret.GetDistancePawn( enemyList[i] );
				if(CurrentTarget.distance > distance) CurrentTarget = new TargetPawn( enemyList[i], color, false, distance, false);
			}
		}
	}

	private IEnumerator State_WaitForStartMatch()
	{
		while(	AGameInfo.Current == null
			||	AGameInfo.Current.IsMatchInProgress == false )
		{
			yield return null;
		}

		if(m_Turret.AliveState != EAliveState.Alive) {
			StartStateCoroutine(State_Inactive());
		}else{
			StartStateCoroutine(State_SearchForEnemy());
		}
		yield break;
	}

	private IEnumerator State_Inactive ()
	{
		m_Turret.StartAction(ENetTargets.All, CLockonTurretUnit.ActionId_Inactive, null, false);
		do {
			yield return new WaitForSeconds(0.2f);
		}while (m_Turret.IsActive == false);
		StartStateCoroutine(State_SearchForEnemy());
	}

	private IEnumerator State_SearchForEnemy()
	{
		m_Turret.StartAction(ENetTargets.All, CLockonTurretUnit.ActionId_Search, null, false);
		float waitTime = WaitTime;
		float nowTime = 0;
		while (m_Turret.CurrentActionId == CLockonTurretUnit.ActionId_Search) {
			// The wait ends early if the turret deactivates or the action leaves Search.
			if(nowTime > waitTime || m_Turret.IsActive == false ){
				break;
			}
			nowTime += Time.deltaTime;
			yield return null;
		}
		yield return StartCoroutine( m_Turret.SearchEnemy(m_Turret.trans.forward, false) );
		SetEnemyColor ();
		if( m_Turret.IsActive == false || CurrentTarget == null|| CurrentTarget.pawn == null)
		{
			StartStateCoroutine(State_WaitForStartMatch());
			yield break;
		}
		// For White or Blue targets the aim action starts with no target pawn and no shot is
		// fired.
		StartStateCoroutine(State_Fire(CurrentTarget.color != TargetColor.White && CurrentTarget.color != TargetColor.Blue) );
		yield break;
	}

	private void OnWeaponFireStart(int i_BurstCount)
	{
		if( CurrentTarget.pawn != null)
		{
			var gun = m_Turret.GunWeapon;
			gun.Fire
			(
				delegate()
				{
					return gun.OffsetBallisticPosition
					(
						NowTargetPosition,
						1.0f
					);
				}
			);
		}
		// Firing reveals a hidden turret to all peers, but only from its network owner.
		if( this.Pawn.IsNetOwner && this.Pawn.IsDiscovery == false )
		{
			this.Pawn.SetDiscoveryState(ENetTargets.All, true);
		}
		m_Turret.GunWeapon.addReticleSize ();
	}

	private void OnWeaponFireEnd(int i_BurstCount, bool i_bFireNext)
	{
	}
	

	private IEnumerator State_Fire(bool isFire)
	{
		CLockonTurretAction_Aim.CStartParams startParams = new CLockonTurretAction_Aim.CStartParams();
		var gun = m_Turret.GunWeapon;
		// The aim point is taken once here, so every shot of this fire state uses where the target
		// was when aiming began.
		NowTargetPosition = CurrentTarget.pawn.AimCenterPosition;
		bool bRotateEnd = false;
		startParams.targetPawn = isFire ? CurrentTarget.pawn : null;
		startParams.rotateEndAction =
			delegate()
			{
				bRotateEnd = true;
			};
		m_Turret.StartAction(ENetTargets.All, CLockonTurretUnit.ActionId_Aim, startParams, false);
		while( bRotateEnd == false )
		{
			yield return null;
		}
		if (isFire) {
			// Removing before adding keeps a single subscription even if a previous fire state
			// left handlers attached.
			gun.OnFireStart -= new AWeapon.OnFireStartDelegate (OnWeaponFireStart);
			gun.OnFireEnd -= new AWeapon.OnFireEndDelegate (OnWeaponFireEnd);
			gun.OnFireStart += new AWeapon.OnFireStartDelegate (OnWeaponFireStart);
			gun.OnFireEnd += new AWeapon.OnFireEndDelegate (OnWeaponFireEnd);
			if( gun.IsFiring == false )
			{
				// An empty magazine is refilled when spare ammo is unlimited (negative maximum) or
				// some spare remains; firing starts only if the magazine then holds rounds.
				if( gun.MagazineAmmoCount == 0 )
				{
					if( gun.MaxSpareAmmoCount < 0 || 0 < gun.SpareAmmoCount )
					{
						gun.ReloadAmmo();
					}
				}
				if( 0 < gun.MagazineAmmoCount )
				{
					gun.StartFire(-1.0f);
				}
			}
			// Handlers stay attached until the gun stops firing, then are detached so shots
			// outside this state are not redirected.
			while( gun.IsFiring )
			{
				yield return null;
			}
			gun.OnFireStart -= new AWeapon.OnFireStartDelegate (OnWeaponFireStart);
			gun.OnFireEnd -= new AWeapon.OnFireEndDelegate (OnWeaponFireEnd);
		}
		StartStateCoroutine(State_WaitForStartMatch());
	}

	protected override void Update() {
		base.Update ();
		if( m_Turret != null && m_Turret.GunWeapon != null ) m_Turret.GunWeapon.updateGunShootingBlur ();
	}

	/// <summary>
	/// Editor line from muzzle to the current target's head, colored by threat; Orange is drawn
	/// magenta and White targets are skipped.
	/// </summary>
	void OnDrawGizmos(){
		if(CurrentTarget != null && CurrentTarget.pawn.IsValid() && CurrentTarget.color != TargetColor.White)
		{
			switch(CurrentTarget.color)
			{
				case TargetColor.Green:
					Gizmos.color = Color.green;
					break;
				case TargetColor.Orange:
					Gizmos.color = Color.magenta;
					break;
				case TargetColor.Yellow:
					Gizmos.color = Color.yellow;
					break;
				case TargetColor.Red:
					Gizmos.color = Color.red;
					break;
				case TargetColor.Blue:
					Gizmos.color = Color.blue;
					break;
				default:
					Gizmos.color = Color.white;
					break;
			}
			Gizmos.DrawLine (m_Turret.GetCurrentWeaponMuzzlePosition (), CurrentTarget.pawn.AimHeadShotPosition);
		}
	}


}
