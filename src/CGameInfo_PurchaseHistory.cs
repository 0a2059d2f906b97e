/*
 * Holds the purchase history screen until a next scene is chosen. The coroutine resets the choice
 * to None, then waits each frame. The fundage panel's home button and the back-history action both
 * set Home, but only while IsMatchInProgress is true, so presses outside that window are ignored.
 * Every case of SetupNextLoadScene, the default included, loads the home scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CGameInfo_PurchaseHistory : AGameInfoOutGame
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

	[UnityEngine.SerializeField]
	private CUIFundagePanel m_UIFundagePanel = null;

	// 次のシーン
	private ENextScene m_eNextScene;

	[SerializeField]
	private UnityEngine.UI.Button m_BackButton = null;

    private CUITutorialAdventure m_TutoAdv = null;

	private CUIPurchaseHistory m_UI = null;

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
		// Clearing the choice here discards any value that was set before the coroutine began.
		this.m_eNextScene = ENextScene.None;

		while (this.m_eNextScene == ENextScene.None)
		{
			yield return null;
		}
	}
	protected override void Awake()
    {
        base.Awake();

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
	protected override void Start()
	{
		base.Start();
		// the back action leaves the screen, as the item box's does
		BackHistoryManager.Instance.AddAction(OnHomeButtonClick);
    }
	public void OnClick_Close()
	{
		// UIの取得
		if (m_UI == null)
		{
			// The CUIPurchaseHistory component on this object is looked up on first use and cached
			// in m_UI.
			m_UI = gameObject.GetComponent<CUIPurchaseHistory>();
		}
    }
}
