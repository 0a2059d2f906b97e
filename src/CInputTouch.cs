/*
 * Plays a ripple where a 2D collider is clicked and invokes its listeners. Ripples are pooled as
 * siblings of a base ripple: an idle one is reused, otherwise the base is cloned. Each ripple
 * hides itself when its animation ends, which frees it for reuse.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CInputTouch : MonoBehaviour, IPointerClickHandler
{
	public static CInputTouch Initialize( Collider2D collider, UnityAction touchDelegate=null, GameObject baseRipple=null )
	{
		CInputTouch inputTouch = null;

		if( collider != null )
		{
			// An existing component is reused, so a second call on the same collider adds another
			// listener. A null collider returns null.
			inputTouch = collider.GetOrAddComponent<CInputTouch>();

			if( touchDelegate != null )
			{
				inputTouch.m_TouchEvent.AddListener( touchDelegate );
			}

			if( baseRipple != null )
			{
				inputTouch.m_BaseRipple = baseRipple;
			}
		}

		return inputTouch;
	}

	[SerializeField] private GameObject m_BaseRipple;
	[SerializeField] private UnityEvent m_TouchEvent = new UnityEvent(); 

	public void OnPointerClick( PointerEventData eventData )
	{
		GenerateRipple( eventData.position );

		// The ripple appears on every click, but listeners run only when clickCount is above zero.
		if( eventData.clickCount > 0 )
		{
			m_TouchEvent.Invoke();
		}
	}

	private void GenerateRipple( Vector2 position )
	{
		// Rippleが定義されていないときは終了
		if( m_BaseRipple == null )
		{
			return;
		}

		// 使っていないRippleを取得
		CRippleWatcher ripple = null;
		// Inactive objects are included, since the hidden ripples are the idle ones.
		CRippleWatcher[] watchers = m_BaseRipple.transform.parent.GetComponentsInChildren<CRippleWatcher>( true );
		foreach( CRippleWatcher watcher in watchers )
		{
			if( !watcher.IsActive )
			{
				ripple = watcher;
				break;
			}
		}

		// 使っていないRippleがない時は複製
		if( ripple == null )
		{
			if( watchers.Length == 0 )
			{
				// With no watcher yet, the base ripple itself becomes the first pooled ripple.
				ripple = m_BaseRipple.AddComponent<CRippleWatcher>();
			}
			else
			{
				ripple = (Instantiate( m_BaseRipple ) as GameObject).GetComponent<CRippleWatcher>();
				ripple.transform.SetParent( m_BaseRipple.transform.parent );
				ripple.transform.localRotation = Quaternion.Euler( Vector3.zero );
				ripple.transform.localScale = Vector3.one;
			}
		}

		// Rippleを生成
		{
			Vector2 localPosition = Vector2.zero;
			// A null camera treats the position as the screen space of an overlay canvas.
			RectTransformUtility.ScreenPointToLocalPointInRectangle( m_BaseRipple.transform.parent.GetComponent<RectTransform>(), position, null, out localPosition );

			ripple.transform.localPosition = localPosition;
			ripple.gameObject.SetActive( true );
		}
	}

	private class CRippleWatcher : MonoBehaviour
	{
		public bool IsActive
		{
			get
			{
				return base.gameObject.GetActive();
			}
		}

		private Animator m_Animator;

		void Start()
		{
			m_Animator = GetComponent<Animator>();
		}

		void Update()
		{
			// Normalized time 1 marks the end of one play of the layer 0 state.
			if( m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1 )
			{
				gameObject.SetActive( false );
			}
		}
	}
}
