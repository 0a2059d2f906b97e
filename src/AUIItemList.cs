/*
 * Base for a list view that clones an item prefab under a root transform, keeps the clones in
 * m_ItemList and sends every clone's click to the overridable OnItemClick. Awake creates the list
 * and deactivates the prefab, and AddNewListItem activates each clone, so only the copies are
 * shown. A prefab without an AUIListItem component yields null, and its clone is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class AUIItemList : MonoBehaviour
{
	#region [[ (Unity X ނƂ͊FȂϐ( ]]
	[SerializeField]
	private GameObject		m_ItemPrefab;
	[SerializeField]
	private RectTransform		m_ListRoot;
	#endregion
	protected List<AUIListItem> m_ItemList;

	public bool IsVisible { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }

    public AUIListItem AddNewListItem()
    {
		if(m_ListRoot == null || m_ItemPrefab == null)
			return null;
        GameObject obj = (GameObject)Instantiate(m_ItemPrefab);
		if(obj == null)
			return null;
        AUIListItem item = obj.GetComponent<AUIListItem>();
        if (item == null)
        {
            UnityEngine.Object.Destroy(obj);
            return null;
        }
        item.gameObject.SetActive(true);
        item.OnClickCallback = OnItemClick;
		// Creates the list here as well when AddNewListItem runs before Awake has set it.
		if(m_ItemList == null)
			m_ItemList = new List<AUIListItem> ();
        m_ItemList.Add(item);
        obj.transform.SetParent(m_ListRoot);
        obj.transform.localScale = Vector3.one;
        return item;
	}

	public void RemoveAllItem()
	{
        foreach (var item in m_ItemList)
		{
            // Destroy is deferred to the end of the frame, so the callback is cleared first to
            // stop clicks from reaching this list in that gap.
            item.OnClickCallback = null;
			UnityEngine.Object.Destroy (item.gameObject);
		}
		m_ItemList.Clear ();
	}

	public void ForEachItem(Func<AUIListItem,bool> i_Callback)
	{
		if(i_Callback == null)
			return;
		foreach(var item in m_ItemList)
		{
			// A callback that returns false stops the walk at that item.
			if(!i_Callback(item))
				return;
		}
	}

	protected virtual void OnItemClick(AUIListItem i_Item)
	{
	}

	protected virtual void Awake()
	{
		m_ItemList = new List<AUIListItem> ();
		if(m_ItemPrefab != null)
			m_ItemPrefab.gameObject.SetActive (false);
    }
}
