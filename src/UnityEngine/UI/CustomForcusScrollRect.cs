/*
 * Turns a horizontal ScrollRect over a GridLayoutGroup into a pager that snaps one cell at a time.
 * Awake takes the page width as the cell width plus the horizontal spacing. When a drag ends,
 * ScrollSettings picks a page-aligned target x, clamps it to the children and records the page
 * index. Update then lerps the content a quarter of the remaining way each frame. SetTargetIndex,
 * SetInitPosition and SetTargetLerpPosition set the target from code, and a GachaArrowButton on
 * the same object is refreshed after each snap.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI
{
	public class CustomForcusScrollRect : ScrollRect
	{
		private bool isDragging;
		private Vector3 targetPosition = new Vector3(0f, 0f, 0f);
		private Vector2 gridCellSize;
		private int scrollSensibility = 5;
		private float forwardFra = 0.25f;
		private int dragDistance;
		private int index;
		private Vector3 SavePosition;
		private bool isAnimation;
		private bool isScrollMoving;
		private global::GachaArrowButton gachaArrowButton;

		public int CurrentIndex
		{
			get
			{
				return this.index;
			}
		}

		public bool IsScrollMoving
		{
			get
			{
				return this.isScrollMoving;
			}
		}

		public bool IsLeftSlidable
		{
			get
			{
				return this.index > 0;
			}
		}

		public bool IsRightSlidable
		{
			get
			{
				return this.index < base.content.childCount - 1;
			}
		}

		protected override void Awake()
		{
			this.gridCellSize = base.content.GetComponent<GridLayoutGroup>().cellSize;
			float x = base.content.GetComponent<GridLayoutGroup>().spacing.x;
			this.gridCellSize = new Vector2(this.gridCellSize.x + x, this.gridCellSize.y);
			this.gachaArrowButton = base.GetComponent<global::GachaArrowButton>();
		}

		private void Update()
		{
			if (base.content.childCount <= 0)
			{
				return;
			}
			if (this.isAnimation)
			{
				return;
			}
			if (!this.isDragging)
			{
				base.content.localPosition = Vector3.Lerp(base.content.localPosition, this.targetPosition, this.forwardFra);
			}
			// Counts as moving while dragging, or while still at least 0.1 from the target.
			this.isScrollMoving = (Vector3.Distance(base.content.localPosition, this.targetPosition) >= 0.1 || this.isDragging);
		}

		public override void OnBeginDrag(PointerEventData eventData)
		{
			if (this.isAnimation)
			{
				return;
			}
			base.OnBeginDrag(eventData);
			this.isDragging = true;
			// OnEndDrag subtracts the ending |x| from this value, so dragging from -100 to -300
			// gives -200.
			this.dragDistance = Math.Abs((int)base.content.localPosition.x);
		}

		public override void OnEndDrag(PointerEventData eventData)
		{
			if (this.isAnimation)
			{
				return;
			}
			base.OnEndDrag(eventData);
			this.isDragging = false;
			this.dragDistance -= Math.Abs((int)base.content.localPosition.x);
			this.ScrollSettings();
		}

		private void ScrollSettings()
		{
			int newX = (int)this.content.localPosition.x;
			// Integer division truncates toward zero, so with a 200-wide page an x of -450 becomes
			// -400.
			newX = (int)this.content.localPosition.x / (int)this.gridCellSize.x * (int)this.gridCellSize.x;
			// A short remainder steps one more page left. With page 200 the limit is 40, so
			// distances of 30 and -50 subtract a page, while -30 does not.
			if ((this.dragDistance < 0 && this.dragDistance % (int)this.gridCellSize.x <= -(int)this.gridCellSize.x / this.scrollSensibility) || (this.dragDistance > 0 && this.dragDistance % (int)this.gridCellSize.x <= (int)this.gridCellSize.x / this.scrollSensibility))
			{
				newX -= (int)this.gridCellSize.x;
			}
			// Clamping looks at the content's current x, not newX: past 0 gives the first page,
			// and past the last page gives the last.
			if (this.content.localPosition.x > 0f)
			{
				newX = 0;
			}
			else
			{
				if (this.content.localPosition.x < -(this.content.childCount - 1) * (int)this.gridCellSize.x)
				{
					newX = -(this.content.childCount - 1) * (int)this.gridCellSize.x;
				}
			}
			this.dragDistance = 0;
			// Drops the inertia velocity, so only the lerp in Update moves the content.
			this.velocity = Vector2.zero;
			this.targetPosition = new Vector3(newX, this.content.localPosition.y, this.content.localPosition.z);
			// For example, -400 with page 200 gives index 2.
			this.index = Math.Abs(newX) / (int)this.gridCellSize.x;
			if (this.gachaArrowButton != null)
			{
				this.gachaArrowButton.SetButtonInteractable();
			}
		}

		/// <summary>
		/// Clamps idx to the children and sets the page target; with isInit the content jumps there
		/// at once, with y and z set to 0.
		/// </summary>
		public void SetTargetIndex(int idx, bool isInit = false)
		{
			idx = this.WrappedIndex(idx);
			this.index = idx;
			float targetX = -(this.gridCellSize.x * idx);
			this.targetPosition = new Vector3(targetX, this.content.localPosition.y, this.content.localPosition.z);
			if (isInit)
			{
				this.SetInitPosition(new Vector3(targetX, 0f, 0f));
			}
		}

		/// <summary>
		/// Places the content at once and derives the index from x truncated to a whole page.
		/// </summary>
		public void SetInitPosition(Vector3 inPos)
		{
			this.targetPosition = inPos;
			this.content.localPosition = inPos;
			int newX;
			newX = (int)this.content.localPosition.x;
			newX = (int)this.content.localPosition.x / (int)this.gridCellSize.x * (int)this.gridCellSize.x;
			this.index = Math.Abs(newX) / (int)this.gridCellSize.x;
		}

		/// <summary>
		/// Keeps the previous target in SavePosition and derives the index from the new target's x.
		/// </summary>
		public void SetTargetLerpPosition(Vector3 inPos)
		{
			if (this.isAnimation)
			{
				return;
			}
			this.SavePosition = this.targetPosition;
			this.targetPosition = inPos;
			int newX = (int)this.targetPosition.x / (int)this.gridCellSize.x * (int)this.gridCellSize.x;
			this.index = Math.Abs(newX) / (int)this.gridCellSize.x;
		}

		/// <summary>
		/// Clamps the index to 0..childCount-1 rather than wrapping it.
		/// </summary>
		private int WrappedIndex(int _index)
		{
			if (_index < 0)
			{
				return 0;
			}
			if (_index > this.content.childCount - 1)
			{
				return this.content.childCount - 1;
			}
			return _index;
		}
	}
}
