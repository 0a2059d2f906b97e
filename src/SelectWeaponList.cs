/*
 * Builds the weapon list for one category. OpenWeaponList stores the type, mode flags and header,
 * then UpdateListFromUserData rebuilds the rows from the user's weapons and hands them to the
 * scroll controller. Selection is a flag on each row's data, which SelectNodePickUp sets and the
 * controller redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class SelectWeaponList : MonoBehaviour
{
	List<SelectWeaponListData> dataList = null;
    [SerializeField] private Text weaponNumber = null;
    [SerializeField] private SelectWeaponListController dataListController = null;
    [SerializeField] private Text CategoryName = null;
    [SerializeField] private GameObject EmptyObject = null;
    [SerializeField] private Image Icon;
    [SerializeField] private EquipmentCategoryPannelController categoryPannelController;
	private bool isReinforce = false;
    private bool isRepair = false;
    private EWeaponType type;
    private bool shownNumbers = false;

    /// <summary>
    /// Header text and position are applied only when a category panel controller is assigned; the
    /// icon is hidden for EWeaponType.Unknown, which lists every type.
    /// </summary>
    public void OpenWeaponList(EWeaponType i_type, string text, Vector3 pos,
                               bool i_isReinforce = false, bool i_isRepair = false, bool showNumber = false)
    {
        if(weaponNumber != null)
        {
            weaponNumber.gameObject.SetActive(showNumber);
        }
        shownNumbers = showNumber;
        if(categoryPannelController != null)
        {
            categoryPannelController.setCategoryPosition(pos);
            if(CategoryName != null)
            {
                CategoryName.text = text;
                CategoryName.SetNativeSize();
            }
        }

        type = i_type;
		isReinforce = i_isReinforce;
        isRepair = i_isRepair;

        if(Icon != null)
        {
            Icon.gameObject.SetActive(i_type != EWeaponType.Unknown);
            if(i_type != EWeaponType.Unknown)
            {
                Icon.sprite = IconPool.instance.weaponIcon[i_type];
            }
        }

        UpdateListFromUserData();
    }

    /// <summary>
    /// A new list is created on each call, so every row's pickup flag starts false again. Weapons
    /// are skipped when the definition is missing, when reinforcing one already at max level, or
    /// when repairing one with zero fatigue; the callback returns true in every case, so all
    /// weapons are visited.
    /// </summary>
    public void UpdateListFromUserData()
    {
        dataList = new List<SelectWeaponListData>();
        CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachWeaponData(
            (userWeaponData) =>
            {
                if(userWeaponData != null && userWeaponData is CUserWeaponData)
                {
                    IWeaponDef weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(userWeaponData.WeaponId);
                    if(weaponDef != null)
                    {
                        if (weaponDef.WeaponType == type || type == EWeaponType.Unknown )
                        {
                            //条件を見てスキップ
                            if(userWeaponData.Level >= weaponDef.MaxLevel && isReinforce)
                            {
                                return true;
                            }

                            if(isRepair && userWeaponData.Fatigue == 0f)
                            {
                                return true;
                            }

							var data = new SelectWeaponListData(userWeaponData);
							dataList.Add(data);
                        }
                    }
                }

                return true;
            }
        );

        dataListController.SetDataList(dataList, true);

        //所有武器数を数えて表示
        if(weaponNumber != null && shownNumbers)
        {
            // Unlike the category button, this counts only rows that passed the filters, e.g. 3
            // rows with a limit of 50 shows (3/50).
            int maxCount = CMonoSingleton<CSaveDataManager>.Instance.UserData.MaxWeaponCount;
            weaponNumber.text = "(" + dataList.Count.ToString() + "/" + maxCount + ")";
        }

        EmptyObject.ValidAction(obj => obj.SetActive(dataList.Count <= 0));
    }

    /// <summary>
    /// Skips the redraw until the controller has been set up; ForceUpdateWeaponList redraws without
    /// that check.
    /// </summary>
    public void UpdateWeaponList()
    {
        if(dataListController.IsSetuped)
        {
            dataListController.UpdateAllListNode();
        }
    }

    public void ForceUpdateWeaponList()
    {
        dataListController.UpdateAllListNode();
    }

    /// <summary>
    /// Clears every row's flag, marks only the tapped node's data, then redraws once; node must not
    /// be null.
    /// </summary>
    public void SelectNodePickUp(SelectWeaponListNode node)
    {
        //全ての選択状況を外す
        foreach(var data in dataList)
        {
            data.isPickuped = false;
        }
        //選択したデータだけ選択状況を立てる
        node.CacheData.isPickuped = true;

        //表示に反映
        dataListController.UpdateAllListNode();
    }
}
