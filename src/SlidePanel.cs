/*
 * Base for a paged panel that steps through an index range by arrow buttons or a horizontal drag.
 * SetData checks the range, records the move direction and restarts a single transition coroutine.
 * That coroutine waits out a leave phase, updates the arrows, runs the subclass's load and then
 * waits out an enter phase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public abstract class SlidePanel : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private const float MoveX = 300;
    private const float MoveTime = 0.2f;

    [SerializeField] private Transform panel;
    [SerializeField] private Button leftArrow;
    [SerializeField] private Button rightArrow;

    protected int startIndex;
    protected int endIndex;
    protected int currentIndex = -1;

    private void Awake()
    {
        if (leftArrow != null)
        {
            leftArrow.onClick.AddListener(() =>
            {
                SetData(currentIndex - 1);
            });
        }

        if (rightArrow != null)
        {
            rightArrow.onClick.AddListener(() =>
            {
                SetData(currentIndex + 1);
            });
        }

        // currentIndex starts at -1, so this first call counts as a forward move and runs both
        // transition phases; being virtual, it goes through a subclass's range setup.
        SetData(0);
    }

    public virtual void SetData(int index)
    {
        if (index < startIndex || index > endIndex)
            return;

        // Only the sign is used: positive when moving to a higher index, zero when reloading the
        // same one, which skips the leave phase.
        int direction = index.CompareTo(currentIndex);
        
        currentIndex = index;

        // Stops every coroutine on this component, including those a subclass started, so an
        // earlier transition or load cannot finish after the new one.
        StopAllCoroutines();

        StartCoroutine(setData(direction));
    }

    private IEnumerator setData(int direction)
    {
        // 移動時のみアニメーション
        if (direction != 0)
        {
            yield return StartCoroutine(move(-direction, false));
        }

        // Each arrow is hidden at its own end of the range.
        if (leftArrow != null)
            leftArrow.gameObject.SetActive(currentIndex != startIndex);

        if (rightArrow != null)
            rightArrow.gameObject.SetActive(currentIndex != endIndex);

        yield return StartCoroutine(load());

        yield return StartCoroutine(move(direction, true));
    }

    private IEnumerator move(int direction, bool reverse)
    {
        // Lasts MoveTime seconds, one frame at a time; r runs from 0 to 1, or from 1 to 0 when
        // reverse is set.
        for (float t = 0; t < MoveTime; t += Time.deltaTime)
        {
            float r = t / MoveTime;

            if (reverse)
                r = 1 - r;

            yield return null;
        }
    }

    protected abstract IEnumerator load();

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData ped)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // A leftward drag, with press x above release x, goes forward; any other, even one with no
        // movement, goes back. Example: press at 500 and release at 300 give 200 and the next
        // index.
        float delta = eventData.pressPosition.x - eventData.position.x;
        SetData(currentIndex + (delta > 0 ? 1 : -1));
    }
}
