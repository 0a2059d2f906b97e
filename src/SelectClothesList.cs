/*
 * Lists the user's clothes that fit one position for one character. OpenClothesList records the
 * position and character, then UpdateListFromUserData builds one entry per owned copy and hands
 * them to the scroll controller. After a short delay every node is switched so equipped items stay
 * clickable. SelectNodePickUp marks the chosen entry and SetEquipNode moves the character's equip
 * marker onto it, each followed by a repaint of all nodes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectClothesList : MonoBehaviour
{
	[SerializeField]
	private Text CategoryName;

	private List<SelectClothesListData> dataList;

	[SerializeField]
	private SelectClothesListController dataListController;

	[SerializeField]
	private Vector3 resetCategoryPosition;

	[SerializeField]
	private EquipmentCategoryPannelController categoryObject;

	[SerializeField]
	private GameObject EmptyObject;

	private EClothesPosition nowOpenPosition;

	private ECharacter nowOpenCharacter;

	public void OpenClothesList(EClothesPosition position, IUserCharacterData userData, string categoryName, Vector3 pos)
	{
		categoryObject.setCategoryPosition(pos);
		if (CategoryName != null)
		{
			CategoryName.text = categoryName;
		}
		nowOpenPosition = position;
		// Null character data maps to Unknown, which CheckEquipment accepts for every definition.
		nowOpenCharacter = ((userData != null) ? userData.Def.CharaType : ECharacter.Unknown);
		UpdateListFromUserData();
	}

	public void UpdateListFromUserData()
	{
		dataList = new List<SelectClothesListData>();
		CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachClothesData(delegate(IUserClothesData userClothesData)
		{
			if (userClothesData != null && userClothesData is CUserClothesData)
			{
				IClothesDef def = userClothesData.Def;
				if (def != null && CheckEquipment(nowOpenCharacter, def) && def.IsShowPosition(nowOpenPosition))
				{
					List<ICharacterDef> equipCharaDefList = userClothesData.GetEquipCharaDefList();
					// One entry per owned copy: Count 3 with two equipping characters gives three
					// entries, the first two tagged with those characters and the third untagged.
					for (int i = 0; i < userClothesData.Count; i++)
					{
						SelectClothesListData selectClothesListData = new SelectClothesListData(userClothesData);
						if (equipCharaDefList.Count > i)
						{
							selectClothesListData.EquipCharaDef = equipCharaDefList[i];
						}
						// An entry is skipped only for PC_Toshiaki when the item is flagged
						// IsToshiaki and its position includes AccessoryFace; every other entry is
						// added.
						if (nowOpenCharacter != ECharacter.PC_Toshiaki || !userClothesData.Def.IsToshiaki || !CEnumExtension.HasFlag(userClothesData.Def.ClothesPosition, EClothesPosition.AccessoryFace))
						{
							dataList.Add(selectClothesListData);
						}
					}
				}
			}
			return true;
		});
		dataListController.SetDataList(dataList);
		// The empty-state object shows only when no entries were added.
		CObjectExtension.ValidAction(EmptyObject, delegate(GameObject obj)
		{
			obj.SetActive(dataList.Count <= 0);
		});
		// Runs after a delay of Time.deltaTime rather than at once, acting on whatever nodes the
		// controller holds at that point.
		BrilatoExtensions.DelayAction(this, Time.deltaTime, SetActiveWhenEquiped);
	}

	private void SetActiveWhenEquiped()
	{
		// Turns off the disable-when-equipped rule on each clothes node and repaints it, so
		// equipped entries stay clickable and white.
		for (int i = 0; i < dataListController.m_NodeBaseList.Count; i++)
		{
			SelectClothesListNode selectClothesListNode = dataListController.m_NodeBaseList[i] as SelectClothesListNode;
			if (!(selectClothesListNode == null))
			{
				selectClothesListNode.ForceDisableWhenEquiped(disAble: false);
				selectClothesListNode.UpdateData();
			}
		}
	}

	private bool CheckEquipment(ECharacter charaType, IClothesDef def)
	{
		if (charaType == ECharacter.Unknown)
		{
			return true;
		}
		return CMonoSingleton<CResourceManager>.Instance.DB.CheckEquipment((int)charaType, def);
	}

	public void UpdateClothesList()
	{
		if (dataListController.IsSetuped)
		{
			dataListController.UpdateAllListNode();
		}
	}

	public void SelectNodePickUp(SelectClothesListNode node)
	{
		foreach (SelectClothesListData data in dataList)
		{
			data.isPickuped = false;
		}
		if (node != null)
		{
			node.CacheData.isPickuped = true;
		}
		dataListController.UpdateAllListNode();
	}

	/// <summary>
	/// First removes this character's marker from any entry carrying it, then assigns the character
	/// to the picked entry, so the character ends up on at most that one entry.
	/// </summary>
	public void SetEquipNode(IUserCharacterData data)
	{
		foreach (SelectClothesListData entry in dataList)
		{
			if (entry.EquipCharaDef != null && entry.EquipCharaDef.Id == data.Def.Id)
			{
				entry.EquipCharaDef = null;
			}
			if (entry.isPickuped)
			{
				entry.EquipCharaDef = data.Def;
			}
		}
		dataListController.UpdateAllListNode();
	}
}
