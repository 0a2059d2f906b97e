/*
 * Turns pointer presses and drags over this object into a clamped position. The pointer point is
 * mapped into local space and held inside a 360 by 360 square centred on the local origin. That
 * position is copied to a marker object and passed to the UI's slider setter as values from 0 to
 * 1. All four pointer handlers take the same path, so the marker follows the pointer through the
 * whole gesture.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CSoundTest_PositionController : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	[SerializeField] private GameObject m_soundPosObject;
	[SerializeField] private CUISoundTest m_UI;

	private readonly float CLICK_AREA_SIZE_X = 360.0f;
	private readonly float CLICK_AREA_SIZE_Y = 360.0f;
	
	void Start()
	{
	
	}


	void Update()
	{
	
	}

	private float CLICK_AREA_OFFSET_X { get { return this.CLICK_AREA_SIZE_X / 2.0f; } }
	private float CLICK_AREA_OFFSET_Y { get { return this.CLICK_AREA_SIZE_Y / 2.0f; } }
	private float CLICK_AREA_LEFT { get { return 0.0f - this.CLICK_AREA_OFFSET_X; } }
	private float CLICK_AREA_RIGHT { get { return this.CLICK_AREA_OFFSET_X; } }
	private float CLICK_AREA_TOP { get { return 0.0f - this.CLICK_AREA_OFFSET_Y; } }
	private float CLICK_AREA_BOTTOM { get { return this.CLICK_AREA_OFFSET_Y; } }

	private Vector3 SetPos(PointerEventData ped)
	{
		// The four clamps below keep each axis within -180..180, whatever the names of the bounds
		// say about direction.
		Vector3 pos = this.transform.InverseTransformPoint(ped.position);
		if (pos.x < this.CLICK_AREA_LEFT)			pos.x = this.CLICK_AREA_LEFT;
		if (pos.x > this.CLICK_AREA_RIGHT)			pos.x = this.CLICK_AREA_RIGHT;
		if (pos.y < this.CLICK_AREA_TOP)			pos.y = this.CLICK_AREA_TOP;
		if (pos.y > this.CLICK_AREA_BOTTOM)			pos.y = this.CLICK_AREA_BOTTOM;
		m_soundPosObject.transform.localPosition = pos;

		// Shifts -180..180 to 0..360 and divides by the size. For example x = -90 gives (-90 +
		// 180) / 360 = 0.25, and y rises from the lowest local y to the highest.
		float normalizeX = (pos.x + this.CLICK_AREA_OFFSET_X) / this.CLICK_AREA_SIZE_X;
		float normalizeY = (pos.y + this.CLICK_AREA_OFFSET_Y) / this.CLICK_AREA_SIZE_Y;
		m_UI.SetSliderValue(normalizeX, normalizeY);

		return pos;
	}

	public void OnPointerDown(PointerEventData ped)
	{
		SetPos(ped);
	}
	
	public void OnBeginDrag(PointerEventData ped)
	{
		SetPos(ped);
	}

	public void OnDrag(PointerEventData ped)
	{
		SetPos(ped);
	}
	
	public void OnEndDrag(PointerEventData ped)
	{
		SetPos(ped);
	}
}
