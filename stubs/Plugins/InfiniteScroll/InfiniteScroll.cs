// Stand-in for the uGUI InfiniteScroll asset: a fixed pool of item views under this content, recycled as the content scrolls; each view is re-bound through onUpdateItem
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class InfiniteScroll : UIBehaviour
{
	public enum Direction { Vertical, Horizontal }

	[Serializable]
	public class OnItemPositionChange : UnityEvent<int, GameObject> { }

	public RectTransform itemBase;
	public int instantateItemCount = 9;
	public Direction direction;
	public OnItemPositionChange onUpdateItem = new OnItemPositionChange();

	[NonSerialized]
	public List<RectTransform> m_itemList = new List<RectTransform>();

	float m_Consumed;
	int m_CurrentItemNo;
	bool m_Setup;
	RectTransform m_Content;

	RectTransform content { get { return m_Content != null ? m_Content : (m_Content = GetComponent<RectTransform>()); } }

	public float ItemScale
	{
		get
		{
			if (itemBase == null)
				return 0f;
			return direction == Direction.Vertical ? itemBase.sizeDelta.y : itemBase.sizeDelta.x;
		}
	}

	// How far the content has moved toward higher item numbers
	float Scrolled
	{
		get { return direction == Direction.Vertical ? content.anchoredPosition.y : -content.anchoredPosition.x; }
		set { content.anchoredPosition = direction == Direction.Vertical ? new Vector2(content.anchoredPosition.x, value) : new Vector2(-value, content.anchoredPosition.y); }
	}

	protected override void Start()
	{
		base.Start();
		if (m_Setup)
			return;
		Setup();
		// The game's IInfiniteScrollSetup behaviours on this object
		gameObject.SendMessage("OnPostSetupItems", SendMessageOptions.DontRequireReceiver);
	}

	void Setup()
	{
		m_Setup = true;
		if (itemBase == null)
			return;
		itemBase.gameObject.SetActive(false);
		for (int i = 0; i < instantateItemCount; i++)
		{
			var item = Instantiate(itemBase);
			item.SetParent(transform, false);
			item.name = i.ToString();
			item.gameObject.SetActive(true);
			m_itemList.Add(item);
		}
		Layout();
	}

	// Puts the pool at m_CurrentItemNo onward and re-binds every view
	void Layout()
	{
		for (int i = 0; i < m_itemList.Count; i++)
			Place(m_itemList[i], m_CurrentItemNo + i);
	}

	void Place(RectTransform item, int itemNo)
	{
		Vector2 p = item.anchoredPosition;
		if (direction == Direction.Vertical)
			p.y = -ItemScale * itemNo;
		else
			p.x = ItemScale * itemNo;
		item.anchoredPosition = p;
		onUpdateItem.Invoke(itemNo, item.gameObject);
	}

	public void Reset(bool positionReset)
	{
		if (!m_Setup)
			Setup();
		m_CurrentItemNo = 0;
		m_Consumed = 0f;
		if (positionReset)
			Scrolled = 0f;
		for (int i = 0; i < m_itemList.Count; i++)
		{
			var item = m_itemList[i];
			Vector2 p = item.anchoredPosition;
			if (direction == Direction.Vertical) p.y = -ItemScale * i; else p.x = ItemScale * i;
			item.anchoredPosition = p;
		}
	}

	public void SetFocus(int index)
	{
		if (!m_Setup)
			Setup();
		m_CurrentItemNo = index;
		m_Consumed = ItemScale * index;
		Scrolled = m_Consumed;
		Layout();
	}

	void Update()
	{
		float scale = ItemScale;
		if (m_itemList.Count == 0 || scale <= 0f)
			return;
		while (Scrolled - m_Consumed > scale)
		{
			var first = m_itemList[0];
			m_itemList.RemoveAt(0);
			m_itemList.Add(first);
			m_Consumed += scale;
			Place(first, m_CurrentItemNo + m_itemList.Count);
			m_CurrentItemNo++;
		}
		while (Scrolled - m_Consumed < 0f)
		{
			var last = m_itemList[m_itemList.Count - 1];
			m_itemList.RemoveAt(m_itemList.Count - 1);
			m_itemList.Insert(0, last);
			m_Consumed -= scale;
			m_CurrentItemNo--;
			Place(last, m_CurrentItemNo);
		}
	}
}
