/*
 * Base class for map-style selection menus. Subclasses supply the list count, the item at an index
 * and the previewed item; these default to zero and null here. DispOffNewMarkToSave clears a map's
 * saved new flag, saves right away, hides the row's new icon and then lets the subclass update its
 * own list copy.
 */
using UnityEngine;

public class CUI_NCC_BaseMapMenu : CMonoBehaviour
{
    public virtual int GetNowScrollDataCount()
    {
        return 0;
    }

    public virtual CNCC_ItemData_Base GetScrollItemData(int i_Index)
    {
        return null;
    }

    public virtual CNCC_ItemData_Base GetPreviewItemDate()
    {
        return null;
    }


    protected virtual void ApplyLocalListDispOffNewFlag(CUI_NCC_MyMapItem i_Item)
    { 
    }


    protected void DispOffNewMarkToSave(IUserBaseMapData i_UserBaseMapData, CUI_NCC_MyMapItem i_Item)
    {
        if(i_UserBaseMapData == null)
        {
            return;
        }
        // Nothing is saved or changed when the map is already not flagged new.
        if (CSaveDataManager.Instance.UserData.IsBaseMapNew(i_UserBaseMapData.BaseMapId))
        {
            CSaveDataManager.Instance.UserData.SetBaseMapNew(i_UserBaseMapData.BaseMapId, false);
            CSaveDataManager.Instance.SaveUserData();
            i_Item.SetActiveNewIcon(false, CUI_NewDispItem.NEW_MARK_TYPES.GET_ITEM);
            ApplyLocalListDispOffNewFlag(i_Item);
        }
    }
}
