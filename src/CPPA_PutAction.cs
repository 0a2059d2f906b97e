/*
 * Places a mine, medic kit or repair system at a given spot. The start is replicated with
 * position, rotation and item type, and ActionStarted hooks the put animation event and plays the
 * matching voice. The coroutine snaps the pawn to the start pose, waits until it is idle, triggers
 * the put animation and waits for it to finish, after which the owner stops the action for
 * everyone. When the animation event fires, only the net owner spawns the item. The medic kit and
 * repair system take power and range from the start params.
 */
using UnityEngine;
using System.Collections;

public class CPPA_PutAction : APlayerPawnAction
{
	#region SubClasses

	public delegate void ActionEndNotifyDelegate();

    /// <summary>
    /// Sent over the RPC as int and cast back, so these values must agree on every client.
    /// </summary>
    public enum EPutItem
    {
        None = 0,
        Mine = 1,
        MedicKit = 2,
        RepairSystem = 3,
    }

    public class CStartParams : APawnAction.IStartParams
    {
        public Vector3 vPos;
        public Quaternion qRot;
        public EPutItem eItem;
        /// <summary>
        /// Power and range are not part of the RPC. They matter only on the owner, because only the
        /// owner spawns items.
        /// </summary>
        public float power;
        public float range;
    }

	#endregion

	#region Fields

    private CStartParams m_StartParams = null;

	#endregion

	#region APawnAction

    public override bool CanDoAction(bool i_bImmediate)
    {
        // Refuses while the put animation is playing or transitioning to or from it.
        if (PlayerAnimator.CheckAnimState_Put(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom) == true)
        {
            return false;
        }

        // Otherwise the pawn must be in the default idle or cover idle state, and a transition
        // into either does not count.
        if (PlayerAnimator.CheckAnimState_DefaultIdle(CPlayerAnimator.EAnimTransitionCheck.Exclude) == false &&
            PlayerAnimator.CheckAnimState_CoverIdle(CPlayerAnimator.EAnimTransitionCheck.Exclude) == false)
        {
            return false;
        }

        return true;
    }

    public override void ActionStarted(int i_PrevActionId, APawnAction.IStartParams i_Params)
    {
        m_StartParams = i_Params as CStartParams;

        // Hooks the animation event. ActionEnded clears it so that a later put event no longer
        // reaches this instance.
        PlayerAnimator.AnimEventCallback_PutItem = AnimEvent_PPAPutItem;

        // EPutItem.None matches no case, so no voice is played for it.
        switch (m_StartParams.eItem)
        {
            case EPutItem.MedicKit:
                PlayerPawn.RequestPlayPlayerVoice(CPlayerPawn.EPlayerVoiceType.PutMedicKit);
                break;
            case EPutItem.RepairSystem:
                PlayerPawn.RequestPlayPlayerVoice(CPlayerPawn.EPlayerVoiceType.PutRepairSystem );
                break;
            case EPutItem.Mine:
                PlayerPawn.RequestPlayPlayerVoice(CPlayerPawn.EPlayerVoiceType.PutMine);
                break;
        }
    }

    public override void ActionEnded(int i_NextActionId)
    {
        PlayerAnimator.AnimEventCallback_PutItem = null;
    }


    protected override IEnumerator ActionCoroutine()
    {
        // 다른 행위 중에 놓기를 하면 라인이 어긋나니, 강제 라인 조정함
        PlayerPawn.transform.position = m_StartParams.vPos;
        PlayerPawn.transform.rotation = m_StartParams.qRot;

        // If the pawn is busy, it cross-fades to idle on all clients over 0.3 and then polls every
        // frame until the put is allowed.
        if (CanDoAction(true) == false)
        {
            PlayerAnimator.ActionState = CPlayerAnimator.EActionState.Idle;
            PlayerAnimator.AnimatorCrossFade(ENetTargets.All, CPlayerAnimator.StateHash_BaseLayer_Idle, 0.3f);

			while( !CanDoAction(true) )
				yield return null;
		}

        // Yields one frame after setting Put so the animator can enter the put state. Without it,
        // the wait loop could see no put state yet and end at once.
        PlayerAnimator.Put = true;
        yield return null;

        while (PlayerAnimator.CheckAnimState_Put(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom) == true)
        {
            yield return null;
        }

        // Only the owner stops the action for all clients, and the other clients wait for that
        // stop.
        if (PlayerPawn.IsNetOwner)
        {
            PlayerPawn.StopAction(ENetTargets.All);
        }
    }

