/*
 * Adds random camera shake, with up to four shakes running at once. Each handler picks random
 * position and rotation targets at the shake frequency and blends between them along a wave shape.
 * An attack, sustain and release envelope scales the result. Each frame, OnModifyCameraTransform
 * updates every handler, sums their offsets and applies them to the camera. A new Shake goes to an
 * idle handler, or replaces the one started longest ago.
 */
using UnityEngine;

public class CCameraModifier_Shake : ACameraModifier {
	//----- field -----
	private class CShakeHandler
	{ public enum EState
		{ None
		, Attack
		, Sustain
		, Release
		};

		/// <summary>
		/// Holds a scaled, normalized copy of the caller's parameters, so later changes to the
		/// source do not affect a running shake.
		/// </summary>
		private CCameraShakeParams	m_Params;
		/// <summary>
		/// Seconds per target change: 1 / frequency, or 0 when frequency is 0, which picks a new
		/// target every frame.
		/// </summary>
		private float				m_CycleTime;
		private float				m_LastShakeTime;
		private UnityEngine.Vector3	m_vPrevPosition;
		private UnityEngine.Vector3	m_vNextPosition;
		private UnityEngine.Quaternion	m_qPrevRotation;
		private UnityEngine.Quaternion	m_qNextRotation;
		/// <summary>
		/// Time since the last target change, kept within one cycle.
		/// </summary>
		private float				m_FreqTime;
		/// <summary>
		/// Time spent in the current envelope state, reset to 0 on each state change.
		/// </summary>
		private float				m_ShakeTime;
		private EState				m_eState;

		//----- method -----
		public CShakeHandler ()
		{
			m_Params			= new CCameraShakeParams();
			m_CycleTime			= 0f;
			m_LastShakeTime		= 0f;
			m_vPrevPosition		= UnityEngine.Vector3.zero;
			m_vNextPosition		= UnityEngine.Vector3.zero;
			m_qPrevRotation		= UnityEngine.Quaternion.identity;
			m_qNextRotation		= UnityEngine.Quaternion.identity;
			m_FreqTime			= 0f;
			m_ShakeTime			= -1f;
			m_eState			= EState.None;
		}

		public EState State { get{ return m_eState; } }
		public float LastShakeTime { get{ return m_LastShakeTime; } }

		public void Shake (ICameraShakeParams i_Params, float i_Scale = 1f )
		{
			// On a null or all-zero request, the method returns before touching the handler, so
			// its current shake keeps running.
			if( i_Params == null ){ return; }
			m_Params.CopyFrom( i_Params );
			m_Params.positionXMagnitude *= i_Scale;
			m_Params.positionYMagnitude *= i_Scale;
			m_Params.positionZMagnitude *= i_Scale;
			m_Params.rotationXMagnitude *= i_Scale;
			m_Params.rotationYMagnitude *= i_Scale;
			m_Params.rotationZMagnitude *= i_Scale;
			m_Params.Normalize();
			if( m_Params.positionXMagnitude <= 0f 
			 && m_Params.positionYMagnitude <= 0f 
			 && m_Params.positionZMagnitude <= 0f 
			 && m_Params.rotationXMagnitude <= 0f 
			 && m_Params.rotationYMagnitude <= 0f 
			 && m_Params.rotationZMagnitude <= 0f ) {
				return;
			}
			if( 0f < m_Params.frequency ) {
				m_CycleTime = 1f / m_Params.frequency;
			} else {
				m_CycleTime = 0f;
			}
			m_vPrevPosition		= UnityEngine.Vector3.zero;
			m_vNextPosition		= UnityEngine.Vector3.zero;
			m_qPrevRotation		= UnityEngine.Quaternion.identity;
			m_qNextRotation		= UnityEngine.Quaternion.identity;
			// Starting one full cycle in forces a new target on the first Update.
			m_FreqTime			= m_CycleTime;
			m_ShakeTime			= 0f;
			if( 0f < m_Params.attackTime ) {
				m_eState = EState.Attack;
			} else
			if( m_Params.sustainTime != 0f ) {
				m_eState = EState.Sustain;
			} else
			if( 0f < m_Params.releaseTime ) {
				m_eState = EState.Release;
			} else {
				m_eState = EState.None;
			}
			m_LastShakeTime = UnityEngine.Time.time;
		}
		public void Stop ()
		{
			m_ShakeTime = 0f;
			m_eState = EState.None;
		}

