/*
 * Specializes the player controller for single-player games. On setup it adds a dead-fixed camera
 * mode. On death, a coroutine switches to the cover camera, closes weapon selection, plays the die
 * action on all network targets and waits for it to end. It then aims the kill-view camera at the
 * killer and fills the respawn dialog with a death message built from the killer's and damage
 * causer's names. After that it keeps clearing the respawn time every frame.
 */
using System.Collections;
using UnityEngine;

public class CPlayerController_SingleGame : CPlayerController
{
    public static readonly int CamModeId_DeadFixed = CCameraController.NameToId("DeadFixed");

    protected override void SetupCameraMode()
    {
        // The base camera modes are set up before the dead-fixed mode is added under its own id.
        base.SetupCameraMode();
            
        m_CameraCtrl.AddCameraMode(CamModeId_DeadFixed, new CCameraMode_DeadFixed());
    }

    protected override IEnumerator State_Die(EDamageAttr i_eDamageAttrs, APawn i_KillerPawn, GameObject i_DamageCauser)
    {
        m_CameraCtrl.ChangeCameraMode(CamModeId_Cover);

        CUIInGameHud hud = CUIInGameHud.Current;
        if (hud != null)
        {
            hud.UIWeaponSelect.Close();
            hud.StartMode_Idle();
        }
        
        // 死亡アクション実行
        {
            // The die action's end callback sets this flag, and the loop below yields one frame at
            // a time until it does.
            bool bActionEnd = false;

            CPPA_Die.CStartParams startParams = new CPPA_Die.CStartParams();
            {
                startParams.vPos            = PlayerPawn.transform.position;
                startParams.qRot            = PlayerPawn.transform.rotation;
                startParams.eDamageAttrs    = i_eDamageAttrs;
                startParams.actionEndNotify =
                    delegate()
                    {
                        bActionEnd = true;
                    };
            }
            
            // If the action fails to start, there is no waiting and no StopAction call, so the
            // coroutine goes straight to the kill view.
            if (PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_Die, startParams))
            {
                while (!bActionEnd)
                {
                    yield return null;
                }
                
                PlayerPawn.StopAction(ENetTargets.All);
            }
        }

        // キル視点へ
        {
            // Pawn死亡カメラ
            CCameraMode_KillerLookAt camMode = m_CameraCtrl.GetCameraMode(CamModeId_KilledView) as CCameraMode_KillerLookAt;
            // Min and max pitch are both 35, so the camera holds one elevation at distance 4 and
            // blends in over 0.75 seconds.
            CCameraMode_PawnLookAt.CActivateParams  camModeParams = new CCameraMode_PawnLookAt.CActivateParams();
            {
                camModeParams.bResetOnActive        = false;
                camModeParams.fov                   = 45.0f;
                camModeParams.minPitch              = 35.0f;
                camModeParams.maxPitch              = 35.0f;
                camModeParams.distance              = 4.0f;
                camModeParams.fovInterpSpeed        = 10.0f;
                camModeParams.transitionDuration    = 0.75f;
            }

            // The killer becomes the look-at target and this controller's pawn is stored as the
            // victim before the mode is activated.
            camMode.ResetCamera(i_KillerPawn);
            camMode.DisableDentCheck = true;
            camMode.victimPawn = this.PlayerPawn;
            
            m_CameraCtrl.ChangeCameraMode(CamModeId_KilledView, camModeParams);
            
            // 死亡リスポーン情報更新
            if (hud != null)
            {
                hud.ShowDialog(CUIInGameHud.EDialog.DeadCameraWait);
                
                string strKillerName = string.Empty;
                string strDamageCauserName = string.Empty;

                // Player killers take their name from player data and field objects from their
                // definition; any other killer, or null, leaves the name empty.
                if (i_KillerPawn is CPlayerPawn)
                {
                    strKillerName = ((CPlayerPawn) i_KillerPawn).PRI.PRD.PlayerName;
                }
                else if (i_KillerPawn is CFieldObject)
                {
                    strKillerName = ((CFieldObject) i_KillerPawn).FieldObjectDef.Name;
                }

                // A null causer gives no weapon. If the killer is a field object and the causer is
                // a weapon, the name stays empty and the projectile check is skipped.
                AWeapon             aWeapon = !i_DamageCauser.IsNull() ? i_DamageCauser.GetComponent<AWeapon>() : null;
                AWeaponProjectile   aProjectile;

                if (!aWeapon.IsNull())
                {
                    // 敵が破壊された場合、武器名は通知しない
                    if (!(i_KillerPawn is CFieldObject))
                    {
                        strDamageCauserName = aWeapon.WeaponDef.Name;
                    }
                }
                else if (!(aProjectile = i_DamageCauser.IsNull() ? null : i_DamageCauser.GetComponent<AWeaponProjectile>()).IsNull())
                {
                    strDamageCauserName = aProjectile.WeaponDef.Name;
                }

                string strText = string.Empty;
                // One of four messages is chosen by which names are non-empty; for example, a
                // killer name with an empty causer name gives the killer-only message.
                if (!string.IsNullOrEmpty(strKillerName) && !string.IsNullOrEmpty(strDamageCauserName))
                {
                    strText = "あなたは" + strKillerName + "の\n" + strDamageCauserName + "に\n撃たれて破壊されました";
                }
                else if (string.IsNullOrEmpty(strKillerName) && !string.IsNullOrEmpty(strDamageCauserName))
                {
                    strText = "あなたは" + strDamageCauserName + "に\n撃たれて破壊されました";
                }
                else if (!string.IsNullOrEmpty(strKillerName) && string.IsNullOrEmpty(strDamageCauserName))
                {
                    strText = "あなたは" + strKillerName + "に\n撃たれて破壊されました";
                }
                else
                {
                    strText = "あなたは破壊されました";
                }

                hud.SetRespawnDeathReasonText(strText);
                // The dialog's shortening button is hidden for this death wait.
                hud.m_RespawnWaitDialog.shorteningButton.gameObject.SetActive(false);
            }
        }

        float timeRemain = SingleGameRuleExtraData.KillCameraWait;
        while (true)
        {
            // The respawn time display is cleared again on every frame from here on.
            hud.ClearRespawnTime();
            yield return null;
        }
    }
}
