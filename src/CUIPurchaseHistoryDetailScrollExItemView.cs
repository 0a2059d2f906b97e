/*
 * Adapts the detail screen's stored history lists to a reusable scroll list for one tab type.
 * GetMaxItemLen asks CUIPurchaseHistoryDetail for the current count of m_Kind's list. OnUpdateItem
 * fetches the record at a row index and hands it to that row's CUIPurchaseHistoryDetailItem.
 */
using UnityEngine;

public class CUIPurchaseHistoryDetailScrollExItemView : CMonoBehaviour, IScrollExItemView
{
    [SerializeField]
    CUIPurchaseHistoryDetail.ETabTypes m_Kind;

    [SerializeField]
    CUIPurchaseHistoryDetail m_UI;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Write-only setters let code assign the kind and the owner in place of the inspector values.
    /// </summary>
    public CUIPurchaseHistoryDetail.ETabTypes Kind
    {
        set { m_Kind = value; }
    }

    public CUIPurchaseHistoryDetail UI
    {
        set { m_UI = value; }
    }

    public int GetReuseItemLen()
    {
        // A fixed 16 is reported, whatever the list length.
        return 16;
    }

    public int GetMaxItemLen()
    {
        return m_UI.GetNowScrollDataCount(m_Kind);
    }

    public void OnUpdateItem(int index, RectTransform item)
    {
        // Indexes at or past the current count are skipped, which keeps the accessors within their
        // list's range.
        if (index >= GetMaxItemLen())
            return;

        var item_script = item.GetComponent<CUIPurchaseHistoryDetailItem>();

        // 表示部分は新しいクラスで作るとき
        switch (m_Kind)
        {
            // The use tabs go to SetupContent, and GETGOLD, GETMEDAL and FREEGOLD rows go to
            // SetupContentGetHistory.
            case CUIPurchaseHistoryDetail.ETabTypes.USEGOLD:
                {
                    var param_gold = m_UI.GetScrollItemData_Gold(index);
                    item_script.SetupContent(param_gold);
                    break;
                }
            case CUIPurchaseHistoryDetail.ETabTypes.USEMEDAL:
                {
                    var param_medal = m_UI.GetScrollItemData_Medal(index);
                    item_script.SetupContent(param_medal);
                    break;
                }
            case CUIPurchaseHistoryDetail.ETabTypes.GETGOLD:
                {
                    var param_medal = m_UI.GetScrollItemData_GetGold(index);
                    item_script.SetupContentGetHistory(param_medal);
                    break;
                }
            case CUIPurchaseHistoryDetail.ETabTypes.GETMEDAL:
                {
                    var param_medal = m_UI.GetScrollItemData_GetMedal(index);
                    item_script.SetupContentGetHistory(param_medal);
                    break;
                }
            case CUIPurchaseHistoryDetail.ETabTypes.FREEGOLD:
                {
                    var param_medal = m_UI.GetScrollItemData_FreeGold(index);
                    item_script.SetupContentGetHistory(param_medal);
                    break;
                }
            default:
                break;
        }
    }
}
