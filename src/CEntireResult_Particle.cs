/*
 * Plays one of three victory particle effects: Start deactivates each assigned ParticleSystem, and
 * Play picks one by EParticleType, reactivates its GameObject and starts it.
 */
using UnityEngine;
 
/// <summary>
/// 全体リザルト パーティクル制御
/// </summary>
public class CEntireResult_Particle : MonoBehaviour
{
	public enum EParticleType
	{
		WIN8PLAYER = 0,
		WIN8ENEMY = 1,
		WIN4PLAYER = 2,
	}

	/// <summary>
	/// エフェクト再生
	/// </summary>
	/// <param name="type">エフェクトの種別</param>
	public void Play( EParticleType type )
	{
		ParticleSystem particle = null;
		// A value outside the three cases leaves particle null, so nothing plays.
		switch( type )
		{
		case EParticleType.WIN8PLAYER: particle = m_Win8Player; break;
		case EParticleType.WIN8ENEMY: particle = m_Win8Enemy; break;
		case EParticleType.WIN4PLAYER: particle = m_Win4Player; break;
		}

		if( particle != null )
		{
			// Reactivation is needed because Start switched the object off.
			particle.gameObject.SetActive( true );
			// パーティクルを再開します
			particle.Play();
		}
	}

	public void Start()
	{
		if( m_Win8Player != null )
		{
			m_Win8Player.gameObject.SetActive( false );
		}
		if( m_Win8Enemy != null )
		{
			m_Win8Enemy.gameObject.SetActive( false );
		}
		if( m_Win4Player != null )
		{
			m_Win4Player.gameObject.SetActive( false );
		}
	}
    
    /// <summary>
    /// 8人プレイヤー勝利パーティクル
    /// </summary>
    [SerializeField]
	private ParticleSystem m_Win8Player;

    /// <summary>
    /// 8人エネミー勝利パーティクル
    /// </summary>
    [SerializeField]
	private ParticleSystem m_Win8Enemy;

    /// <summary>
    /// 4人プレイヤー勝利パーティクル
    /// </summary>
    [SerializeField]
	private ParticleSystem m_Win4Player;
}
