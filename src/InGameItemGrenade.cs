/*
 * Handles a grenade item button. A click with no weapon yet spawns a throwing weapon
 * asynchronously, and its callback equips it once loaded. Each click equips the grenade in a fixed
 * slot, enters aim state unless manual aim is active, and force-disables the button. Firing spends
 * one item and switches the pawn back to the slot remembered before the grenade.
 */
using UnityEngine;

public class InGameItemGrenade : MonoBehaviour {

    public int WeaponDefId;

    CWeaponInstData instData;

    [SerializeField]
    InGameItemButtonController itemButtonController;

    CThrowingWeapon mWeapon;

    CPlayerPawn.EWeaponSlot lastSlot;
    CPlayerPawn.EWeaponSlot GrenadeEquipSlot = CPlayerPawn.EWeaponSlot.Slot4;

    CPlayerPawn pawn {
        get {
            return AGameInfo.Current.LocalPlayerController.Pawn as CPlayerPawn;
        }
    }

    public void SetInstData() {
        instData = new CWeaponInstData();
        // The spawned grenade gets a one-round magazine and is tied to the local pawn's network id
        // when one exists.
        instData.reinforceMaxMagazineAmmoCount = 1;
        if (CPlayerController.instance != null && CPlayerController.instance.PlayerPawn != null) {
            instData.ownerNetworkId = CPlayerController.instance.PlayerPawn.NetworkID;
        }
        instData.weaponId = WeaponDefId;

        AWeapon.InstantiateWeaponAsync(false, instData, pawn.transform.position, Quaternion.identity, true, (AWeapon weapon) => {
            mWeapon = weapon as CThrowingWeapon;
            mWeapon.OnFireStart += WeaponFired;
            EquipWeapon();
        });
    }

    void OnClick() {
        if (mWeapon == null) {
            SetInstData();
        }

        EquipWeapon();
        itemButtonController.Disable(true);
    }

    void EquipWeapon() {

        // The previous slot is recorded only when the pawn is not already on the grenade slot, so
        // repeated equips still return to the original weapon.
        if(pawn.CurrentWeaponSlot != GrenadeEquipSlot) {
            lastSlot = pawn.CurrentWeaponSlot;
        }
        pawn.SetWeapon(GrenadeEquipSlot, mWeapon, true);
        pawn.DoChangeWeapon(GrenadeEquipSlot);

        if (CPlayerController.instance.PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_ManualAim)
            return;

        CPlayerController.instance.ChangeState_Aim();
    }

    void WeaponFired(int times = 1) {
        itemButtonController.DecreaseNumber();
        pawn.DoChangeWeapon(lastSlot);
    }
}
