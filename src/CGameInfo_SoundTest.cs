/*
 * Runs a sound-test scene in the out-game flow. On scene load it initialises the UI. The
 * match-in-progress coroutine then waits a frame at a time until the exit button sets a next
 * scene. "DebugHome" is the only scene queued to load next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CGameInfo_SoundTest : AGameInfoOutGame
{
	[SerializeField]
	private CUISoundTest m_UI = null;

	private ENextScene m_eNextScene = ENextScene.None;



	//Buttonã§åä½
	public void OnExitButtonClick()
	{
		// Clicks outside the match-in-progress phase are ignored.
		if(!IsMatchInProgress) return;

		m_eNextScene = ENextScene.Home;

		m_UI.Finish();
    }


	protected override void OnSceneLoaded()
	{
		//UI
		m_UI.Init();
    }

	protected override List<string> SetupNextLoadScene()
	{
		var nextSceneList = new List<string>();
		nextSceneList.Add("DebugHome");
		return nextSceneList;
	}

	protected override IEnumerator MatchInProgressCoroutine()
	{

		m_eNextScene = ENextScene.None;

		while (m_eNextScene == ENextScene.None)
		{
			yield return null;
		}
	}
	// Use this for initialization
	protected override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}

	private enum ENextScene
	{
		None,
		Home
	}
}