		private static float RatioToWaveShapeValue( float i_Ratio, ECameraShakeWaveShape i_eWaveShape )
		{
			if( i_eWaveShape == ECameraShakeWaveShape.Sine ) {
				// Eases the ratio with a half cosine. For example, 0.5 gives 1 - (cos(π/2)·0.5 +
				// 0.5) = 0.5, while 0 gives 0 and 1 gives 1.
				return 1f - (UnityEngine.Mathf.Cos( UnityEngine.Mathf.PI * i_Ratio ) * 0.5f + 0.5f);
			} else
			if( i_eWaveShape == ECameraShakeWaveShape.Square ) {
				// Square jumps straight to the new target with no blend.
				return 1f;
			}
			// Triangle
			return i_Ratio;
		}

		//! UnityEngine.Quaternion.identity = ゆれなし
		public void Update( out UnityEngine.Vector3 o_vPosition, out UnityEngine.Quaternion o_qRotation )
		{
			if( m_eState == EState.None ) {
				o_vPosition = UnityEngine.Vector3.zero;
				o_qRotation = UnityEngine.Quaternion.identity;
				return;
			}
			// Example: at frequency 10, the cycle is 0.1 s. With FreqTime at 0.12, it wraps to
			// 0.02 and a new target is picked.
			m_FreqTime += UnityEngine.Time.deltaTime;
			if( m_CycleTime <= m_FreqTime ) {
				if( 0f < m_CycleTime ) {
					m_FreqTime = UnityEngine.Mathf.Repeat( m_FreqTime, m_CycleTime );
				}
				if( 0f < m_Params.positionXMagnitude 
				 || 0f < m_Params.positionYMagnitude 
				 || 0f < m_Params.positionZMagnitude ) {
					// The old target becomes the blend start, so motion is continuous from one
					// cycle to the next.
					m_vPrevPosition = m_vNextPosition;
					m_vNextPosition.x = (UnityEngine.Random.value * 2f - 1f) * m_Params.positionXMagnitude;
					m_vNextPosition.y = (UnityEngine.Random.value * 2f - 1f) * m_Params.positionYMagnitude;
					m_vNextPosition.z = (UnityEngine.Random.value * 2f - 1f) * m_Params.positionZMagnitude;
				}
				if( 0f < m_Params.rotationXMagnitude 
				 || 0f < m_Params.rotationYMagnitude 
				 || 0f < m_Params.rotationZMagnitude ) {
					float	rx = (UnityEngine.Random.value * 2f - 1f) * m_Params.rotationXMagnitude;
					float	ry = (UnityEngine.Random.value * 2f - 1f) * m_Params.rotationYMagnitude;
					float	rz = (UnityEngine.Random.value * 2f - 1f) * m_Params.rotationZMagnitude;
					m_qPrevRotation = m_qNextRotation;
					m_qNextRotation = UnityEngine.Quaternion.Euler( rx, ry, rz );
				}
			}
			// With a zero cycle, the ratio is 1, so the new target is used at once.
			float	a = (0f < m_CycleTime)
					  ? UnityEngine.Mathf.Clamp01( m_FreqTime / m_CycleTime )
					  : 1f;
			a = RatioToWaveShapeValue( a, m_Params.eWaveShape );
			UnityEngine.Vector3		vPos = UnityEngine.Vector3.Lerp( m_vPrevPosition, m_vNextPosition, a );
			UnityEngine.Quaternion	qRot = UnityEngine.Quaternion.Slerp( m_qPrevRotation, m_qNextRotation, a );
			float	value = 0f;
			m_ShakeTime += UnityEngine.Time.deltaTime;
			switch( m_eState ) {
			case EState.Attack:
				value = (0f < m_Params.attackTime)
					  ? UnityEngine.Mathf.Clamp01( m_ShakeTime / m_Params.attackTime )
					  : 1f;
				if( m_Params.attackTime <= m_ShakeTime ) {
					m_ShakeTime = 0f;
					if( m_Params.sustainTime != 0f ) {
						m_eState = EState.Sustain;
					} else
					if( 0f < m_Params.releaseTime ) {
						m_eState = EState.Release;
					} else {
						m_eState = EState.None;
					}
				}
				break;
			case EState.Sustain:
				value = 1f;
				// A negative sustainTime never meets the first test, so Sustain lasts until Stop
				// or another Shake.
				if( 0f <= m_Params.sustainTime && m_Params.sustainTime <= m_ShakeTime ) {
					m_ShakeTime = 0f;
					if( 0f < m_Params.releaseTime ) {
						m_eState = EState.Release;
					} else {
						m_eState = EState.None;
					}
				}
				break;
			case EState.Release:
				// Example: releaseTime 0.5 and ShakeTime 0.25 give 1 - 0.5 = 0.5 of full strength.
				value = (0f < m_Params.releaseTime)
					  ? 1f - UnityEngine.Mathf.Clamp01( m_ShakeTime / m_Params.releaseTime )
					  : 0f;
				if( m_Params.releaseTime <= m_ShakeTime ) {
					m_ShakeTime = 0f;
					m_eState = EState.None;
				}
				break;
			}
			// Envelope value 0 yields zero offset and identity rotation, and 1 yields the full
			// blended shake.
			o_vPosition = vPos * value;
			o_qRotation = UnityEngine.Quaternion.Slerp( UnityEngine.Quaternion.identity, qRot, value );
		}
	}