    public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, APawnAction.IStartParams i_Params)
    {

        if (CNetworkManager.IsLocalTarget(i_eTargets) && i_bExcludeLocal == false)
        {
            Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, i_Params);
        }

        if (NetworkID != -1 && i_eTargets != ENetTargets.Local)
        {
            var startParams = i_Params as CStartParams;
            // The argument order must match RPC_StartAction_PutAction, and the enum is sent as its
            // int value.
            NetworkView.RPC("RPC_StartAction_PutAction", i_eTargets, true, 
                i_bForceStart, i_PrevActionId, startParams.vPos, startParams.qRot, (int)startParams.eItem);
        }

        return true;
    }
	#endregion

	#region PunRPC

	[PunRPC]
    [RPC]
    protected void RPC_StartAction_PutAction(bool i_bForceStart, int i_PrevActionId, 
        Vector3 i_vPos, Quaternion i_qRot, int i_Item)
    {
        var startParams = new CStartParams();
        startParams.vPos = i_vPos;
        startParams.qRot = i_qRot;
        startParams.eItem = (EPutItem)i_Item;

        Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, ActionId, startParams);
    }

	#endregion

	#region Methods

    private void AnimEvent_PPAPutItem()
    {
        // Spawning happens only on the net owner. Every client gets the animation event, and
        // spawning on each of them would create duplicates.
        if (IsNetOwner == false)
            return;

        AGameInfo currentGameInfo = AGameInfo.Current;

        if (currentGameInfo == null)
            return;

        CNetworkView networkView = PlayerPawn.gameObject.GetNetworkView();
        // The owner id is -1 without a network view. isSceneView decides whether the spawn is
        // instantiated as a scene object.
        int ownerNetworkID = networkView != null ? networkView.viewID : -1;
        bool isSceneView = networkView != null ? networkView.isSceneView : false;

        switch (m_StartParams.eItem)
        {
            case EPutItem.Mine:
                InstantiateMine(isSceneView, ownerNetworkID);
                break;
            case EPutItem.MedicKit:
                InstantiateMedicKit(isSceneView, ownerNetworkID);
                break;
            case EPutItem.RepairSystem:
                InstantiateRepairSystem(isSceneView, ownerNetworkID);
                break;
        }
    }

    private void InstantiateMine(bool i_bInstantiateScene, int i_OwnerNetworkId)
    {
        CGameInfoBase gameInfoBase = AGameInfo.Current as CGameInfoBase;

        if (gameInfoBase == null)
            return;

        // The pawn's grid location is reduced to X and Z for the field-object lookup.
        SIVectorXZ cellLocationXZ = (SIVectorXZ)PlayerPawn.GetBattleFieldGridLocationYXZ(false);

        CFieldObject nearestFieldObject = PlayerPawn.GetNearestFieldObject(cellLocationXZ, true);
        int coverLocationTeamId = -1;

        if (nearestFieldObject == null)
            return;

        // Without a nearest field object, or without a cover-location team at this cell, no mine
        // is laid and nothing is logged.
        if (nearestFieldObject.GetCoverLocationTeamId(cellLocationXZ, out coverLocationTeamId) == false)
            return;

        int mineWeaponId = gameInfoBase.GameSettings.ClassActionSettings.mineWeaponId;
        IWeaponDef currentWeaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(mineWeaponId);

        string modelResPath = currentWeaponDef == null ? string.Empty : currentWeaponDef.ModelResPath;

        // Level, deterioration and every reinforce field are zero, and weaponNetworkId is -1.
        var projectileInstData = new Pb.CPBWeaponProjectileInstData();
        projectileInstData.ownerNetworkId = i_OwnerNetworkId;
        projectileInstData.weaponNetworkId = -1;
        projectileInstData.weaponId = mineWeaponId;
        projectileInstData.weaponLevel = 0;
        projectileInstData.deterioration = 0;

        projectileInstData.reinforceFireInterval = 0;
        projectileInstData.reinforceMuzzleBlur = 0;
        projectileInstData.reinforceDamageToHuman = 0;
        projectileInstData.reinforceDamageToMaterial = 0;
        projectileInstData.reinforceDamageAreaMaxRange = 0;
        projectileInstData.reinforceMaxMagazineAmmoCount = 0;
        projectileInstData.reinforceMaxSpareAmmoCount = 0;
        projectileInstData.reinforceMaxBalisticAngle = 0;

        AWeaponProjectile instantiatedWeaponProjectile = AWeaponProjectile.InstantiateWeaponProjectile(i_bInstantiateScene,
            modelResPath, projectileInstData, PlayerPawn.transform.position, PlayerPawn.transform.rotation);

        CMine mineWeaponProjectile = instantiatedWeaponProjectile as CMine;

        // If the spawned object is not a CMine, the error is logged and any object that was
        // created is destroyed.
        if (mineWeaponProjectile == null)
        {
            Debug.LogError("Mine instantiate faield.");
            if (instantiatedWeaponProjectile != null)
            {
                CMonoBehaviour.DestroyResource(instantiatedWeaponProjectile.gameObject);
            }
            return;
        }

        mineWeaponProjectile.LayMine(nearestFieldObject, coverLocationTeamId);

        // The start and end positions are both the mine's own position, and the two vectors are
        // zero, so the mine stays where it was laid.
        mineWeaponProjectile.Fire(ENetTargets.All, mineWeaponProjectile.transform.position,
            mineWeaponProjectile.transform.position, Vector3.zero, Vector3.zero);
    }

    private void InstantiateMedicKit(bool i_bInstantiateScene, int i_OwnerNetworkId)
    {
        CGameInfoBase gameInfoBase = AGameInfo.Current as CGameInfoBase;

        if (gameInfoBase == null)
            return;

        // The owner's network id is passed as instantiation data, and the kit spawns at the pawn's
        // pose.
        AProjectile instantiatedProjectile = AProjectile.InstantiateProjectile(i_bInstantiateScene, gameInfoBase.GameSettings.ClassActionSettings.medicKitResourcePath, PlayerPawn.transform.position, PlayerPawn.transform.rotation, new object[] { i_OwnerNetworkId });

        CMedicKit instantiatedMedicKit = instantiatedProjectile as CMedicKit;

        if( instantiatedMedicKit == null )
        {
            Debug.LogError("MedicKit instantiate failed.");
            if( instantiatedProjectile != null )
            {
                CMonoBehaviour.DestroyResource(instantiatedProjectile.gameObject);
            }
            return;
        }

        // On the owner these come from the locally built start params.
        instantiatedMedicKit.Power = m_StartParams.power;
        instantiatedMedicKit.Range = m_StartParams.range;
    }

    private void InstantiateRepairSystem(bool i_bInstantiateScene, int i_OwnerNetworkId)
    {
        CGameInfoBase gameInfoBase = AGameInfo.Current as CGameInfoBase;

        if (gameInfoBase == null)
            return;

        // Follows the same pattern as the medic kit, using the repair system's resource path.
        AProjectile instantiatedProjectile = AProjectile.InstantiateProjectile(i_bInstantiateScene, gameInfoBase.GameSettings.ClassActionSettings.repairSystemResourcePath, PlayerPawn.transform.position, PlayerPawn.transform.rotation, new object[] { i_OwnerNetworkId });

        CRepairSystem instantiatedRepairSystem = instantiatedProjectile as CRepairSystem;

        if( instantiatedRepairSystem == null )
        {
            Debug.LogError("RepairSystem instantiate failed." );
            if( instantiatedProjectile != null )
            {
                CMonoBehaviour.DestroyResource( instantiatedProjectile.gameObject );
            }
            return;
        }

        // Power and range are copied the same way as for the medic kit.
        instantiatedRepairSystem.Power = m_StartParams.power;
        instantiatedRepairSystem.Range = m_StartParams.range;
    }

	#endregion
}
