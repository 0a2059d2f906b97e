/*
 * Shows a data list of any length with a fixed pool of copies of a template item inside a parent
 * ScrollRect, laid out vertically or horizontally according to m_direction. Start sets the parent
 * ScrollRect to scroll on one axis and hides the template. ScrollViewSetup creates the pool on its
 * first call, places the copies one ItemScale apart, binds the first entries through
 * IScrollViewItem<T>.SetData and sizes the content to ItemScale times the data count. Each Update
 * compares the content offset with m_diffPreFramePosition and moves pooled items one step at a
 * time. It sends the first item to the end or the last item to the front, repositions it and
 * rebinds it, so the order of m_itemList follows the order on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

[System.Serializable]
public abstract class AScrollView<T> : UIBehaviour
{
 
    public enum EDirection
    {
        Vertical,
        Horizontal,
    }

    /// <summary>
    /// Chooses the scroll axis and is read at every layout step. A change after ScrollViewSetup
    /// leaves existing positions on the old axis until the next setup.
    /// </summary>
    protected EDirection m_direction;

    // set displayItem count.
    [SerializeField,Range(1,30)]
    int m_instanceItemCount = 10;
    /// <summary>
    /// Cached RectTransform of this object, which setupScrollRect makes the ScrollRect content; it
    /// is looked up on first access.
    /// </summary>
    RectTransform _ContentRect;
    protected RectTransform ContentRect
    {
        get
        {
            if (_ContentRect == null)
            {
                _ContentRect = this.GetComponent<RectTransform>();
            }
            return _ContentRect;
        }
    }

    /// <summary>
    /// Offset along the scroll axis, signed so that it grows more negative as later items come into
    /// view. Vertical content moves up, so its y is negated; horizontal content moves left, so its
    /// x falls.
    /// </summary>
    float AnchoredPos
    {
        get
        {
            float pos;
            if (m_direction == EDirection.Vertical)
            {
                pos = -ContentRect.anchoredPosition.y;
            }
            else
            {
                pos = ContentRect.anchoredPosition.x;
            }

            return pos;
        }
    }
    [SerializeField]
    RectTransform m_baseItemRect;

    /// <summary>
    /// -1 means the size has not been measured yet. ItemScale then reads the template's height
    /// (vertical) or width (horizontal) once and keeps it, so later changes to the template size
    /// are not picked up; with no template the value stays -1.
    /// </summary>
    float _itemScale = -1f;
    public float ItemScale
    {
        get
        {
            if (m_baseItemRect != null && _itemScale == -1f)
            {
                // 11.縦型、真横型によりサイズ取得方法異なる
                _itemScale = m_direction == EDirection.Vertical ? m_baseItemRect.sizeDelta.y : m_baseItemRect.sizeDelta.x;
            }
            return _itemScale;
        }
    }

    /// <summary>
    /// Pool of instantiated items in display order: index 0 is the item at the leading edge. Update
    /// rotates entries instead of creating new ones.
    /// </summary>
    List<RectTransform> m_itemList = new List<RectTransform>();

    //表示するデータリスト
    internal List<T> m_dataList = new List<T>();

    /// <summary>
    /// Number of entries bound by ScrollViewSetup, which is the smaller of the data count and the
    /// pool size. Update adds it to the index it reports for items bound going forward.
    /// </summary>
    internal int DisplayedItemCount;

    /// <summary>
    /// True until the first ScrollViewSetup, which is the only call that instantiates the pool.
    /// </summary>
    bool isFirstSetup = true;

    /// <summary>
    /// When set, Update keeps rotating past either end of the data and wraps data indexes instead
    /// of stopping at the first or last entry.
    /// </summary>
    [SerializeField]
    bool isInfiniteScroll;


    /// <summary>
    ///  setup scroll items
    /// </summary>
    /// <param name="datas">Datas.</param>
    public void ScrollViewSetup(List<T> datas)
    {
        // Only the reference is stored, so Update reads any later changes made to the caller's
        // list.
        this.m_dataList = datas;
        if (isFirstSetup)
        {
            for (int index = 0; index < m_instanceItemCount; index++)
            {
                RectTransform item;
                // Activating the copy briefly lets Unity run its first-activation setup even when
                // the template is inactive, as setupScrollRect leaves it. The copy is then hidden
                // until the binding loop below enables it.
                item = GameObject.Instantiate(m_baseItemRect);
                item.gameObject.SetActive(true);
                // Passing false keeps the template's local position and size instead of its world
                // placement.
                item.SetParent(gameObject.transform, false);
                item.name = index.ToString();
                m_itemList.Add(item);
                item.gameObject.SetActive(false);
            }
        }
        else
        {
            // This loop covers the whole pool, so every pooled item gets its active state set
            // from the new data count.
            for (int index = 0; index < m_instanceItemCount; index++)
            {
                if (datas.Count > index)
                {
                    m_itemList[index].gameObject.SetActive(true);
                }
                else
                {
                    m_itemList[index].gameObject.SetActive(false);
                }
            }
        }
        // Lays the pool out again from the origin, which undoes any rotation Update made before.
        // Example: with ItemScale 100 and a vertical axis, the items go to y 0, -100, -200 and so
        // on.
        for (int i = 0; i < m_itemList.Count; i++)
        {
            RectTransform item;
            item = m_itemList[i];
            //11.縦型、真横型によりアンカー位置異なる
            item.anchoredPosition = m_direction == EDirection.Vertical ? new Vector2(0, -ItemScale * i) : new Vector2(ItemScale * i, 0);
        }

        RectTransform rect = ContentRect;

        //11.縦型、真横型によりアンカー位置異なる
        Vector3 vec = m_direction == EDirection.Vertical ? new Vector3(rect.transform.position.x, 0) : new Vector3(0, rect.transform.position.y);
        rect.transform.position = vec;

        // Only the first m_instanceItemCount entries are bound here; Update binds the rest as the
        // view scrolls. Example: 25 entries with a pool of 10 leave realIndex, and so
        // DisplayedItemCount, at 10.
        int realIndex = 0;
        foreach (var i in datas)
        {
            if (m_instanceItemCount > realIndex)
            {
                var item = m_itemList[realIndex].gameObject.GetComponent<IScrollViewItem<T>>();
                item.SetData(realIndex, i);
                m_itemList[realIndex].gameObject.SetActive(true);
                realIndex++;
            }
            else
            {
                if (realIndex < m_itemList.Count)
                {
                    m_itemList[realIndex].gameObject.SetActive(false);
                }
            }
        }

        DisplayedItemCount = realIndex;

        isFirstSetup = false;

		//11.縦型、真横型によりアンカー位置異なる
        ContentRect.sizeDelta = m_direction != EDirection.Vertical ? new Vector2(ItemScale * m_dataList.Count , 100) : new Vector2(100, ItemScale * m_dataList.Count);

        // Resets the rotation tracking so Update counts again from the start of the new list.
        m_diffPreFramePosition = 0;
        m_currentItemNo = 0;

        // Scrolls the ScrollRect on the parent object back to the start; a normalized position of
        // 1 is the top.
        var go = gameObject.transform.parent.gameObject;
		var sr = go.GetComponent<ScrollRect>();
        sr.verticalNormalizedPosition = 1;
        
    }

	#region 親スクロールビュー
	/// <summary>
	/// 親のスクロールビューを処理するプロパティ
	/// </summary>
	ScrollRect _scrollRect;
	/// <summary>
	/// Found among the parents once and then cached.
	/// </summary>
	ScrollRect scrollRect {
		get {
			if(_scrollRect == null){
				_scrollRect = this.GetComponentInParent<ScrollRect>();
			}

			return _scrollRect;
		}
	}

	/// <summary>
	/// 親のスクロールビューの設定処理
	/// </summary>
	void setupScrollRect(){
        //11.縦型、真横型によりスクロールビュー異なる
        scrollRect.horizontal = m_direction == EDirection.Horizontal;
        scrollRect.vertical = m_direction == EDirection.Vertical;
		// Making this object the content means the offsets read by AnchoredPos are the scroll
		// offsets.
		scrollRect.content = ContentRect;
		// Hides the template so only pooled copies show; ScrollViewSetup activates the copies
		// itself.
		m_baseItemRect.gameObject.SetActive(false);
	}
	#endregion

    /// <summary>
    /// Scroll offset, in the same signed units as AnchoredPos, at the last rotation. Each rotation
    /// moves it by one ItemScale, so AnchoredPos minus this value is how far the view has drifted
    /// since.
    /// </summary>
    protected float m_diffPreFramePosition = 0;
    /// <summary>
    /// Data index of the item at the leading pooled slot. It rises by one per forward rotation and
    /// can go below 0 only with infinite scroll.
    /// </summary>
    protected int m_currentItemNo;

    protected override void Awake()
    {
        base.Awake();
        
    }

    protected override void Start()
    {
        base.Start();
		this.setupScrollRect();
    }

    /// <summary>
    /// Each loop moves one item per pass until the drift is back in range, so a fast fling can
    /// shift several items in one frame. The forward loop runs once the view has moved more than
    /// two items past the last rotation. Without infinite scroll it stops when m_currentItemNo
    /// reaches the data count minus DisplayedItemCount, which is 15 for 25 entries and a pool of
    /// 10. The backward loop runs as soon as the drift is positive and, without infinite scroll,
    /// stops at 0.
    /// </summary>
    internal virtual void Update()
    {

        //無限ループスクロールビュー処理
        while (AnchoredPos - m_diffPreFramePosition < -ItemScale * 2f && (isInfiniteScroll || m_dataList.Count - DisplayedItemCount > m_currentItemNo))
        {
            // Example with ItemScale 100: at offset -250 with a diff of 0, the drift of -250 is
            // below -200, so one item moves and the diff becomes -100. The drift is then -150 and
            // the loop stops.
            m_diffPreFramePosition -= ItemScale;

            // The leading item has left the view, so it becomes the trailing one; rotating the
            // list keeps index 0 as the leading slot.
            RectTransform item = m_itemList[0];
            m_itemList.RemoveAt(0);
            m_itemList.Add(item);

            // The new slot lies just past the last pooled slot. With a pool of 10, ItemScale 100
            // and m_currentItemNo 0 the offset is 1000, which is slot 10. Only the coordinate on
            // the scroll axis changes.
            var moveValue = ItemScale * m_instanceItemCount + ItemScale * m_currentItemNo;
            //11.縦型、真横型によりスクロールビュー異なる
            item.anchoredPosition = m_direction == EDirection.Vertical ? new Vector2(item.anchoredPosition.x, -moveValue) : new Vector2(moveValue, item.anchoredPosition.y);

			{
				var scrollItem = item.gameObject.GetComponent<IScrollViewItem<T>>();

				// The modulo keeps the index inside the data list, so an infinite scroll wraps round;
				// without it an empty list is never reached because the loop then needs a negative
				// item count.
				scrollItem.SetData(m_currentItemNo + DisplayedItemCount, m_dataList[Mathf.Abs((m_currentItemNo + m_instanceItemCount) % m_dataList.Count)]);
				item.gameObject.SetActive(true);
				// The index is incremented after binding, so the SetData call above uses the value
				// from before the step.
				m_currentItemNo++;
			}
        }


        // Scrolling back moves the last pooled item to the front and rebinds it to the previous
        // entry, down to entry 0 unless the scroll is infinite.
        while (AnchoredPos - m_diffPreFramePosition > 0 && (isInfiniteScroll || 0 < m_currentItemNo))
        {
            m_diffPreFramePosition += ItemScale;
            // The trailing item, at the last pool index, wraps round to the front, which mirrors
            // the forward step.
            int index = m_instanceItemCount - 1;
            var item = m_itemList[index];
            m_itemList.RemoveAt(index);
            m_itemList.Insert(0, item); 
            m_currentItemNo -= 1;
			IScrollViewItem<T> scrollItem = item.GetComponent<IScrollViewItem<T>>();
			// m_currentItemNo was decremented first, so the item shows the entry just before the
			// old leading one. With infinite scroll a negative index is folded by Mathf.Abs: with
			// 25 entries, -3 % 25 is -3 and gives entry 3.
			scrollItem.SetData(m_currentItemNo, m_dataList[Mathf.Abs(m_currentItemNo % m_dataList.Count)]);
            //11.縦型、真横型によりアンカーの設定異なる
            var moveValue = ItemScale * m_currentItemNo;
            // Places the item at slot m_currentItemNo, directly before the old leading item.
            // Unlike the forward step, this also sets the cross-axis coordinate to 0.
            item.anchoredPosition = m_direction == EDirection.Vertical ? new Vector2(0, -moveValue) : new Vector2(moveValue, 0);
        }
    }
}
