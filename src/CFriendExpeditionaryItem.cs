using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Item view for the friend expedition list: 20 reused rows over at most 50 items.
/// </summary>
public class CFriendExpeditionaryItem : MonoBehaviour, IScrollExItemView
{
    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }
    public int GetReuseItemLen() { return 20; }

    public int GetMaxItemLen() { return 50;}

    /// <summary>
    /// Rows are not refilled, so reused rows keep whatever content they already had.
    /// </summary>
    public void OnUpdateItem( int index, RectTransform item )
    {
    }
}
