/*
 * Fires projectile objects instead of rays and, for grenade launchers, drives a ground marker that
 * shows where the shot will land. On the network owner, Update picks a target point, either from a
 * bot's current target or from the main camera's screen center meeting the y = 0 plane. It hands
 * that point to the line renderer on the marker and caches the muzzle position and the resulting
 * target positions. Fire then launches the projectile waiting in the barrel using those cached
 * values, spawning one first if the barrel is empty. A coroutine sends the marker position to
 * other clients every 0.8 seconds during manual aim, and those clients ease their marker toward it
 * each frame.
 */
using UnityEngine;
using System.Collections;



// 例：榴弾砲など
public class CProjectileGun : AGun
{
	/// <summary>
	/// Resource path of the projectile prefab. An empty value makes InstantiateProjectile return
	/// null, so nothing is launched.
	/// </summary>
	[SerializeField]
    protected string m_ProjectileResourcePath;
	/// <summary>
	/// When set, a projectile is spawned and attached to the muzzle each time ammo is loaded into
	/// the magazine.
	/// </summary>
	[SerializeField]
    protected bool m_bPreSpawnProjectile;

    /// <summary>
    /// At most one projectile waits here. Fire clears it after launching, so the next shot needs a
    /// newly spawned one.
    /// </summary>
    protected AWeaponProjectile m_ProjectileInBarrel;

    #region grenade target ui
    /// <summary>
    /// Marker object created in Awake and kept hidden until aiming starts.
    /// </summary>
    private GameObject hudGrenadeTarget = null;

    private WeaponCameraProjectileLineRenderer cameraProjectile = null;
    #endregion

    // grenade target ui
    protected Vector3 aimingPosition = Vector3.zero;
    /// <summary>
    /// Smoothed marker position, used on clients that do not own the weapon.
    /// </summary>
    protected Vector3 currentPosition = Vector3.zero;
    /// <summary>
    /// Target reported last by the line renderer; Fire uses it as the launch target for grenade
    /// types.
    /// </summary>
    protected Vector3 fireTargetPosition = Vector3.zero;

	/// <summary>
	/// Keeps a bot's chosen target fixed for one aim. It is cleared when aiming stops or a shot is
	/// fired.
	/// </summary>
	private bool NeedBotTargetUpdate = true;
	private Vector3 botTargetPosition = Vector3.zero;

	#region property
    #endregion
    #region Unity API
    protected override void Awake()
    {
        base.Awake();
        
        if (GameDef.IsInGame)
        {
            // The ammo callback is only hooked up inside a game, so pre-spawning never happens
            // outside one.
            OnReloadAmmo += this.OnReloadAmmoCallback;
        }


        #region grenade target ui
        if (hudGrenadeTarget == null)
        {
            // Every instance creates its own marker from the prefab and hides it straight away.
            Object hudGrenadeTargetSrc = Resources.Load("Prefabs/3DUI/GrenadeTarget");
            hudGrenadeTarget = Instantiate(hudGrenadeTargetSrc) as GameObject;
            hudGrenadeTarget.SetActive(false);
        }
        #endregion
    }

    /// <summary>
    /// Muzzle position and target point from the last owner Update, taken before the line renderer
    /// adjusts the target. Fire reads both for grenade types.
    /// </summary>
    protected Vector3 cachedMuzzlePosition = Vector3.zero;
    protected Vector3 cachedTargetPosition = Vector3.zero;

    private void Start()
    {
        aimingPosition = Vector3.zero;
        currentPosition = Vector3.zero;
        fireTargetPosition = Vector3.zero;

        NeedBotTargetUpdate = true;
        botTargetPosition = Vector3.zero;

        if ((WeaponDef != null) && (WeaponDef.WeaponType == EWeaponType.GrenadeLauncher))
        {
            // Aim broadcasting runs only for grenade launchers.
            StartCoroutine(BroadCastCoroutine());
        }
    }

