/*
 * Keeps a serialized list of category objects: one call activates them all, the other asks each
 * one that carries a SelectWeaponCategoryList to refresh its owned weapons.
 */
using System.Collections.Generic;
using UnityEngine;

public class CategoryObjectController : MonoBehaviour
{
	[SerializeField]
	private List<GameObject> categoryObjectList;

	public void ShowAllObject()
	{
		for (int i = 0; i < categoryObjectList.Count; i++)
		{
			categoryObjectList[i].SetActive(value: true);
		}
	}

	public void UpdateItemList()
	{
		for (int i = 0; i < categoryObjectList.Count; i++)
		{
			SelectWeaponCategoryList component = categoryObjectList[i].GetComponent<SelectWeaponCategoryList>();
			// Objects without that component are skipped.
			if (!(component == null))
			{
				component.UpdateHaveWeapon();
			}
		}
	}
}
