/*
 * Displays one player slot of a matching room. The public setters only store values in fields,
 * except SetTeamId, which colors the user id text at once. Update then writes to the Text
 * components every frame according to the display mode, so stored values appear only in UserInfo
 * mode. SetURD fills all fields from replication data, looking names up in the resource database.
 * Awake sizes the weapon name list to match the weapon Text list, so SetWeaponName and SetURD need
 * Awake to have run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUITestMatchingUserInfo : CMonoBehaviour
{
	public enum EDisplayMode
	{
		UserInfo,
		WaitingForPlayer,
		Bot,
	}

	//========================================================================
	// 変数
	//========================================================================
	[SerializeField] private Text m_UserIdText;
	[SerializeField] private Text m_UserNameText;
	[SerializeField] private Text m_CharaNameText;
	/// <summary>
	/// One Text per weapon slot; its count fixes the length of m_WeaponNameList.
	/// </summary>
	[SerializeField] private List<Text> m_WeaponNameTextList;

	private EDisplayMode m_eDisplayMode;
	private string m_UserId;
	private string m_UserName;
	private string m_CharaName;
	private List<string> m_WeaponNameList;

	//========================================================================
	// プロパティ
	//========================================================================
	public bool IsVisible
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}

	public EDisplayMode DisplayMode
	{
		get { return m_eDisplayMode; }
		// A change of mode takes effect on the next Update.
		set { m_eDisplayMode = value; }
	}

	//========================================================================
	// 関数
	//========================================================================
	private void SetUserIdDirect(string i_Id)
	{
		if (m_UserIdText == null) {
			return;
		}

		m_UserIdText.text = i_Id;
	}

	public void SetUserId(string i_Id)
	{
		m_UserId = i_Id;
	}

	private void SetUserNameDirect(string i_Name)
	{
		if (m_UserNameText == null) {
			return;
		}

		m_UserNameText.text = i_Name;
	}

	public void SetUserName(string i_Name)
	{
		m_UserName = i_Name;
	}

	public void SetTeamId(int i_TeamId)
	{
		if (m_UserIdText == null) {
			return;
		}

		// Team 0 colors the id blue and team 1 red; anything else, such as the -1 that SetURD
		// passes on null, gives white.
		if (i_TeamId == 0) {
			m_UserIdText.color = Color.blue;
		} else if (i_TeamId == 1) {
			m_UserIdText.color = Color.red;
		} else {
			m_UserIdText.color = Color.white;
		}
	}

	private void SetCharacterNameDirect(string i_Name)
	{
		if (m_CharaNameText == null) {
			return;
		}

		m_CharaNameText.text = i_Name;
	}

	public void SetCharacterName(string i_Name)
	{
		m_CharaName = i_Name;
	}

	private void SetWeaponNameDirect(int i_Slot, string i_Name)
	{
		// Slots outside the Text list, or with an unassigned Text, are ignored.
		if (i_Slot < 0 || m_WeaponNameTextList.Count <= i_Slot) {
			return;
		}

		Text weaponNameText = m_WeaponNameTextList[i_Slot];
		if (weaponNameText == null) {
			return;
		}

		weaponNameText.text = i_Name;
	}

	public void SetWeaponName(int i_Slot, string i_Name)
	{
		// Slots beyond the stored list are dropped, since the list never grows after Awake.
		if (i_Slot < 0 || m_WeaponNameList.Count <= i_Slot) {
			return;
		}

		m_WeaponNameList[i_Slot] = i_Name;
	}

	public void SetURD(IUserReplicationData i_Data)
	{
		// Null data clears every stored value and resets the id color to white.
		if (i_Data == null) {
			SetUserId(string.Empty);
			SetUserName(string.Empty);
			SetTeamId(-1);
			SetCharacterName(string.Empty);
			for (int i = 0; i < m_WeaponNameList.Count; ++i) {
				SetWeaponName(i, string.Empty);
			}
		} else {
			SUserId userId = i_Data.UserId;
			SetUserId(userId.ToString());
			SetUserName(i_Data.UserName);
			SetTeamId(i_Data.TeamId);

			ICharacterDef charaDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(i_Data.InstantiateData.CharacterId);
			// An unknown character id shows a placeholder name instead of an empty one.
			SetCharacterName((charaDef != null) ? charaDef.Name : "(不明)");

			for (int i = 0; i < m_WeaponNameList.Count; ++i) {
				Int32 weaponId;
				Int64 weaponInstanceId;
				EWeaponState eWeaponState;
				Int32 bulletId;
				float remainBulletRate;
				float rotButton;
				float rotEmitter;
				float rotMuzzle;
				float zLocalPosEmitter;
				float zLocalPosMuzzle;
				Int32 remainBulletNum;
				Int32 stackedBulletNum;
				float endTime;
				// Each slot index reads its weapon slot data, but only the weapon id is used, to
				// look up the name; an unknown id leaves the slot blank.
				i_Data.EquipmentData.GetWeaponSlotData(
					i,
					out weaponId,
					out weaponInstanceId,
					out eWeaponState,
					out bulletId,
					out remainBulletRate,
					out rotButton,
					out rotEmitter,
					out rotMuzzle,
					out zLocalPosEmitter,
					out zLocalPosMuzzle,
					out remainBulletNum,
					out stackedBulletNum,
					out endTime);

				IWeaponDef weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(weaponId);
				SetWeaponName(i, (weaponDef != null) ? weaponDef.Name : string.Empty);
			}
		}
	}

	//------------------------------------------------------------------
	// コールバック
	//------------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake();

		// A new slot starts in waiting mode and shows the animated waiting label until another
		// mode is set.
		m_eDisplayMode = EDisplayMode.WaitingForPlayer;

		m_WeaponNameList = new List<string>(m_WeaponNameTextList.Count);
		for (int i = 0; i < m_WeaponNameTextList.Count; ++i) {
			m_WeaponNameList.Add(string.Empty);
		}
	}

	protected virtual void Update()
	{
		switch (m_eDisplayMode) {
			case EDisplayMode.UserInfo:
				{
					// Stored values are rewritten every frame, so the setters may be called at any
					// time.
					SetUserIdDirect(m_UserId);
					SetUserNameDirect(m_UserName);
					SetCharacterNameDirect(m_CharaName);
					for (int i = 0; i < m_WeaponNameList.Count; ++i) {
						SetWeaponNameDirect(i, m_WeaponNameList[i]);
					}
				}
				break;

			case EDisplayMode.WaitingForPlayer:
				{
					SetUserIdDirect(string.Empty);
					string waitingText = "参加待ち";
					const float interval = 0.5f;
					const int max = 6;
					// dotCount runs from 0 to 5, stepping every half second, and the loop adds
					// dotCount + 1 dots. At Time.time 1.2, dotCount is 2 and three dots show; the
					// cycle repeats every 3 seconds.
					int dotCount = ((int)(Time.time / interval)) % max;
					for (int i = 0; i <= dotCount; ++i) {
						waitingText += ".";
					}
					SetUserNameDirect(waitingText);
					SetCharacterNameDirect(string.Empty);
					for (int i = 0; i < m_WeaponNameList.Count; ++i) {
						SetWeaponNameDirect(i, string.Empty);
					}
				}
				break;

			case EDisplayMode.Bot:
				{
					// Bot slots show only the fixed BOT name; stored user data is kept but not
					// shown.
					SetUserIdDirect(string.Empty);
					SetUserNameDirect("BOT");
					SetCharacterNameDirect(string.Empty);
					for (int i = 0; i < m_WeaponNameList.Count; ++i) {
						SetWeaponNameDirect(i, string.Empty);
					}
				}
				break;
		}
	}
}
