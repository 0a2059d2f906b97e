/*
 * Supplies the category tabs of a CInfiniteScrollEx from an IUIScrollExCategoryManager. Set must
 * provide the manager before items update. Each OnUpdateItem asks the manager for the tab's id,
 * label and active state and hands them to the tab item. OnPostSetupItems lets the parent
 * ScrollRect move unrestricted.
 */
using UnityEngine;

[RequireComponent(typeof(CInfiniteScrollEx))]
public class CUI_ScrollExCategoryItemController : CMonoBehaviour, IInfiniteScrollSetup
{
    [SerializeField]
    IUIScrollExCategoryManager m_ItemManager = null;

    public void OnPostSetupItems()
    {
        GetComponentInParent<UnityEngine.UI.ScrollRect>().movementType = UnityEngine.UI.ScrollRect.MovementType.Unrestricted;
    }

    public void Set(IUIScrollExCategoryManager i_ItemManager)
    {
        m_ItemManager = i_ItemManager;
    }

    public void OnUpdateItem(int i_ItemCount, GameObject i_Obj)
    {
        var item = i_Obj.GetComponentInChildren<CInfiniteScrollExSimpleItem>();
        //各オブジェクトで更新処理からUIへの連動させる
        int id;
        bool active;
        var name = m_ItemManager.GetCategoryName(i_ItemCount, out id, out active);
        item.UpdateItem(i_ItemCount, id, name, active);
    }

}
