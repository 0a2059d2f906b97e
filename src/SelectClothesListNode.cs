/*
 * Draws one clothes entry. It hides itself when there is no data or definition; otherwise it shows
 * the name, the equipping character's icon when one is set, and the pick highlight. EquipIsDisable
 * decides whether an equipped entry is greyed out and made non-clickable, and SelectClothesList
 * clears it after building the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectClothesListNode : AUIScrollNodeBase<SelectClothesListData>
{
	[SerializeField]
	private Text Name;

	[SerializeField]
	private Image EquipCharaIcon;

	[SerializeField]
	private GameObject EquipObject;

	[SerializeField]
	private Button button;

	[SerializeField]
	private List<Image> imageList;

	[SerializeField]
	private Color DisableColor;

	[SerializeField]
	private GameObject onSelectedObject;

	[SerializeField]
	private GameObject ListSelectImage;

	/// <summary>
	/// When true, entries with an equipping character are made non-interactable and drawn in
	/// DisableColor.
	/// </summary>
	[SerializeField]
	private bool EquipIsDisable = true;

	public override void ChangeData(int dataId, SelectClothesListData data)
	{
		base.ChangeData(dataId, data);
		UpdateData();
	}

	public override void UpdateData()
	{
		if (CacheData == null || CacheData.Def == null)
		{
			// Hides the whole node instead of drawing an empty row.
			base.gameObject.SetActive(value: false);
			return;
		}
		IClothesDef def = CacheData.Def;
		Name.text = def.Name;
		if (CacheData.EquipCharaDef != null)
		{
			EquipObject.SetActive(value: true);
			EquipCharaIcon.gameObject.SetActive(value: true);
			// The icon loads asynchronously from the equipping character's icon path.
			CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(CacheData.EquipCharaDef.IconSResPath, EquipCharaIcon);
			if (EquipIsDisable)
			{
				button.interactable = false;
				Name.color = DisableColor;
				foreach (Image image in imageList)
				{
					image.color = DisableColor;
				}
			}
			else
			{
				button.interactable = true;
				Name.color = Color.white;
				foreach (Image image2 in imageList)
				{
					image2.color = Color.white;
				}
			}
		}
		else
		{
			EquipObject.SetActive(value: false);
			EquipCharaIcon.gameObject.SetActive(value: false);
			button.interactable = true;
			Name.color = Color.white;
			foreach (Image image3 in imageList)
			{
				image3.color = Color.white;
			}
		}
		CObjectExtension.ValidAction(ListSelectImage, delegate(GameObject obj)
		{
			obj.SetActive(CacheData.isPickuped);
		});
	}

	public void ForceDisableWhenEquiped(bool disAble)
	{
		EquipIsDisable = disAble;
	}

	/// <summary>
	/// Does nothing when onSelectedObject is unset.
	/// </summary>
	public void IsSelecting(bool selecting)
	{
		if (onSelectedObject != null)
		{
			onSelectedObject.SetActive(selecting);
		}
	}
}
