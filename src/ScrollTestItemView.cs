/*
 * Gives a list view 12 reusable items, takes the total count from ScrollTest, and writes
 * ScrollTest's content for each index into the item's first child Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollTestItemView : MonoBehaviour, IScrollExItemView
{
    [SerializeField] ScrollTest m_ScrollTest;

    public int GetReuseItemLen() { return 12; }

    public int GetMaxItemLen() { return m_ScrollTest.GetMaxItemLen();}

    public void OnUpdateItem( int index, RectTransform item )
    {
        Text text = item.GetComponentInChildren<Text>();
        text.text = m_ScrollTest.GetContent( index );
    }
}
