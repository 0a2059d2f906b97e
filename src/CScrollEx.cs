/*
 * Recycles a fixed pool of item RectTransforms, cloned from a hidden template, to show a long list
 * inside an ancestor ScrollRect. Start finds that ScrollRect, locks it to one axis and hands the
 * first IScrollExItemView on this object to SetupContainer, which builds the pool and sizes the
 * container for every logical item. Each frame Update compares the scroll offset with a reference
 * offset and moves pool slots ahead of or behind the visible window, asking the controller to fill
 * each moved slot. Logical index i always lives in slot i % m_ReuseItemLen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CScrollEx : CMonoBehaviour {

	[SerializeField]
	private RectTransform m_ScrollItemBase;
	[SerializeField]
	private bool m_isVertical = true;
	/// <summary>
	/// Pool size; SetupContainer replaces it with the controller's value, capped at the item count.
	/// </summary>
	private int m_ReuseItemLen = 10;

	private List<RectTransform> m_Items;

	private int m_RealItemLen;

	private RectTransform m_ContainerRT;
	/// <summary>
	/// Scroll offset at which the current window was last aligned; Update shifts it by one item
	/// size per recycled slot.
	/// </summary>
	private float m_PrevAnchoredPosition;
	/// <summary>
	/// Logical index held by the first slot of the window, which spans m_TopIndex to m_TopIndex +
	/// m_ReuseItemLen - 1.
	/// </summary>
	private int m_TopIndex;

	private IScrollExItemView m_CurrentItemController;
	private List<IScrollExItemView> m_ItemControllers;

	private UnityEngine.UI.ScrollRect m_ScrollRect;

	/// <summary>
	/// Scroll offset along the active axis, with the vertical value negated so that it falls as
	/// later items come into view.
	/// </summary>
	private float m_AnchoredPosition {
		get {
			if( m_isVertical ) {
				Vector2 vec = m_ContainerRT.anchoredPosition;
				return -vec.y;
			} else {
				return m_ContainerRT.anchoredPosition.x; 
			}
		}
	}

	// i番目のSpace位置計算
	private float ItemPos(int index)
	{
		// Items are stacked one template size apart from the origin, downward when vertical (size
		// 100, index 3 gives -300) and rightward when horizontal.
		if( m_isVertical ) {
			Vector2 vec = m_ScrollItemBase.sizeDelta;
			return -vec.y * index;
		}
		else {
			return (m_ScrollItemBase.sizeDelta.x * index);
		}
	}



	private float m_ItemScale { get {
		if( m_isVertical ) {
			Vector2 vec = m_ScrollItemBase.sizeDelta;
			return vec.y;
		} else {
			return m_ScrollItemBase.sizeDelta.x;
		}
	}}

	protected override void Awake() {
		base.Awake ();
	}

	// Use this for initialization
	private void Start () {
		
		m_ContainerRT = GetComponent<RectTransform>();

		// Walks up the hierarchy to the nearest ancestor ScrollRect; one must exist above this
		// object.
		var parent = gameObject.transform.parent;
		while(  true  ) {
			var scrollRect = parent.gameObject.GetComponent<UnityEngine.UI.ScrollRect>();
			if (scrollRect != null ) {
				m_ScrollRect = scrollRect;
				break;
			}
			parent = parent.parent;
		}
		if(  m_isVertical  ) {
			m_ScrollRect.vertical = true;
			m_ScrollRect.horizontal = false;
		} else {
			m_ScrollRect.vertical = false;
			m_ScrollRect.horizontal = true;
		}
		// Makes this object the scrolled content, so its anchoredPosition is the offset read by
		// m_AnchoredPosition.
		m_ScrollRect.content = m_ContainerRT;


		// At least one controller must be attached; the first one drives the list, and the full
		// list is kept for ChangeController.
		m_ItemControllers = GetComponents<IScrollExItemView>().Where( item => item != null ).Select( Item => Item ).ToList();
		SetupContainer(m_ItemControllers[0]);

	}
	
	// Update is called once per frame
	private void Update () {
		// Scrolled more than two items past the reference: move the top slot to just after the
		// window. With 100-unit items, a pool of 10 and 50 items, an offset of -250 against
		// reference 0 moves slot 0 to index 10 at -1000, sets the reference to -100 and the top to
		// 1, and then -150 ends the loop.
		while (m_AnchoredPosition - m_PrevAnchoredPosition < -m_ItemScale * 2) { // 下スクロール
			
			// Stop once the window already ends at the last item.
			if ( m_TopIndex+m_ReuseItemLen >= m_RealItemLen ) {
				break;
			}
			RectTransform rt = m_Items[m_TopIndex % m_ReuseItemLen];
			Vector2 vec = rt.anchoredPosition;
			if(  m_isVertical  ) {
				vec.y = ItemPos(m_TopIndex + m_ReuseItemLen);
			} else {
				vec.x = ItemPos(m_TopIndex + m_ReuseItemLen);
			}
			rt.anchoredPosition = vec;

			m_CurrentItemController.OnUpdateItem( m_TopIndex + m_ReuseItemLen , rt );

			m_PrevAnchoredPosition -= m_ItemScale;

			if( m_TopIndex+m_ReuseItemLen < m_RealItemLen ) {
				++m_TopIndex;
			}
		}
		// Offset moved back past the reference: step the top back and move the slot that held the
		// window's last item to the new top. For example, offset -50 against reference -100
		// returns slot 0 to index 0 and restores the reference to 0.
		while (m_AnchoredPosition - m_PrevAnchoredPosition > 0f) { // 上スクロール
			if (m_TopIndex <= 0) {
				break;
			}
			--m_TopIndex;
			RectTransform rt = m_Items[(m_TopIndex + m_ReuseItemLen) % m_ReuseItemLen];
			Vector2 vec = rt.anchoredPosition;
			if(  m_isVertical  ) {
				vec.y = ItemPos(m_TopIndex);
			} else {
				vec.x = ItemPos(m_TopIndex);
			}
			rt.anchoredPosition = vec;

			m_CurrentItemController.OnUpdateItem( m_TopIndex, rt );

			
			m_PrevAnchoredPosition += m_ItemScale;
		}
	}

	public void UpdateItem(int index) {
		// Indexes outside the window have no slot and are skipped; Update fills them when they
		// scroll into view.
		if (( index < m_TopIndex) || ( index >= m_TopIndex + m_ReuseItemLen)) {
			return;
		}
		RectTransform rt = m_Items[index % m_ReuseItemLen];
		m_CurrentItemController.OnUpdateItem( index, rt );
	}

	private void SetupContainer( IScrollExItemView ic ) {
		m_CurrentItemController = ic;

		m_RealItemLen = m_CurrentItemController.GetMaxItemLen();
		m_ReuseItemLen = m_CurrentItemController.GetReuseItemLen();
		// With fewer items than the pool size, one slot is made per item.
		if (m_RealItemLen < m_ReuseItemLen) {
			m_ReuseItemLen = m_RealItemLen;
		}

		m_ScrollItemBase.gameObject.SetActive(false);
		// Clones built for an earlier controller are destroyed before the new pool is built.
		if( m_Items != null ) {
			foreach (RectTransform i in m_Items) {
				Destroy( i.gameObject );
			}
		}

		m_Items = new List<RectTransform>();
		for(int i = 0; i < m_ReuseItemLen; i++) {
			if (i < m_RealItemLen) {
				RectTransform m_Item = GameObject.Instantiate(m_ScrollItemBase);
				m_Item.name = i.ToString();
				m_Item.SetParent(m_ScrollItemBase.parent, false);
				if(  m_isVertical  ) {
					m_Item.anchoredPosition = new Vector2(m_ScrollItemBase.anchoredPosition.x, ItemPos(i));
				} else {
					m_Item.anchoredPosition = new Vector2(ItemPos(i), m_ScrollItemBase.anchoredPosition.y);
				}
				m_Item.gameObject.SetActive(true);
				m_CurrentItemController.OnUpdateItem( i, m_Item );
				m_Items.Add(m_Item);
			}
		}

		// sizeを文字参照で変更する時にバグるのでVector2で指定
		Vector2 size;
		if( m_isVertical ) {
			size = new Vector2(0, m_RealItemLen * m_ScrollItemBase.sizeDelta.y);
		} else {
			size = new Vector2(m_RealItemLen * m_ScrollItemBase.sizeDelta.x, 0);
		}
		m_ContainerRT.sizeDelta = size;
		// The reset window matches a scroll offset of zero.
		m_PrevAnchoredPosition = 0;
		m_TopIndex = 0;

	}

	public void ChangeController<T>() where T : MonoBehaviour, IScrollExItemView {
		// Position and velocity are zeroed because SetupContainer lays items out from index 0 and
		// resets the reference to 0.
		Vector2 anchoredPosition = m_ContainerRT.anchoredPosition;
		if(  m_isVertical  ) {
			anchoredPosition.y = 0;
		} else {
			anchoredPosition.x = 0;
		}
		m_ContainerRT.anchoredPosition = anchoredPosition;
		m_ScrollRect.velocity = new Vector2(0, 0);
		var query = m_ItemControllers.Where((item) => (item is T)).Select(item => item);
		List<IScrollExItemView> results = query.ToList();
		// With no controller of type T yet, one is added to this object and kept for later
		// switches.
		if(  (results == null) || (results.Count == 0) ) {
			T itemController = this.gameObject.AddComponent<T>();
			m_ItemControllers.Add( itemController );
			SetupContainer(itemController);
		} else {
			SetupContainer(results[0]);
		}
	}

	public void UpdateAllItem() {

		// Refreshes every slot in window order, top index first.
		for (int j = 0; j < m_ReuseItemLen; ++j) {
			RectTransform rt = m_Items[(m_TopIndex + j) % m_ReuseItemLen];
			m_CurrentItemController.OnUpdateItem( m_TopIndex + j, rt );
		}

	}

}
