/*
 * Reports 20 and 50 as its reuse and maximum item lengths, and leaves each item unchanged on
 * update.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMyExpeditionaryItem : MonoBehaviour, IScrollExItemView
{
    public int GetReuseItemLen() { return 20; }

    public int GetMaxItemLen() { return 50;}

    public void OnUpdateItem( int index, RectTransform item )
    {
    }
}