	/// <summary>
	/// Caps simultaneous shakes. A fifth Shake while four are active replaces the one with the
	/// oldest start time.
	/// </summary>
	private const int MaxShakeCount = 4;
	private CShakeHandler[] m_aHandlers;

	//----- method -----
	public CCameraModifier_Shake ()
	{
		m_aHandlers = new CShakeHandler[MaxShakeCount];
		for( int i = 0; i < MaxShakeCount; ++i ) {
			m_aHandlers[i] = new CShakeHandler();
		}
	}

	private CShakeHandler GetEmptyShakeHandler ()
	{
		float			last_time = float.MaxValue;
		CShakeHandler	last_handler	= null;

		for( int i = 0; i < MaxShakeCount; ++i ) {
			var	handler = m_aHandlers[i];
			if( handler.State == CShakeHandler.EState.None ) {
				// とりあえず、Noneなら使用中では無い為
				return handler;
			}
			// Strict less-than keeps the earliest index when start times are equal.
			if( handler.LastShakeTime < last_time ) {
				// 最大数を超えた場合の為に最後にシェイクした時間の最も古いシェイクを記録しておく
				last_time		= handler.LastShakeTime;
				last_handler	= handler;
			}
		}
		// 全部使用中のため、もっとも古いハンドラーを再利用
		return last_handler;
	}

	public void Shake( ICameraShakeParams i_Params, float i_Scale = 1f )
	{
		var	handler = GetEmptyShakeHandler();
		handler.Shake( i_Params, i_Scale );
	}

	public override void OnModifyCameraTransform( CCameraTransform io_Transform )
	{
		UnityEngine.Vector3    vTotalPosition = UnityEngine.Vector3.zero;
		UnityEngine.Quaternion qTotalRotation = UnityEngine.Quaternion.identity;
		// Idle handlers return zero offset and identity rotation, so summing over all four is
		// harmless.
		foreach( var handler in m_aHandlers ) {
			UnityEngine.Vector3		vPos;
			UnityEngine.Quaternion	qRot;
			handler.Update( out vPos, out qRot );
			vTotalPosition += vPos;
			qTotalRotation *= qRot;
		}
		// The position offset is rotated into camera space using the rotation from before this
		// frame's shake rotation is applied.
		io_Transform.Position += io_Transform.Rotation * vTotalPosition;
		io_Transform.Rotation *= qTotalRotation;
	}
}