    private void Update()
    {
        base.Update();

        // Weapons that are not grenade launchers skip all marker handling.
        if ((WeaponDef == null) || (WeaponDef.WeaponType != EWeaponType.GrenadeLauncher))
        {
            return;
        }

        #region grenade target ui
        if (hudGrenadeTarget != null)
        {
            // Without an owner pawn the weapon is treated as not aiming.
            bool activeAimTarget = OwnerPawn != null && (OwnerPawn.CurrentActionId == CPlayerPawn.ActionId_ManualAim
                                    || OwnerPawn.CurrentActionId == CPlayerPawn.ActionId_AutoAim);

            // The line renderer is fetched once an owner exists, because it needs the owner pawn
            // and the range. The marker is scaled in x and z by the damage radius, so a
            // DamageAreaMaxRange of 5 gives a scale of (5, 1, 5).
            if (cameraProjectile == null && OwnerPawn != null)
            {
                cameraProjectile = hudGrenadeTarget.GetComponent<WeaponCameraProjectileLineRenderer>();
                cameraProjectile.SetOwnerPawn(m_OwnerPawn, CurrentStrengthParams.MaxRange);

                float rangeScale = CurrentStrengthParams.DamageAreaMaxRange;
                hudGrenadeTarget.transform.localScale = new Vector3(rangeScale, 1.0f, rangeScale);
                cameraProjectile.Init(rangeScale);
            }

            if (cameraProjectile != null)
            {
                cameraProjectile.SetAimingActive(activeAimTarget);
            }
            else
            {
                // Without the renderer component, the marker object itself is shown or hidden.
                hudGrenadeTarget.SetActive(activeAimTarget);
            }

            if (!activeAimTarget)
            {
                // Leaving aim frees the bot target and returns early, so the cached fire values
                // keep their last aimed state.
                NeedBotTargetUpdate = true;
                botTargetPosition = Vector3.zero;
                return;
            }
            
            if ((OwnerPawn != null) && OwnerPawn.IsNetOwner)
            {
                Vector3 tgtPos = Vector3.zero;

                if (OwnerPawn.PRI.PRD.IsBot && OwnerPawn.PawnController != null)
                {
                    CBotController botController = OwnerPawn.PawnController as CBotController;
                    if (botController != null && NeedBotTargetUpdate)
                    {
                        // A bot aims at its current target's base position, set just above the
                        // ground. This is fixed at the first aimed frame until the flag is reset.
                        botTargetPosition = botController.CurrentTarget.pawn.BasePosition;
                        botTargetPosition.y = 0.01f;
                        NeedBotTargetUpdate = false;
                    }
                    tgtPos = botTargetPosition;
                }
                else
                {
                    Ray screenPointRay = Camera.main.ViewportPointToRay(new Vector2(0.5f, 0.5f));

                    float enter;
                    // The screen-center ray meets the y = 0 plane, and the offset from the muzzle
                    // is clamped to MaxRange. Example: muzzle (0,1,0), hit (30,0,40), range 25.
                    // The offset (30,-1,40) has length about 50, so it is halved to about
                    // (15,-0.5,20), giving (15,0.5,20); y is then set to 0.01.
                    if(groundPlane.Raycast(screenPointRay, out enter))
                    {
                        tgtPos = screenPointRay.GetPoint(enter);
                        tgtPos = this.MuzzlePosition + Vector3.ClampMagnitude(tgtPos - this.MuzzlePosition, this.CurrentStrengthParams.MaxRange);
                        tgtPos.y = 0.01f;
                    }
                    else
                    {
                        // If the ray never meets the plane, for example when looking up, the point
                        // lies MaxRange along the camera's forward direction.
                        tgtPos = this.MuzzlePosition + Camera.main.transform.forward * this.CurrentStrengthParams.MaxRange;
                        tgtPos.y = 0.01f;
                    }
                }
                
                // The renderer may adjust the target, and its LastTargetPos is what the marker and
                // Fire use.
                cameraProjectile.SetLinePosition(this.MuzzlePosition, tgtPos, OwnerPawn.PRI.PRD.IsBot);

                cachedMuzzlePosition = this.MuzzlePosition;

                Vector3 cameraTargetPos = cameraProjectile.LastTargetPos;
                cameraTargetPos.y = 0.0f;
                hudGrenadeTarget.transform.position = cameraTargetPos;

                aimingPosition = cameraTargetPos;
                fireTargetPosition = cameraProjectile.LastTargetPos;
                cachedTargetPosition = tgtPos;
            }
            else
            {
                // Non-owners move half the remaining distance each frame, so a gap of 8 becomes 4,
                // then 2. The easing speed therefore depends on frame rate.
                currentPosition = Vector3.Lerp(currentPosition, aimingPosition, 0.5f);
                hudGrenadeTarget.transform.position = currentPosition;
            }
        }
        #endregion
    }

