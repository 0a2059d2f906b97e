/*
 * Eases the list's local position from m_InitPosition to m_DestPosition along
 * m_PagingAnimationCurve while m_IsAdjust is true, and a drag start cancels the easing. The curve
 * and both positions must be set before m_IsAdjust is turned on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CClan_ClanInvitedListView : CMonoBehaviour, IBeginDragHandler, IEndDragHandler
{
	[SerializeField]	private ScrollRect m_ScrollRect = null;
	[SerializeField]	private RectTransform m_ListTransform = null;

	protected bool m_IsAdjust = false;
	protected AnimationCurve m_PagingAnimationCurve;

	protected Vector3 m_DestPosition;
	protected Vector3 m_InitPosition;
	
	// ------------------------------------------------------------
	// MonoBehaviour

	protected override void Awake()
	{
		base.Awake();
	}

	protected void Start()
	{
	}

	protected void Update()
	{
	}

	protected void LateUpdate()
	{
		// リスト位置補正中
		if( m_IsAdjust ) {
			// The curve is evaluated at absolute Time.time, so its keys must be game-time seconds.
			// Example: keys at 10.0 and 10.3 ease the list until 10.3, then it snaps to the
			// destination and stops.
			if( Time.time >= m_PagingAnimationCurve.keys[ m_PagingAnimationCurve.length - 1 ].time ){
				m_ListTransform.localPosition = m_DestPosition;
				m_IsAdjust = false;
			}else{
				// Converting to Vector2 drops z, so the assignment below writes z = 0.
				Vector2 actualPosition = m_InitPosition + ( m_DestPosition - m_InitPosition ) * m_PagingAnimationCurve.Evaluate( Time.time );
				m_ListTransform.localPosition = actualPosition;
			}
		}
	}

	public void OnBeginDrag( PointerEventData eventdata )
	{
		// Once the user starts a drag, the drag controls the list position and the easing stops.
		m_IsAdjust = false;
	}
	
	public void OnEndDrag( PointerEventData eventData )
	{
	}
}
