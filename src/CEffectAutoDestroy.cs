/*
 * Destroys its GameObject either after a fixed delay counted in Update or, by default, once the
 * ParticleSystem found in Start is no longer alive.
 */
using UnityEngine;

/// <summary>
/// 自動消去パーティクル
/// </summary>
public class CEffectAutoDestroy : CMonoBehaviour
{
	#region MonoBehaviour

	protected virtual void Start()
	{
		this.m_ParticleSystem = this.GetComponent<ParticleSystem>();
		if( null == this.m_ParticleSystem ) {//相応しくないオブジェクトに付与した場合は自己消去
			Destroy( this );
		}
	}

	protected virtual void Update()
	{
		if( 0f <= this.m_DestroyTime ) {
			this.m_Time += Time.deltaTime;
			if( this.m_DestroyTime <= this.m_Time ) {
				Destroy( this.gameObject );
			}
		} else if( false == this.m_ParticleSystem.IsAlive() ) {
			Destroy( this.gameObject );
		}
	}

	#endregion MonoBehaviour


	private ParticleSystem m_ParticleSystem = null;
	private float m_Time = 0f;
	/// <summary>
	/// Zero or more selects the timer path; the default negative value selects the IsAlive check.
	/// </summary>
	private float m_DestroyTime = -1f;
	public float DestroyTime{
		get{ return this.m_DestroyTime; }
		set{ this.m_DestroyTime = value; }
	}
}