    private IEnumerator BroadCastCoroutine()
    {
        // Ownership is read once, when the coroutine starts.
        bool owner = (OwnerPawn != null) && OwnerPawn.IsNetOwner;
        
        while (true)
        {
            // Only manual aim is broadcast; auto aim is not.
            bool isAiming = OwnerPawn != null && OwnerPawn.CurrentActionId == CPlayerPawn.ActionId_ManualAim ;

            if (owner)
            {
                if (isAiming)
                {
                    NetworkView.RPC("BroadCastAimingTarget", ENetTargets.All, true, aimingPosition);
                }
            }
            
            yield return new WaitForSeconds(0.8f);
        }
    }

    [PunRPC]
    public void BroadCastAimingTarget(Vector3 aiming)
    {
        aimingPosition = aiming;
    }
	
    /// <summary>
    /// Turns off the aim line and hides the marker when the weapon is disabled.
    /// </summary>
    private void OnDisable()
    {
        if (cameraProjectile != null)
        {
            cameraProjectile.SetAimingActive(false);
        }

        if (hudGrenadeTarget != null)
        {
            hudGrenadeTarget.SetActive(false);
        }
    }

    protected override void SetupByInstantiationData( object[] i_aData )
	{
		base.SetupByInstantiationData( i_aData );

		float fTraceRange = 10.0f;
		if( CurrentStrengthParams != null ){
			fTraceRange = CurrentStrengthParams.MaxRange;
		}
	}

	/// <summary>
	/// Empty hook that subclasses may override.
	/// </summary>
	public virtual void renderLine( bool state ) { }

    /// <summary>
    /// マガジン内の弾数が変化した時
    /// </summary>
    protected virtual void OnReloadAmmoCallback(int i_PushToMagazineCount)
    {
        // Requires pre-spawning to be enabled, a positive load count, an active game and network
        // ownership. A projectile already waiting makes the spawn call return without doing
        // anything.
        if (m_bPreSpawnProjectile && (0 < i_PushToMagazineCount) && GameDef.IsInGame && IsNetOwner)
        {
            InstantiateProjectileInBarrel(true);
        }
    }
    #endregion

    #region Fire
    public override bool Fire(GetTargetPosDelegate i_GetTargetPos)
    {
		if( !CanFire() || i_GetTargetPos == null )
		{
			return false;
		}

		PopAmmoFromMagazine( 1 );

		// local
		if( EffectController != null ){
			// The muzzle flash goes to all clients on every shot, while shell ejection plays
			// locally only.
			EffectController.Play( ENetTargets.All, FxHash_MuzzleFlash, 1.0f );
			EffectController.Play( ENetTargets.Local, FxHash_Shell, 1.0f );
		}

		// プロジェクタイル
		if( IsNetOwner )
		{
			// Only the network owner launches projectiles. An empty barrel gets an unattached
			// projectile spawned on demand.
			if (m_ProjectileInBarrel == null)
			{
				// チャンバー  無い場合は生成します。
				InstantiateProjectileInBarrel(false);
			}
			if(m_ProjectileInBarrel != null)
			{
				// Grenade types ignore the target delegate and use the positions cached by Update.
				if (WeaponDef.WeaponType == EWeaponType.GrenadeLauncher || WeaponDef.WeaponType == EWeaponType.HandGrenade)
				{
					Vector3 shotPos = cachedMuzzlePosition;
					Vector3 shotTargetPos = fireTargetPosition;

					m_ProjectileInBarrel.Fire(ENetTargets.All, shotPos, shotTargetPos, cachedTargetPosition, aimingPosition);
					m_ProjectileInBarrel = null;
				}
				else
				{
					Vector3 vMuzzlePosition = MuzzlePosition;
					Vector3 vTargetPosition = i_GetTargetPos();
					Vector3 vShootDirection = Vector3.Normalize(vTargetPosition - vMuzzlePosition);
					// If the target equals the muzzle, Normalize yields a zero vector, so the
					// muzzle's forward direction is used instead.
					if (Mathf.Approximately(vShootDirection.sqrMagnitude, 0))
					{
						vShootDirection = MuzzleForward;
					}

					m_ProjectileInBarrel.Fire(ENetTargets.All, vMuzzlePosition, vTargetPosition, vShootDirection, aimingPosition);
					m_ProjectileInBarrel = null;
				}
			}

			// ターゲット位置キープフラグを切る
			NeedBotTargetUpdate = true;
		}

		if( OwnerPawn != null ){
			OwnerPawn.OnWeaponFired( this );
		}

		return true;
    }
    
