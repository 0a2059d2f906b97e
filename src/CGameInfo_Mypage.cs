/*
 * Wires the my-page UI on start. The back button only records the Home state. The page data for
 * the current user is fetched, and when the callback arrives it is copied into the UI, loaded and
 * shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// マイページのゲーム管理を担当するクラス
/// </summary>
public class CGameInfo_Mypage : MonoBehaviour
{
	/// <summary>
	/// 状態
	/// </summary>
	public enum eState
	{
		// なし
		None = -1,
		// ホーム
		Home,
		// クラン
		Clan
	}

	[SerializeField]
	private CUI_MyPage m_UI;
	private CUITutorialAdventure m_TutoAdv = null;

	// 現在の状態
	private eState m_eState = eState.None;

	/// <summary>
	/// 開始処理
	/// </summary>
	protected void Start()
	{
		SetButtonInit();
	}

	/// <summary>
	/// ボタンの初期化処理
	/// </summary>
	private void SetButtonInit()
	{
		if (m_UI != null)
		{
			m_UI.OnClick_BackButtonAction = SelectHome;
			m_UI.SetTextBlank(false);

			long l_UserId = CNetworkManager.GetLongUserId(CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId);

			// The UI object is activated only inside this callback, so it keeps its earlier active
			// state until the data has arrived.
			m_UI.GetRefData(l_UserId, setData =>
			{
				m_UI.m_MyPageData = setData.m_MyPageData;
				m_UI.m_UserClanData = setData.m_UserClanData;
				m_UI.LoadData(true);
				m_UI.gameObject.SetActive(true);
			});

			m_UI.DispMyInfo = true;
		}
	}

	/// <summary>
	/// ホームが押された時に呼ばれる
	/// </summary>
	private void SelectHome()
	{
		Debug.Log("ホーム");
		m_eState = eState.Home;
	}
}
