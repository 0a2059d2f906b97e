/*
 * Recycles a fixed pool of item copies so a ScrollRect can scroll an endless row or column. Start
 * clones the hidden template into a linked list, placing each copy one item size apart. It asks
 * every IInfiniteScrollSetup component on this object to fill each copy, and turns looping off
 * when the whole pool fits inside the rect. Update moves the front item to the back, or the back
 * item to the front, whenever the content passes one item size, and reports the item's new
 * absolute index through m_OnUpdateItem. The SetCenter methods start a short lerp that ends with
 * an item centred, and MoveItemValue tweens by whole items through iTween.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class CInfiniteScrollEx : CMonoBehaviour
{
public enum EDirection
{
Vertical,
Horizontal
}
[SerializeField]
private RectTransform m_ItemBase;
[SerializeField]
[Range(0f, 30f)]
private int m_InstantateItemCount = 9;
[SerializeField]
private CustomInfiniteScrollRect m_ScrollRectTarget;
public EDirection m_Direction;
/// <summary>
/// Scroll distance already handled by recycling, kept as a multiple of ItemScale; Update compares
/// AnchoredPosition against it to decide how many items to move.
/// </summary>
protected float m_DiffPreFramePosiiton;
[Serializable]
public class OnItemPositionChange : UnityEvent<int, GameObject>
{
}
public OnItemPositionChange m_OnUpdateItem = new OnItemPositionChange();
[NonSerialized]
public LinkedList<RectTransform> m_ItemList = new LinkedList<RectTransform>();
/// <summary>
/// Absolute index of the item at the front of m_ItemList; it goes negative after scrolling back
/// past the start.
/// </summary>
protected int m_CurrentItemNo;
/// <summary>
/// Length in seconds of the centring lerp run in Update.
/// </summary>
private float time = 0.25f;
private bool moveScroll;
private Vector3 setCenterPos;
private float startTime;
/// <summary>
/// -1 means not read yet; ItemScale fills it in on first use.
/// </summary>
private float m_ItemScale = -1f;
private bool isDrag;
private float itemMaxNumSize;
/// <summary>
/// Half the content rect size, set in Start; the SetCenter methods measure their targets from it.
/// </summary>
private Vector2 m_CenterPos = new Vector2(0f, 0f);
private bool m_EnableInfinityLoop = true;
private RectTransform m_RectTransform;
[SerializeField]
private float m_MoveSec = 0.5f;
public int InstantateItemCount
{
get
{
return m_InstantateItemCount;
}
set
{
m_InstantateItemCount = value;
}
}
protected RectTransform RectTransform
{
get
{
if (m_RectTransform == null)
{
m_RectTransform = GetComponent<RectTransform>();
}
return m_RectTransform;
}
}
private float AnchoredPosition
{
get
{
// Vertical is negated so that, in both directions, scrolling toward later items makes this value
// fall, which Update relies on.
if (m_Direction == EDirection.Vertical)
{
Vector2 anchoredPosition = RectTransform.anchoredPosition;
return (0f - anchoredPosition.y);
}
return RectTransform.anchoredPosition.x;
}
}
public float ItemScale
{
get
{
// Read once from the template size on the scroll axis and then cached; while m_ItemBase is null
// this stays -1.
if (m_ItemBase != null && m_ItemScale == -1f)
{
m_ItemScale = ((m_Direction == EDirection.Horizontal) ? m_ItemBase.sizeDelta.x : m_ItemBase.sizeDelta.y);
}
return m_ItemScale;
}
}
private Vector2 m_ItemOffset => m_ItemBase.sizeDelta / 2f;
private Vector2 ScrollPos
{
get
{
return RectTransform.anchoredPosition;
}
set
{
RectTransform.anchoredPosition = value;
}
}
private List<IInfiniteScrollSetup> m_Controllers;
private ScrollRect m_ScrollRect;
private bool m_InitFinish;
private RectTransform m_MoveTarget;
private Action m_MoveFinishAction;
/// <summary>
/// -1 here and in m_SetCenterDefId means no request; SetCenter and SetCenterDefId store requests so
/// Start can replay them once the items exist.
/// </summary>
private float m_SetCenterIndex = -1f;
private int m_SetCenterDefId = -1;
private bool m_MoveingFlag;
protected override void Awake()
{
base.Awake();
m_InitFinish = false;
m_SetCenterIndex = -1f;
}
private void Start()
{
Vector2 sizeDelta = RectTransform.sizeDelta;
m_CenterPos = sizeDelta / 2f;
Debug.Log("ScrollAreaSize" + sizeDelta);
Debug.Log("Center" + m_CenterPos);
m_ScrollRect = GetComponentInParent<ScrollRect>();
m_Controllers = (from item in GetComponents<MonoBehaviour>()
where item is IInfiniteScrollSetup
select item as IInfiniteScrollSetup).ToList();
m_ScrollRect.horizontal = (m_Direction == EDirection.Horizontal);
m_ScrollRect.vertical = (m_Direction == EDirection.Vertical);
m_ScrollRect.content = RectTransform;
m_ItemBase.gameObject.SetActive(value: false);
// If the whole pool is no longer than the rect, no item can leave view, so looping and the
// ScrollRect are both turned off.
itemMaxNumSize = ItemScale * m_InstantateItemCount;
m_EnableInfinityLoop = true;
if (m_Direction == EDirection.Horizontal)
{
if (itemMaxNumSize <= sizeDelta.x)
{
m_EnableInfinityLoop = false;
}
}
else if (itemMaxNumSize <= sizeDelta.y)
{
m_EnableInfinityLoop = false;
}
if (!m_EnableInfinityLoop)
{
m_ScrollRect.enabled = false;
}
for (int i = 0; i < m_InstantateItemCount; i++)
{
RectTransform rectTransform = UnityEngine.Object.Instantiate(m_ItemBase);
rectTransform.SetParent(base.transform, worldPositionStays: false);
rectTransform.name = i.ToString();
// Item i sits i sizes to the right, or i sizes down as negative y.
rectTransform.anchoredPosition = ((m_Direction == EDirection.Horizontal) ? new Vector2(ItemScale * i, 0f) : new Vector2(0f, (0f - ItemScale) * i));
m_ItemList.AddLast(rectTransform);
rectTransform.gameObject.SetActive(value: true);
foreach (IInfiniteScrollSetup controller in m_Controllers)
{
controller.OnUpdateItem(i, rectTransform.gameObject);
}
}
foreach (IInfiniteScrollSetup controller in m_Controllers)
{
controller.OnPostSetupItems();
}
m_InitFinish = true;
// Without looping, the middle of the pool is centred: 9 items give index 4, and 4 items give 1.5,
// midway between the two middle items. Otherwise a stored def id request wins over a stored index.
if (!m_EnableInfinityLoop)
{
SetCenter(InstantateItemCount / 2f - 0.5f);
}
else if (m_SetCenterDefId != -1)
{
SetCenterDefId(m_SetCenterDefId);
}
else if (m_SetCenterIndex != -1f)
{
SetCenter(m_SetCenterIndex);
}
}
private void Update()
{
if (m_EnableInfinityLoop)
{
// Example with ItemScale 100 and the baseline at 0: at -250 this loop runs twice, moving two front
// items to the back and leaving the baseline at -200 and m_CurrentItemNo at 2.
while (AnchoredPosition - m_DiffPreFramePosiiton < 0f - ItemScale)
{
m_DiffPreFramePosiiton -= ItemScale;
RectTransform item = m_ItemList.First.Value;
m_ItemList.RemoveFirst();
m_ItemList.AddLast(item);
// The moved item takes absolute index m_CurrentItemNo + count, one size past the previous back
// item.
float itemPos = ItemScale * m_InstantateItemCount + ItemScale * m_CurrentItemNo;
item.anchoredPosition = ((m_Direction == EDirection.Horizontal) ? new Vector2(itemPos, 0f) : new Vector2(0f, 0f - itemPos));
m_OnUpdateItem.Invoke(m_CurrentItemNo + m_InstantateItemCount, item.gameObject);
m_CurrentItemNo++;
}
// Mirror case: passing back over the baseline moves the back item to the front, at the index
// before the current front.
while (AnchoredPosition - m_DiffPreFramePosiiton > 0f)
{
m_DiffPreFramePosiiton += ItemScale;
RectTransform item = m_ItemList.Last.Value;
m_ItemList.RemoveLast();
m_ItemList.AddFirst(item);
m_CurrentItemNo--;
float itemPos = ItemScale * m_CurrentItemNo;
item.anchoredPosition = ((m_Direction == EDirection.Horizontal) ? new Vector2(itemPos, 0f) : new Vector2(0f, 0f - itemPos));
m_OnUpdateItem.Invoke(m_CurrentItemNo, item.gameObject);
}
}
if (moveScroll)
{
// t grows from 0 to 1 over the duration, but each frame lerps from the current position, so the
// motion eases out; the last frame sets the target exactly.
float elapsed = Time.timeSinceLevelLoad - startTime;
float t = elapsed / time;
// The target is snapped to the item grid every frame before the lerp.
CorectionTargetPosition();
ScrollPos = Vector3.Lerp(ScrollPos, setCenterPos, t);
if (elapsed > time)
{
ScrollPos = setCenterPos;
moveScroll = false;
// m_ScrollRectTarget was disabled when the move began and is only enabled again here.
if ((bool)m_ScrollRectTarget)
{
m_ScrollRectTarget.enabled = true;
}
}
}
}
/// <summary>
/// Rounds setCenterPos on the scroll axis to the nearest position that centres an item, a whole
/// number of item sizes from the one that centres item 0, with halves rounding away from it.
/// Example with rect width 800 and item 100, where item 0 is centred at 350: 120 becomes 150 and
/// 80 becomes 50. A target already centring an item is left unchanged, so calling this every frame
/// is stable.
/// </summary>
private void CorectionTargetPosition()
{
float x;
int sign = 1;
if (m_Direction == EDirection.Horizontal)
{
x = (setCenterPos.x - m_CenterPos.x + m_ItemOffset.x) % m_ItemBase.sizeDelta.x;
sign = ((!(x > 0f)) ? (-1) : 1);
if (x * sign < m_ItemOffset.x)
{
setCenterPos.x -= x;
return;
}
x = m_ItemBase.sizeDelta.x - x * sign;
setCenterPos.x += x * sign;
}
else
{
x = (setCenterPos.y + m_CenterPos.y - m_ItemOffset.y) % m_ItemBase.sizeDelta.y;
sign = ((!(x > 0f)) ? (-1) : 1);
if (x * sign < m_ItemOffset.y)
{
setCenterPos.y -= x;
return;
}
x = m_ItemBase.sizeDelta.y - x * sign;
setCenterPos.y += x * sign;
}
}
public void OnDrag(PointerEventData eventData)
{
}
/// <summary>
/// Rebinds every pooled item through the controllers from front to back. Each item gets its index
/// wrapped into 0..count-1, not the absolute index that m_OnUpdateItem receives. C# % keeps the
/// sign, so with 9 items a front index of -3 is lifted to 6, and the rest follow as 7, 8, 0, 1 and
/// so on.
/// </summary>
public void UpdateAllItem()
{
if (m_ItemList.Count == 0)
{
return;
}
int itemIndex = m_CurrentItemNo % m_ItemList.Count;
foreach (RectTransform item in m_ItemList)
{
if (itemIndex >= m_InstantateItemCount)
{
itemIndex -= m_InstantateItemCount;
}
else if (itemIndex < 0)
{
itemIndex += m_InstantateItemCount;
}
foreach (IInfiniteScrollSetup controller in m_Controllers)
{
controller.OnUpdateItem(itemIndex, item.gameObject);
}
itemIndex++;
}
}
/// <summary>
/// Ignored when looping is off; otherwise centres on the item's stored m_Index.
/// </summary>
public void SetCenter(CInfiniteScrollExItemBase i_Item)
{
if (m_EnableInfinityLoop)
{
SetCenterIndex(i_Item.m_Index);
}
}
/// <summary>
/// Centres on a position local to the content: the rect centre, less half an item, less the
/// position on the scroll axis. Unlike the index form, this neither stores a request nor checks
/// m_InitFinish.
/// </summary>
public void SetCenter(Vector3 i_LocalPosition)
{
if (m_EnableInfinityLoop)
{
setCenterPos = m_CenterPos;
if (m_Direction == EDirection.Horizontal)
{
setCenterPos.x -= m_ItemOffset.x + i_LocalPosition.x;
setCenterPos.y -= m_ItemOffset.y;
}
else
{
setCenterPos.x -= m_ItemOffset.x;
setCenterPos.y = 0f - (m_CenterPos.y - m_ItemOffset.y);
setCenterPos.y -= i_LocalPosition.y;
}
startTime = Time.timeSinceLevelLoad;
moveScroll = true;
if ((bool)m_ScrollRectTarget)
{
m_ScrollRectTarget.enabled = false;
}
}
}
/// <summary>
/// The request is stored even before Start, so Start can replay it. Example with width 800 and item
/// width 100: index 3 gives 400 - (50 + 300) = 50. Vertically, with height 800, the same index
/// gives -(400 - 50) + 300 = -50.
/// </summary>
private void SetCenter(float i_Index)
{
if (i_Index != -1f)
{
m_SetCenterIndex = i_Index;
if (m_InitFinish)
{
setCenterPos = m_CenterPos;
if (m_Direction == EDirection.Horizontal)
{
setCenterPos.x -= m_ItemOffset.x + ItemScale * i_Index;
setCenterPos.y -= m_ItemOffset.y;
}
else
{
setCenterPos.x -= m_ItemOffset.x;
setCenterPos.y = 0f - (m_CenterPos.y - m_ItemOffset.y) + ItemScale * i_Index;
}
startTime = Time.timeSinceLevelLoad;
moveScroll = true;
if ((bool)m_ScrollRectTarget)
{
m_ScrollRectTarget.enabled = false;
}
}
}
}
/// <summary>
/// The int converts to float, so this call reaches the private SetCenter(float) overload.
/// </summary>
public void SetCenterIndex(int i_Index)
{
if (m_EnableInfinityLoop)
{
SetCenter(i_Index);
}
}
/// <summary>
/// Searches only the pooled items and takes the first whose m_DefId matches, so the id must be
/// bound to one of them at the time. Before Start, the id is only stored and Start replays it.
/// </summary>
public void SetCenterDefId(int i_DefId)
{
if (m_EnableInfinityLoop && i_DefId != -1)
{
m_SetCenterDefId = i_DefId;
if (m_InitFinish)
{
{
foreach (RectTransform item in m_ItemList)
{
CInfiniteScrollExItemBase itemBase = item.GetComponent<CInfiniteScrollExItemBase>();
if (itemBase != null && itemBase.m_DefId == i_DefId)
{
SetCenterIndex(itemBase.m_Index);
break;
}
}
return;
}
}
}
}
/// <summary>
/// Creates an empty sibling RectTransform under the content's parent on first use. Every call
/// copies the content's layout onto it, so each move starts from the content's current position.
/// </summary>
private RectTransform GetMoveTarget()
{
if (m_MoveTarget == null)
{
GameObject moveTargetObj = new GameObject("MoveTargetObj");
m_MoveTarget = moveTargetObj.AddComponent<RectTransform>();
moveTargetObj.transform.SetParent(RectTransform.parent);
}
m_MoveTarget.localScale = RectTransform.localScale;
m_MoveTarget.anchoredPosition = RectTransform.anchoredPosition;
m_MoveTarget.sizeDelta = RectTransform.sizeDelta;
m_MoveTarget.pivot = RectTransform.pivot;
m_MoveTarget.anchorMax = RectTransform.anchorMax;
m_MoveTarget.anchorMin = RectTransform.anchorMin;
m_MoveTarget.localPosition = RectTransform.localPosition;
return m_MoveTarget;
}
/// <summary>
/// Ignored when looping is off, while a move is running, or while a finish action is still pending.
/// </summary>
public void MoveItemValue(int i_MoveItemCount, Action i_MoveFinishAction = null)
{
if (!m_MoveingFlag && m_MoveFinishAction == null && m_EnableInfinityLoop)
{
Vector2 offset = new Vector2(0f, 0f);
if (m_Direction == EDirection.Horizontal)
{
offset.x += ItemScale * i_MoveItemCount;
}
else
{
offset.y += ItemScale * i_MoveItemCount;
}
if (i_MoveFinishAction != null)
{
m_MoveFinishAction = i_MoveFinishAction;
}
m_MoveingFlag = true;
RectTransform moveTarget = GetMoveTarget();
moveTarget.anchoredPosition += offset;
// Shifting the copy by the offset and subtracting its position turns the offset into a world-space
// delta, with its sign reversed, which is then passed to iTween.
Vector2 contentDelta = RectTransform.transform.position - moveTarget.transform.position;
// iTween calls ItemMoveEndAction on this object by name when the move ends, so renaming that
// method breaks completion.
iTween.MoveBy(RectTransform.gameObject, iTween.Hash("x", contentDelta.x, "y", contentDelta.y, "time", m_MoveSec, "oncomplete", "ItemMoveEndAction", "oncompletetarget", base.gameObject));
}
}
/// <summary>
/// Clears the running flag and runs the finish action once, then drops it.
/// </summary>
public void ItemMoveEndAction()
{
Debug.Log("ItemMoveEndAction");
m_MoveingFlag = false;
if (m_MoveFinishAction != null)
{
m_MoveFinishAction();
m_MoveFinishAction = null;
}
}
}
