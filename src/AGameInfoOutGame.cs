/*
 * Drives offline scenes as a state machine running one coroutine at a time: StartStateCoroutine
 * queues the next state, and on the next Update the running state is stopped and the queued one
 * started. Passing null stops the current state right away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AGameInfoOutGame : AGameInfo
{
	private IEnumerator m_NextStateCoroutine = null;
	private Coroutine m_CurrentStateCoroutine = null;

	protected AGameInfoOutGame()
	{
	}

	public override bool IsOnlineGame { get { return false; } }

	protected override void Awake()
	{
		base.Awake();

		//	수직동기화를 사용하지 않는다.
		QualitySettings.vSyncCount = 0;
		// Without vsync, the frame rate is capped at 30.
		Application.targetFrameRate = 30;
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	protected override void AddEssentialComponents()
	{
	}

	protected void StartStateCoroutine( IEnumerator i_NewStateCoroutine )
	{
		//	State를 넘어갈 때 한프레임 쉬고 가도록 다음 State를 쌓는다.
		m_NextStateCoroutine = i_NewStateCoroutine;

		if ( m_NextStateCoroutine == null )
		{
			StopStateCoroutine();
		}
	}

	protected void StopStateCoroutine()
	{
		if ( m_CurrentStateCoroutine != null )
		{
			StopCoroutine( m_CurrentStateCoroutine ); 
			m_CurrentStateCoroutine = null;
		}
	}

	protected virtual void Update()
	{
		if ( m_NextStateCoroutine != null )
		{
			//	만약 새로운 상태로 넘어가야 한다면 코루틴을 시작한다.
			StopStateCoroutine();
			var stateCoroutine = m_NextStateCoroutine;
			m_NextStateCoroutine = null;
			// Starting here rather than in StartStateCoroutine means that when several requests
			// come in one frame, only the last one runs.
			m_CurrentStateCoroutine = StartCoroutine( stateCoroutine );
		}
	}
}
