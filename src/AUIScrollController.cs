/*
 * Binds a data list to the recycled item objects of a sibling InfiniteScroll, and can wrap indices
 * so the list loops. SetDataList or SetDataListFocus stores the list and calls Refresh. Refresh
 * resets the scroll, pushes every pooled item through OnUpdateItem, then runs OnPostSetupItems to
 * size the content and choose the ScrollRect movement type. Awake also registers OnUpdateItem as
 * the scroll's update listener, so it runs again whenever an item is recycled. Awake caches the
 * mask size, which m_bCanScroll compares against item scale times item count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(InfiniteScroll))]
public abstract class AUIScrollController<T> : UIBehaviour, IInfiniteScrollSetup {
    protected  List<T>       m_DataList;
    public     List<AUIScrollNodeBase<T>>   m_NodeBaseList;

    private InfiniteScroll   m_InfiniteScroll;
    private RectTransform    m_RectTransform;
    private ScrollRect       m_ScrollRect;
    
    protected bool           isSetuped;
    protected Vector2        maskSize;
    [SerializeField]
    protected bool           m_bLoop = false;

    protected InfiniteScroll infiniteScroll {
        get {
            if (m_InfiniteScroll == null) {
                m_InfiniteScroll = base.GetComponent<InfiniteScroll>();
            }
            return m_InfiniteScroll;
        }
    }
    protected RectTransform rectTransform {
        get {
            if (m_RectTransform == null) {
                m_RectTransform = base.GetComponent<RectTransform>();
            }
            return m_RectTransform;
        }
    }
    protected ScrollRect scrollRect {
        get {
            if (m_ScrollRect == null) {
                m_ScrollRect = base.GetComponentInParent<ScrollRect>();
            }
            return m_ScrollRect;
        }
    }
    protected bool isVertical {
        get {
            return infiniteScroll.direction == InfiniteScroll.Direction.Vertical;
        }
    }
    public bool IsSetuped
    {
        get { return isSetuped; }
    }

    protected bool m_bCanScroll {
        get {
            if (m_DataList == null){
                return false;
            }
            // Scrolling is possible only when the items are longer than the mask along the scroll
            // axis; e.g. a mask height of 400 with ItemScale 100 and 5 items gives 400 < 500, so
            // true.
            return isVertical ? maskSize.y < infiniteScroll.ItemScale * m_DataList.Count : maskSize.x < infiniteScroll.ItemScale * m_DataList.Count;
        }
    }

    protected override void Awake() {
        base.Awake();

        Mask mask = GetComponentInParent<Mask>();
        // With no Mask above, the parent transform's size is used instead; the size is read only
        // here, so later mask resizes are not picked up.
        Transform maskTransform = mask != null ? mask.transform : transform.parent;
        maskSize = maskTransform.GetComponent<RectTransform>().sizeDelta;

        infiniteScroll.onUpdateItem.AddListener(OnUpdateItem);
    }
    public virtual void OnPostSetupItems()
    {
        if(m_DataList == null)
        {
            return;
        }

        // Caches each pooled item's node so UpdateAllListNode can redraw them without a full
        // Refresh.
        m_NodeBaseList = infiniteScroll.m_itemList.Select(item => item.GetComponent<AUIScrollNodeBase<T>>()).ToList();

        if (m_bLoop) {
            scrollRect.movementType = ScrollRect.MovementType.Unrestricted;
        }else {
            scrollRect.movementType = ScrollRect.MovementType.Elastic;    
            // Without looping, the content is made exactly as long as the whole list, so Elastic
            // scrolling stops at the last item.
            Vector2 size = rectTransform.sizeDelta;
            float listSize = infiniteScroll.ItemScale * (m_DataList == null ? 0 : m_DataList.Count);
            if (isVertical) {
                size.y = listSize;
            } else {
                size.x = listSize;
            }
            rectTransform.sizeDelta = size;
        }

        if (m_bCanScroll) {
            scrollRect.enabled = true;
        } else {
            // When every item fits inside the mask, Clamped stops the content from being dragged
            // out of place.
            scrollRect.movementType = ScrollRect.MovementType.Clamped;
        }

        isSetuped = true;
    }
    public virtual void OnUpdateItem(int itemCount, GameObject obj) {
        if (m_DataList == null) {
            obj.SetActive(false);
            return;
        }

        int loopedIndex = itemCount;
        // Wrapping applies only when the list overflows; a short looping list falls through to the
        // bounds check, so positions past the data are hidden.
        if (m_bLoop && m_bCanScroll) {
            loopedIndex = loopItemIndex(loopedIndex);
            obj.SetActive(true);
        } else {
            if (itemCount < 0 || itemCount >= m_DataList.Count) {
                //オブジェクトの表示範囲外の部分のオブジェクトは隠す
                obj.SetActive(false);
                return;
            }
            
            obj.SetActive(true);
        }


        AUIScrollNodeBase<T> mission = obj.GetComponentInChildren<AUIScrollNodeBase<T>>();
        // The node gets the raw position as its id but the data from the wrapped index, so in a
        // loop the id can be negative or past Count.
        mission.ChangeData(itemCount,m_DataList [loopedIndex]);
    }

    public virtual void SetDataList(List<T> i_DataList, bool isPositionReset = true) {
        m_DataList = i_DataList;
        Refresh(isPositionReset);
    }

    public virtual void SetDataListFocus(List<T> i_DataList, int focusIndex){
        m_DataList = i_DataList;
        Refresh(true);
        // Focus is applied only after Refresh has rebuilt the items, and only when the list
        // overflows.
        if(m_bCanScroll && focusIndex >= 0){
            infiniteScroll.SetFocus(focusIndex);
        }
    }

    public virtual void Refresh(bool isPositionReset) {
        //フォーカスリセット
        infiniteScroll.Reset(isPositionReset);

        //アイテムリスト更新
        for (int i = 0; i < infiniteScroll.m_itemList.Count; i++) {
            RectTransform item = infiniteScroll.m_itemList[i];
            OnUpdateItem(i, item.gameObject);
        }
        OnPostSetupItems();
    }

    protected int loopItemIndex(int itemCount) {
        int index;
        int count = m_DataList.Count;
        // This guard keeps the modulo below from dividing by zero when the list is empty.
        if(count <= 0){
            return 0;
        }

        if (itemCount < 0) {
            // Negative positions wrap backwards: with count 5, -1 gives 5 - (0 % 5) - 1 = 4 and -6
            // gives 5 - (5 % 5) - 1 = 4, while positive 7 gives 7 % 5 = 2.
            index = count - ((-(itemCount + 1)) % count) - 1;
        } else {
            index = itemCount % count;
        }

        return index;
    }

    public virtual void UpdateAllListNode() {
        // m_NodeBaseList is filled only by OnPostSetupItems, so this needs a Refresh with a
        // non-null list first.
        foreach (var item in m_NodeBaseList){
            item.UpdateData();
        }
    }
}
