/*
 * Pages a horizontal strip of banner items by moving the content RectTransform so it lines up with
 * one item at a time. Init must run as a coroutine after the items are placed under content; until
 * then Update, drag and button handlers do nothing. Auto-sliding, button clicks and drag ends all
 * go through SlideToTarget. Its animation coroutine updates currentIndex, the button states and
 * the banner looper. Clear tears the items down and disables sliding until Init runs again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    [SerializeField]
    private TemplateButtonController prevButton;
    [SerializeField]
    private TemplateButtonController nextButton;
    [SerializeField]
    private RectTransform content;
    [SerializeField]
    private BannerLooperController bannerLooperController;

    [Tooltip("The interval between auto sliding.")]
    [SerializeField]
    private float autoSlideTime = 5f;
    [Tooltip("The speed of slidng.")]
    [SerializeField]
    private float speed = 30f;
    [Tooltip("Any swipe the user induces beyond this time will not be considered as a fast swipe.")]
    [SerializeField]
    private float fastSwipeTresholdTime = 0.5f;
    [Tooltip("Any swipe the user induces within this distance will not be considered as a fast swipe.")]
    [SerializeField]
    private float fastSwipeTresholdDistance = 10f;

    private List<RectTransform> scrollItems = new List<RectTransform>();
    private bool isSlidingEnabled = false;
    /// <summary>
    /// Auto-slide direction; it flips whenever a slide ends on the first or last item, so
    /// auto-sliding runs back and forth.
    /// </summary>
    private bool isSlidingToNext = true;
    private int currentIndex = 0;
    private float autoSlideTimer = 0f;
    /// <summary>
    /// True while SlideAnimation runs; SlideToTarget ignores requests made during that time.
    /// </summary>
    private bool isMoving = false;
    private bool isDragging = false;
    private float dragStartPosX;
    private float dragStartTime;
    /// <summary>
    /// Upper bound on a fast swipe's travel, set in Init to the first item's width.
    /// </summary>
    private float fastSwipeMaxDistance;

    public int CurrentIndex { get { return currentIndex; } }

    private void Start()
    {
        prevButton.onClick.AddListener(this.OnClickPrevButton);
        nextButton.onClick.AddListener(this.OnClickNextButton);
    }

    private void Update()
    {
        // The auto-slide timer does not advance while the user is dragging or before Init.
        if (!isSlidingEnabled || isDragging) return;

        autoSlideTimer += Time.deltaTime;

        if (autoSlideTimer >= autoSlideTime)
        {
            autoSlideTimer = 0;

            if (isSlidingToNext)
                SlideToNext();
            else
                SlideToPrevious();
        }
    }

    public IEnumerator Init()
    {
        // Waits one frame at a time until at least one child exists, since fastSwipeMaxDistance
        // reads the first item's width.
        while (content.childCount == 0)
        {
            yield return null;
        }

        foreach (RectTransform child in content)
        {
            scrollItems.Add(child);
        }

        currentIndex = 0;
        autoSlideTimer = 0f;
        isSlidingEnabled = true;
        isSlidingToNext = true;
        fastSwipeMaxDistance = scrollItems[0].rect.width;

        UpdatePageSettings();
    }

    private void SlideToTarget(int index)
    {
        if (isMoving)
            return;

        // Out-of-range requests stop at the ends; for example, SlideToPrevious at index 0 asks for
        // -1 and slides to 0.
        index = Mathf.Clamp(index, 0, scrollItems.Count - 1);
        // The target content x is the negation of the item's x minus half its width: an item at x
        // 450 with width 300 gives a target of -300.
        var targetPosition = new Vector2(-(scrollItems[index].anchoredPosition.x - scrollItems[index].rect.width * 0.5f), content.anchoredPosition.y);

        StartCoroutine(SlideAnimation(index, targetPosition));
    }

    private IEnumerator SlideAnimation(int targetIndex, Vector2 targetPosition)
    {
        isMoving = true;

        while (true)
        {
            // speed is applied per frame, not scaled by deltaTime, so with 30 a 300-unit move
            // takes ten frames.
            content.anchoredPosition = Vector2.MoveTowards(content.anchoredPosition, targetPosition, speed);

            if (Vector2.Distance(content.anchoredPosition, targetPosition) < 0.1f)
                break;

            yield return null;
        }

        isMoving = false;
        content.anchoredPosition = targetPosition;
        currentIndex = targetIndex;

        // Reaching an end flips the auto-slide direction, whatever caused the slide.
        if (currentIndex == 0 || currentIndex == scrollItems.Count - 1) isSlidingToNext = !isSlidingToNext;
        UpdatePageSettings();
    }

    private void UpdatePageSettings()
    {
        nextButton.interactable = currentIndex < scrollItems.Count - 1;
        prevButton.interactable = currentIndex > 0;
        bannerLooperController.SetValid(currentIndex);
    }

    private void SlideToNext()
    {
        int targetIndex = currentIndex + 1;
        SlideToTarget(targetIndex);
    }

    private void SlideToPrevious()
    {
        int targetIndex = currentIndex - 1;
        SlideToTarget(targetIndex);
    }

    /// <summary>
    /// Returns the item whose centring position is closest to the negated content offset; if none
    /// is closer it keeps currentIndex.
    /// </summary>
    private int GetNearestItemIndex()
    {
        var contentPosition = new Vector2(-content.anchoredPosition.x, content.anchoredPosition.y);
        int nearestIndex = currentIndex;
        float dist = float.MaxValue;

        for (int i = 0;  i < scrollItems.Count; i++)
        {
            // Uses the same item x minus half width as SlideToTarget and compares y as well: with
            // content at x -310, an item at 450 with width 300 is 10 away.
            var itemPosition = new Vector2(scrollItems[i].anchoredPosition.x - scrollItems[i].rect.width * 0.5f, scrollItems[i].anchoredPosition.y);
            var distance = Vector2.Distance(itemPosition, contentPosition);

            if (distance < dist)
            {
                dist = distance;
                nearestIndex = i;
            }
        }

        return nearestIndex;
    }

    public void OnBeginDrag(PointerEventData aEventData)
    {
        if (!isSlidingEnabled) return;

        isDragging = true;
        dragStartPosX = content.anchoredPosition.x;
        dragStartTime = Time.time;
    }

    public void OnEndDrag(PointerEventData aEventData)
    {
        if (!isSlidingEnabled) return;

        // Restarting the timer gives a full autoSlideTime interval after the user lets go.
        autoSlideTimer = 0;

        var timeDiff = Time.time - dragStartTime;
        var swipeDistance = content.anchoredPosition.x - dragStartPosX;

        // A fast swipe must finish within fastSwipeTresholdTime and travel between the minimum
        // distance and one item width. With the defaults, a 0.3 second drag of -120 on 300-wide
        // items moves to the next item. Anything else snaps to the nearest item.
        if (timeDiff <= fastSwipeTresholdTime && Mathf.Abs(swipeDistance) >= fastSwipeTresholdDistance && Mathf.Abs(swipeDistance) <= fastSwipeMaxDistance)
        {
            // Dragging the content right (positive x) brings the previous item into place.
            if (swipeDistance > 0)
                SlideToPrevious();
            else if (swipeDistance < 0)
                SlideToNext();
        }
        else
        {
            int targetIndex = GetNearestItemIndex();
            SlideToTarget(targetIndex);
        }

        isDragging = false;
    }

    public void OnClickPrevButton()
    {
        if (!isSlidingEnabled) return;

        autoSlideTimer = 0;

        SlideToPrevious();
    }

    public void OnClickNextButton()
    {
        if (!isSlidingEnabled) return;

        autoSlideTimer = 0;

        SlideToNext();
    }

    public void Clear()
    {
        for (int i = 0; i < content.childCount; i++)
        {
            Destroy(content.GetChild(i).gameObject);
        }

        // Destroy takes effect only at the end of the frame, so detaching empties content at once.
        // A following Init then waits for the new items instead of collecting the old ones.
        content.DetachChildren();
        scrollItems.Clear();
        isSlidingEnabled = false;
    }
}
