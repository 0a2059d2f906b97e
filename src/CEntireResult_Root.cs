/*
 * Drives the ending result screen. Awake shows the fill mask, and ResultStart hides it, picks the
 * versus or story frame from the result Hashtable, hides the buttons and starts the Sequense
 * coroutine. The coroutine plays frame animation 0 and waits for it, shows win/lose with a
 * particle and sound effect, then plays animation 1 and waits again. At the end it shows the
 * buttons and sets the flag that IsStartTimer reports.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 全体リザルトのルート情報
/// </summary>
public class CEntireResult_Root : MonoBehaviour
{
	[SerializeField]
	private GameObject m_FillMask=null;

	[SerializeField]
	private	CEntireResult_BaseFrame	m_Versus=null;
	
	[SerializeField]
	private	CEntireResult_BaseFrame	m_Story=null;
	
	[SerializeField]
	private CEntireResult_Particle	m_Particle=null;

	[SerializeField]
	private	GameObject	m_Buttons=null;

	/// <summary>
	/// シーケンスが終了したか
	/// </summary>
	protected bool	m_SequenceFinish=false;

	/// <summary>
	/// ルートを初期化する
	/// </summary>
	public void Awake()
	{
		m_FillMask.gameObject.SetActive(true);
	}

	/// <summary>
	/// リザルトを開始する
	/// </summary>
	public void ResultStart(Hashtable resultData)
	{
		m_FillMask.gameObject.SetActive(false);

		//対戦かどうかと勝敗を取得
		bool isVersus=( resultData.ContainsKey("versus") );
		// The stored value must be a boxed int or the cast throws; a missing key gives 0, which
		// later plays no particle in either mode.
		int ownerWin = ( resultData.ContainsKey("ownerWin") ? (int)resultData["ownerWin"] : 0 );

		//ストーリーか対人か
		if(isVersus)
		{
			// 対戦リザルトを行う
			if( m_Versus != null )	m_Versus.Activate( resultData );
			// ストーリーリザルトは消す
			if( m_Story != null )	m_Story.Inactivate();
		} else {
			// 対戦リザルトは消す
			if( m_Versus != null )	m_Versus.Inactivate();
			// ストーリーリザルトを行う
			if( m_Story != null )	m_Story.Activate( resultData );
		}

		//ボタンを押して進ませるための準備
		if( m_Buttons != null ) {
			// Buttons stay hidden until the coroutine re-enables them at its end, so the player
			// cannot advance mid-animation.
			m_Buttons.gameObject.SetActive(false);
		}
		StartCoroutine( Sequense( isVersus, ownerWin ) );
	}

	/// <summary>
	/// シーケンス実行
	/// </summary>
	/// <returns></returns>
	protected IEnumerator Sequense( bool versus, int ownerWin )
	{
		// フレーム情報はアクティブになっているほう
		CEntireResult_BaseFrame	currentFrame = ( versus ? m_Versus : m_Story );

		// Reset so IsStartTimer reads false again whenever a new result starts.
		m_SequenceFinish = false;

		// GETしてサイズや変位を変化していく
		if( currentFrame != null )	currentFrame.Play(0);
		// The yield comes before the check, so Play(0) always gets at least one frame; with a null
		// frame the loop exits after that single frame.
		while( true ) {
			yield return null;
			if( ( currentFrame != null ) && currentFrame.IsPlaying() )	continue;
			break;
		}

		// 勝敗を表示
		if( currentFrame != null )	currentFrame.ShowWinLose( ownerWin );
		// Particle choice by sign: in versus, 1 gives WIN8PLAYER, -1 gives WIN8ENEMY and 0 gives
		// none; in story, only a positive value plays WIN4PLAYER.
		if( m_Particle != null )
		{
			// 対戦リザルトの場合
			if( versus ) {
				if( ownerWin > 0 ) {
					m_Particle.Play( CEntireResult_Particle.EParticleType.WIN8PLAYER );
				} else if( ownerWin < 0 ) {
					m_Particle.Play( CEntireResult_Particle.EParticleType.WIN8ENEMY );
				}
			} else {
				if( ownerWin > 0 ) {
					m_Particle.Play( CEntireResult_Particle.EParticleType.WIN4PLAYER );
				}
			}
		}

		//	SE
		CMonoSingleton<CAdxManager>.Instance.PlaySE( 10036, null, null );

		if( currentFrame != null )	currentFrame.Play(1);
		while( true ) {
			yield return null;
			if( ( currentFrame != null ) && currentFrame.IsPlaying() )	continue;
			break;
		}

		if( m_Buttons != null ) {
			m_Buttons.gameObject.SetActive(true);
		}

		m_SequenceFinish = true;
	}

	/// <summary>
	/// リザルトタイマー開始
	/// </summary>
	public bool IsStartTimer()
	{
		// True only after both animation phases have finished and the buttons are shown.
		return m_SequenceFinish;
	}
}
