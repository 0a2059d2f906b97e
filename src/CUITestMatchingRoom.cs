/*
 * Drives a test matching room panel with a title, a countdown, start and back buttons, and a list
 * of player slots. Slots are addressed by an index that interleaves the two teams.
 * CalcUserInfoListIndex computes that index and GetUserInfoUI checks it against the list, so every
 * per-slot setter silently ignores an out-of-range index. Awake wires the start button to request
 * the ReadyToStart state and the back button to leave the room, both through the current game
 * info.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUITestMatchingRoom : CMonoBehaviour
{
	//========================================================================
	// 変数
	//========================================================================
	[SerializeField] private Text m_TitleText;
	[SerializeField] private Text m_TimeText;
	[SerializeField] private Button m_StartButton;
	[SerializeField] private Button m_BackButton;
	/// <summary>
	/// Slot order interleaves the teams: even indices belong to team 0 and odd ones to team 1.
	/// </summary>
	[SerializeField] private List<CUITestMatchingUserInfo> m_UserInfoList;

	//========================================================================
	// プロパティ
	//========================================================================
	public bool IsVisibleStartButton
	{
		// activeSelf is read, so a button whose parent is hidden can still report as visible; a
		// missing button reports false.
		get { return (m_StartButton != null) && m_StartButton.gameObject.activeSelf; }
		set { if (m_StartButton != null) { m_StartButton.gameObject.SetActive(value); } }
	}

	public bool IsVisibleBackButton
	{
		get { return (m_BackButton != null) && m_BackButton.gameObject.activeSelf; }
		set { if (m_BackButton != null) { m_BackButton.gameObject.SetActive(value); } }
	}

	//========================================================================
	// 関数
	//========================================================================
	public void SetTitle(string i_Title)
	{
		if (m_TitleText == null) {
			return;
		}

		m_TitleText.text = i_Title;
	}

	public void SetTime(float i_Time)
	{
		if (m_TimeText == null) {
			return;
		}

		if (0 <= i_Time) {
			// Rounded up so the display reaches 0 only at the end: 2.1 shows "3" and 0 shows "0",
			// while a negative time blanks the text.
			int sec = Mathf.CeilToInt(i_Time);
			m_TimeText.text = sec.ToString();
		} else {
			m_TimeText.text = string.Empty;
		}
	}

	static public int CalcUserInfoListIndex(int i_TeamId, int i_TeamPlayerIndex)
	{
		if (i_TeamId < 0 || 1 < i_TeamId) {
			return -1;
		}
		if (i_TeamPlayerIndex < 0) {
			return -1;
		}

		// Team 0 takes even slots and team 1 odd ones, so team 1, player 2 gives 5. Only negative
		// player indices are rejected here; results that are too large are caught by
		// GetUserInfoUI.
		return (i_TeamPlayerIndex * 2) + i_TeamId;
	}

	public int GetUserInfoCount(bool i_bVisibleOnly = false)
	{
		// Counts only the slots whose GameObject is active.
		if (i_bVisibleOnly) {
			int count = 0;
			foreach (CUITestMatchingUserInfo userInfo in m_UserInfoList) {
				if (userInfo.IsVisible) {
					++count;
				}
			}
			return count;
		}

		return m_UserInfoList.Count;
	}

	private CUITestMatchingUserInfo GetUserInfoUI(int i_Index)
	{
		// Negative indices, including the -1 from CalcUserInfoListIndex, and indices past the end
		// return null.
		if (i_Index < 0 || m_UserInfoList.Count <= i_Index) {
			return null;
		}

		return m_UserInfoList[i_Index];
	}

	public void SetUserInfoVisible(int i_Index, bool i_bVisible)
	{
		CUITestMatchingUserInfo userInfo = GetUserInfoUI(i_Index);
		if (userInfo == null) {
			return;
		}

		userInfo.IsVisible = i_bVisible;
	}

	public void SetUserInfoDisplayMode(int i_Index, CUITestMatchingUserInfo.EDisplayMode i_eMode)
	{
		CUITestMatchingUserInfo userInfo = GetUserInfoUI(i_Index);
		if (userInfo == null) {
			return;
		}

		userInfo.DisplayMode = i_eMode;
	}

	[SerializeField] private List<CUITestMatchingUserInfo> m_UserInfoList0;
	[SerializeField] private List<CUITestMatchingUserInfo> m_UserInfoList1;

	public void SetURD(int i_Index, IUserReplicationData i_URD)
	{
		CUITestMatchingUserInfo userInfo = GetUserInfoUI(i_Index);
		if (userInfo == null) {
			return;
		}

		userInfo.SetURD(i_URD);
	}

	//------------------------------------------------------------------
	// ボタン通知
	//------------------------------------------------------------------
	private void SetReadyToStart()
	{
		CGameInfo_TestMatchingRoom gameInfo = AGameInfo.Current as CGameInfo_TestMatchingRoom;
		if (gameInfo == null) {
			return;
		}

		// Only the server sends the state, to every target; on a client, or when the current game
		// info is another type, the click has no effect.
		if (CMonoSingleton<CNetworkManager>.Instance.IsServer) {
			gameInfo.GRI_MR.SetMatchingRoomState(ENetTargets.All, EMatchingRoomState.ReadyToStart);
		}
	}

	private void GotoInGame()
	{
		CGameInfo_TestMatchingRoom gameInfo = AGameInfo.Current as CGameInfo_TestMatchingRoom;
		if (gameInfo == null) {
			return;
		}

		gameInfo.GotoInGame();
	}

	private void GotoPrevScene()
	{
		CGameInfo_TestMatchingRoom gameInfo = AGameInfo.Current as CGameInfo_TestMatchingRoom;
		if (gameInfo == null) {
			return;
		}

		gameInfo.GotoPrevScene();
	}

	//------------------------------------------------------------------
	// コールバック
	//------------------------------------------------------------------
	protected override void Awake()
	{
		// base.Awake runs before the listeners are added, and missing buttons are skipped.
		base.Awake();

		if (m_StartButton != null) {
			m_StartButton.onClick.AddListener(SetReadyToStart);
		}

		if (m_BackButton != null) {
			m_BackButton.onClick.AddListener(GotoPrevScene);
		}
	}

	protected virtual void Start()
	{
	}
}