    /// <summary>
    /// プロジェクタイルを砲身に設置します。 
    /// </summary>
    protected virtual bool InstantiateProjectileInBarrel( bool i_bSetParentToMuzzle )
    {
		// Returns false without spawning when a projectile is already waiting, so repeated calls
		// never stack projectiles.
		if (m_ProjectileInBarrel != null)
		{
            // 既にプロジェクタイルが生成されている
            return false;
		}

		m_ProjectileInBarrel = InstantiateProjectile(i_bSetParentToMuzzle);
        return (m_ProjectileInBarrel != null);
    }
	/// <summary>
	/// Returns null when there is no current game, no resource path, or the spawn fails.
	/// </summary>
	protected virtual AWeaponProjectile InstantiateProjectile( bool i_bSetParentToMuzzle )
	{
		if( AGameInfo.Current == null ){
			return null;
		}
		if( string.IsNullOrEmpty( m_ProjectileResourcePath ) ){
			return null;
		}

		CNetworkView tOwnerWeaponNetworkView = ( OwnerGameObject != null ) ? OwnerGameObject.GetNetworkView() : null;
		// The owner id is -1 when the owner has no network view.
		int nOwnerId = ( tOwnerWeaponNetworkView != null ) ? tOwnerWeaponNetworkView.viewID : -1;

		Transform tMuzzleTransform = MuzzleTransform;

		// The instance data passed to the spawn call carries the weapon id, level, deterioration
		// and all reinforcement values.
		Pb.CPBWeaponProjectileInstData newProjInstData = new Pb.CPBWeaponProjectileInstData();
		newProjInstData.ownerNetworkId = nOwnerId;
		newProjInstData.weaponNetworkId = NetworkID;
		newProjInstData.weaponId = WeaponDef.Id;
		newProjInstData.weaponLevel = Level;
		newProjInstData.deterioration = Deterioration;
        newProjInstData.reinforceFireInterval           = ReinforceValues.ReinforceFireInterval;
        newProjInstData.reinforceMuzzleBlur             = ReinforceValues.ReinforceMuzzleBlur;
        newProjInstData.reinforceDamageToHuman          = ReinforceValues.ReinforceDamageToHuman;
        newProjInstData.reinforceDamageToMaterial       = ReinforceValues.ReinforceDamageToMaterial;
        newProjInstData.reinforceDamageAreaMaxRange     = ReinforceValues.ReinforceDamageAreaMaxRange;
        newProjInstData.reinforceMaxMagazineAmmoCount   = ReinforceValues.ReinforceMaxMagazineAmmoCount;
        newProjInstData.reinforceMaxSpareAmmoCount      = ReinforceValues.ReinforceMaxSpareAmmoCount;
        newProjInstData.reinforceMaxBalisticAngle       = ReinforceValues.ReinforceMaxBalisticAngle;

		AWeaponProjectile proj = AWeaponProjectile.InstantiateWeaponProjectile(
				( tOwnerWeaponNetworkView != null ) ? tOwnerWeaponNetworkView.isSceneView : false,
				m_ProjectileResourcePath,
				newProjInstData,
				tMuzzleTransform.position,
				tMuzzleTransform.rotation
			);
		if( proj == null ){
			return null;
		}

		// An attached projectile follows the muzzle until it is fired.
		if( i_bSetParentToMuzzle )
		{
            // マズル位置からの放射にする。
			proj.transform.parent = tMuzzleTransform;
		}

		// Called only after a successful spawn.
		OnProjectileSpawned( proj );

		return proj;
	}


    protected virtual void OnProjectileSpawned( AWeaponProjectile i_Proj ){}
	#endregion

    /// <summary>
    /// Horizontal plane at y = 0 that turns the screen-center ray into a ground point.
    /// </summary>
    private static Plane groundPlane = new Plane(Vector3.up, Vector3.zero);
}
