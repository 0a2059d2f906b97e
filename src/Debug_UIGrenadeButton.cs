/*
 * Debug button that spawns a weapon chosen from WeaponDefIds. It equips the weapon in the local
 * player pawn's fourth slot, switches to it, and logs when it fires. It then reports the grenade
 * item as used to the button controller, which is made interactable in Awake.
 */
using System.Collections.Generic;
using UnityEngine;


public class Debug_UIGrenadeButton : MonoBehaviour
{
	public List<int> WeaponDefIds;
	private CWeaponInstData instData;
    [SerializeField]
    InGameItemButtonController itemButtonController;

    private void Awake()
    {
        itemButtonController.UpdateInteractionState((int)EUsedLevelItem.GrenadeButton, true);
    }

    public void SetInstData(IWeaponInstData i_Data,int numbers)
    {
        instData = new CWeaponInstData(i_Data);
    }
    /// <summary>
    /// Builds weapon data with one round in the magazine and no spare ammo. Random.Range with ints
    /// excludes the upper bound, so any index of a non-empty WeaponDefIds can be drawn.
    /// </summary>
    public void SetInstData()
    {
        instData = new CWeaponInstData();
        instData.reinforceMaxMagazineAmmoCount = 1;
        instData.reinforceMaxSpareAmmoCount = 0;
        if (CPlayerController.instance != null && CPlayerController.instance.PlayerPawn != null)
        {
            instData.ownerNetworkId = CPlayerController.instance.PlayerPawn.NetworkID;
        }
        instData.weaponId = WeaponDefIds[UnityEngine.Random.Range(0, WeaponDefIds.Count)];
    }

    public void OnClick()
	{
        Debug.Log("onclick");
        // The data is built only on the first click, so later clicks reuse the same weapon id.
        if (instData == null)
        {
            SetInstData();
        }

        CPlayerPawn pawn = AGameInfo.Current.LocalPlayerController.Pawn as CPlayerPawn;

        AWeapon.InstantiateWeaponAsync(false, instData, pawn.transform.position, Quaternion.identity, true, (weapon) =>
        {
            pawn.SetWeapon(CPlayerPawn.EWeaponSlot.Slot4, weapon, true);
            pawn.DoChangeWeapon(CPlayerPawn.EWeaponSlot.Slot4);
            weapon.OnFireStart += (i) =>
            {
                Debug.Log("weapon fired");
            };
        });
        // Runs right after the asynchronous spawn starts, before the weapon callback.
        itemButtonController.UsedItem();
	}
}
