/*
 * Sorts cloth items into a list window by clothes position. It can also hide the items a given
 * character cannot wear.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIItemList_ClothCheck : CUIItemList {
	[SerializeField]
	private EClothesPosition clothPosition;

	public AUIListItem AddItem(EClothesPosition pos) {

		// An AccessoryAll window also accepts any position for which HasFlag(AccessoryAll, pos)
		// holds. Other windows accept only their exact position.
		var isInAccessoryAll = (clothPosition == EClothesPosition.AccessoryAll) && CEnumExtension.HasFlag(EClothesPosition.AccessoryAll, pos);


		if (clothPosition != pos && !isInAccessoryAll) {
			return null;
		}
		var listItem = this.AddNewListItem();
		return listItem;
	}

	public void Filter(ICharacterDef chara) {

		for (int i = 0; i < m_ItemList.Count; ++i) {
			var item = (m_ItemList[i] as CUIListItem_ClothCheck);
			bool equip = item.ClothDef.EquippableChara == ECharacter.All ? chara.CanWear(item.ClothDef) :false;

			// Shown when the cloth is made for this character type, or when it is for All and
			// CanWear returns true.
			item.gameObject.SetActive(item.ClothDef.EquippableChara == chara.CharaType ? true:equip);
		}
	}
}
