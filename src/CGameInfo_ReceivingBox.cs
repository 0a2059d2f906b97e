/*
 * Holds the receiving box screen until the player leaves for home. The fundage panel's home button
 * and the back button both end in OnHomeButtonClick, which records Home only while
 * IsMatchInProgress is true. The coroutine clears the choice on entry and waits each frame until
 * it is set. SetupNextLoadScene returns the home scene for every value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CGameInfo_ReceivingBox : AGameInfoOutGame
{
	#region 定数, class, enum

	/// <summary>
	/// 次のシーンの種類
	/// </summary>
	private enum ENextScene
	{
		None,

		/// <summary>
		/// ホームに戻る
		/// </summary>
		Home,
	}
	#endregion

	[SerializeField]
	private CUIFundagePanel m_UIFundagePanel = null;

	// 次のシーン
	private ENextScene m_eNextScene;

	[SerializeField]
	private UnityEngine.UI.Button m_BackButton = null;

	/// <summary>
	/// ホームボタンを押したときに呼ばれる
	/// </summary>
	private void OnHomeButtonClick()
	{
		// 通信中じゃなかったらなにもしない
		if (!this.IsMatchInProgress)
		{
			return;
		}

		this.m_eNextScene = ENextScene.Home;
	}

	/// <summary>
	/// ロードするシーンを配列に追加して返す
	/// </summary>
	/// <returns></returns>
	protected override List<string> SetupNextLoadScene()
	{
		switch (this.m_eNextScene)
		{
			case ENextScene.Home:
				return new List<string>() { "home" };

			default:
				return new List<string>() { "home" };
		}
	}

	protected override IEnumerator MatchInProgressCoroutine()
	{
		this.m_eNextScene = ENextScene.None;

		while (this.m_eNextScene == ENextScene.None)
		{
			yield return null;
		}
	}
	protected override void Awake()
	{
		base.Awake();

		// Listeners are attached in Awake and guarded against unassigned references, so a missing
		// panel or button just leaves that route unwired.
		if(this.m_UIFundagePanel != null)
		{
			this.m_UIFundagePanel.OnHomeButtonClick = () => { this.OnHomeButtonClick(); };
		}

		if(this.m_BackButton != null)
		{
			this.m_BackButton.onClick.AddListener(() => {
				this.OnClick_Close();
			});
		}
	}

	public void OnClick_Close()
	{
		this.OnHomeButtonClick();
	}
}
