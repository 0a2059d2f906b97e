/*
 * Runs the gacha screen and keeps it loaded until m_NextScene is set, either to "home" by the home
 * button or to the previous scene by the browser back button. Static helpers find the
 * CGacha_Execute component on the object named Main_Canvas and forward machine selection or result
 * effects to it. While an effect is playing, back is passed to that component instead of leaving.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class CGameInfo_Gacha : AGameInfoOutGame
{
	[SerializeField]
	private Button m_HomeButton;
	
	private string m_NextScene = null;

	protected override void Awake()
	{
		base.Awake ();
	}

	protected override void Start()
	{
		base.Start();
		m_HomeButton.onClick.AddListener (() => {
			m_NextScene = "home";
		});

		// Null keeps MatchInProgressCoroutine waiting until the home button or back sets a scene.
		m_NextScene = null;
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	protected override List<string> SetupNextLoadScene()
	{
		var scenes = new List<string>( 2 );
		scenes.Add( m_NextScene );
		return scenes;
	}
	
	protected override IEnumerator MatchInProgressCoroutine()
	{
		while( m_NextScene == null ){
			yield return null;
		}
	}

	public static void CallGachaExecute(CGacha_ListUnit unit)
	{
		GameObject go = GameObject.Find ("Main_Canvas");
		if (!go) {
			return;
		}
		var exe = go.GetComponent<CGacha_Execute> ();
		if (exe) {
			exe.OnSelectMachine ( unit, true);
		}
	}

	/// <summary>
	/// The callback receives false when the canvas or the component is missing; otherwise
	/// CGacha_Execute decides when to call it and with what.
	/// </summary>
	public static void CallGachaResultEffect(List<Hashtable> list, Action<bool> callback)
	{
		GameObject go = GameObject.Find ("Main_Canvas");
		if (!go) {
			callback(false);
			return;
		}

		var exe = go.GetComponent<CGacha_Execute> ();
		if (!exe) {
			callback( false );
			return;
		}

		exe.CallGachaResultEffect (list, callback);
	}

	/// <summary>
	/// ブラウザの戻るボタン時に呼ばれる
	/// </summary>
	public void OnBackScene()
	{
		GameObject go = GameObject.Find ("Main_Canvas");
		if (go) {
			var exe = go.GetComponent<CGacha_Execute> ();
			if( exe != null && exe.IsEffecting() ){
				exe.OnBack ();
				return;
			}
		}

		m_NextScene = GetLastScene();
	}
}
