/*
 * A weapon list window that adds an item only for its own weapon type and otherwise returns null.
 */
using UnityEngine;

public class CUIItemList_WeaponCheck : CUIItemList {
	[SerializeField]
	private EWeaponType weaponType;

	public AUIListItem AddItem(EWeaponType weapon) {

		if (weaponType != weapon) {
			return null;
		}
		var listItem = this.AddNewListItem();
		return listItem;
	}
}
