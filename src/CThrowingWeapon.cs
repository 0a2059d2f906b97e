/*
 * Throwing weapon that reuses its base class's projectile launch but runs its own aim marker for
 * every weapon type, including a placed mortar. On the network owner, Update computes the target
 * each frame, either from a mortar controller's current target or from the screen center meeting
 * the ground plane. It writes the inherited cached positions that the base Fire launches with. A
 * coroutine broadcasts the marker position every 0.8 seconds during manual aim, and other clients
 * ease their marker toward the received point.
 */
using System.Collections;
using UnityEngine;

    public class CThrowingWeapon : CProjectileGun
    {
        #region grenade target ui
        /// <summary>
        /// These private fields are separate from the base class's fields of the same names; only
        /// the protected positions are shared with the base Fire.
        /// </summary>
        private GameObject hudGrenadeTarget = null;
        private WeaponCameraProjectileLineRenderer cameraProjectile = null;
        #endregion
        private static Plane groundPlane = new Plane(Vector3.up, Vector3.zero);

        /// <summary>
        /// Private to this class, so the base Fire does not reset it. It is cleared here only when
        /// aiming stops.
        /// </summary>
        private bool NeedBotTargetUpdate = true;
        private Vector3 botTargetPosition = Vector3.zero;


        private void Awake()
        {
            base.Awake();

            #region grenade target ui
            if (hudGrenadeTarget == null)
            {
                Object hudGrenadeTargetSrc = Resources.Load("Prefabs/3DUI/GrenadeTarget");
                hudGrenadeTarget = Instantiate(hudGrenadeTargetSrc) as GameObject;
                hudGrenadeTarget.SetActive(false);
            }
            #endregion
        }

        private void Start()
        {
            aimingPosition = Vector3.zero;
            currentPosition = Vector3.zero;

            NeedBotTargetUpdate = true;
            botTargetPosition = Vector3.zero;

            // Unlike the base class, broadcasting starts for every weapon type.
            StartCoroutine(BroadCastCoroutine());
        }

        private void Update()
        {
            base.Update();


            #region grenade target ui
            if (hudGrenadeTarget != null)
            {
                if (cameraProjectile == null)
                {
                    cameraProjectile = hudGrenadeTarget.GetComponent<WeaponCameraProjectileLineRenderer>();
                    cameraProjectile.SetOwnerPawn(m_OwnerPawn, CurrentStrengthParams.MaxRange);

                    float rangeScale = CurrentStrengthParams.DamageAreaMaxRange;
                    hudGrenadeTarget.transform.localScale = new Vector3(rangeScale, 1.0f, rangeScale);
                    cameraProjectile.Init(rangeScale);
                }

                // From here on OwnerPawn is read directly, so this path needs an owner pawn.
                bool activeAimTarget = OwnerPawn.CurrentActionId == CPlayerPawn.ActionId_ManualAim
                                       || OwnerPawn.CurrentActionId == CPlayerPawn.ActionId_AutoAim;

                // During the mortar aim action, the mortar controller's IsAiming decides whether
                // the marker shows.
                if (OwnerPawn.CurrentActionId == CMortarUnit.ActionId_Aim)
                {
                    CMortarController mortarController = OwnerPawn.PawnController as CMortarController;
                    if (mortarController != null)
                    {
                        activeAimTarget = mortarController.IsAiming;
                    }
                }
                
                if (cameraProjectile != null)
                {
                    cameraProjectile.SetAimingActive(activeAimTarget);
                }
                else
                {
                    hudGrenadeTarget.SetActive(activeAimTarget);
                }

                if (!activeAimTarget)
                {
                    NeedBotTargetUpdate = true;
                    botTargetPosition = Vector3.zero;
                    return;
                }
                
                if ((OwnerPawn != null) && OwnerPawn.IsNetOwner)
                {
                    Vector3 tgtPos = Vector3.zero;

                    // A field object owner is treated as a placed mortar. It aims at its
                    // controller's target at standing head height, fixed until aiming stops.
                    if (OwnerPawn is CFieldObject && OwnerPawn.PawnController != null)
                    {
                        // setttled mortar
                        CMortarController controller = OwnerPawn.PawnController as CMortarController;
                        if (controller != null && NeedBotTargetUpdate)
                        {
                            botTargetPosition = controller.CurrentTarget.pawn.BaseStandHeadPosition;
                            NeedBotTargetUpdate = false;
                        }

                        tgtPos = botTargetPosition;
                    }
                    else
                    {
                        Ray screenPointRay = Camera.main.ViewportPointToRay(new Vector2(0.5f, 0.5f));

                        float enter;
                        if (groundPlane.Raycast(screenPointRay, out enter))
                        {
                            tgtPos = screenPointRay.GetPoint(enter);
                            // Clamping is measured from the owner's position rather than the
                            // muzzle, and the plane hit already lies at y = 0. With the owner at
                            // the origin, a hit at (0,0,60) and MaxRange 40, the target becomes
                            // (0,0,40).
                            tgtPos = this.OwnerPawn.trans.position + Vector3.ClampMagnitude(tgtPos - this.OwnerPawn.trans.position, this.CurrentStrengthParams.MaxRange);
                        }
                        else
                        {
                            // On a miss, the point lies MaxRange along the camera's forward
                            // direction from the owner and is then dropped to y = 0.
                            tgtPos = this.OwnerPawn.trans.position + Camera.main.transform.forward * this.CurrentStrengthParams.MaxRange;
                            tgtPos.y = 0.0f;
                        }
                    }

                    // The third argument marks the placed-mortar case.
                    cameraProjectile.SetLinePosition(this.MuzzlePosition, tgtPos, OwnerPawn is CFieldObject);

                    cachedMuzzlePosition = this.MuzzlePosition;

                    Vector3 cameraTargetPos = cameraProjectile.LastTargetPos;
                    cameraTargetPos.y = 0.0f;
                	
                	hudGrenadeTarget.transform.position = cameraTargetPos;

                    // These inherited fields feed CProjectileGun.Fire.
                    aimingPosition = cameraTargetPos;
                    fireTargetPosition = cameraProjectile.LastTargetPos;
                    cachedTargetPosition = tgtPos;
                }
                else
                {
                    // Non-owners close half the gap to the received point each frame.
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
                bool isAiming = OwnerPawn.CurrentActionId == CPlayerPawn.ActionId_ManualAim;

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
        /// Only the marker is hidden here; the line renderer is left as it is.
        /// </summary>
        private void OnDisable()
        {
            if (hudGrenadeTarget != null)
            {
                hudGrenadeTarget.SetActive(false);
            }
        }

        /// <summary>
        /// Empty override of the base hook.
        /// </summary>
        public override void renderLine( bool state )
        {
        }
    }
