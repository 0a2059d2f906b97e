/*
 * Scroll view source that reports reusable and maximum item counts and updates a RectTransform for
 * a given index.
 */
using UnityEngine;

public interface IScrollExItemView
{
    int GetReuseItemLen();
    int GetMaxItemLen();
    void OnUpdateItem(int index, RectTransform item);
}
