/*
 * Fills one player row on the result screen from a Hashtable of stats, and turns off the invite
 * button for players already in a clan or below level 4. Each widget is written only when it is
 * assigned and its key is present, so partial data leaves the other widgets as they were.
 * Inactivate hides every widget of a row that has no player to show.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class CInvitedClanFromResult_PlayerUnit 
{
	/// <summary>
	/// Comes from the "playerid" entry and is 0 when that key is absent.
	/// </summary>
	public long PlayerID { get; protected set; }

	[SerializeField]
	private Image m_PlayerImage;
	[SerializeField]
	private Text m_PlayerName;
	[SerializeField]
	private Text m_KillNumber;
	[SerializeField]
	private Text m_DeathNumber;
	[SerializeField]
	private Text m_ContinueKillNumber;
	[SerializeField]
	private Text m_HeadshotNumber;
	[SerializeField]
	private Text m_BreakNumber;
	[SerializeField]
	private Text m_ScoreNumber;
	[SerializeField]
	private Text m_WinNumber;
	[SerializeField]
	private Text m_LoseNumber;

	/// <summary>
	/// Only Inactivate touches these extra objects; Set never shows or changes them.
	/// </summary>
	[SerializeField]
	private GameObject[] m_Etc = new GameObject[1];

	[SerializeField]
	private Button m_InviteButton;
	[SerializeField]
	private Text m_ButtonText;

	/// <summary>
	/// Reads the name back from the text widget, so it holds the last "name" given to Set. It is
	/// empty when no name widget is assigned.
	/// </summary>
	public string PlayerName
	{
		get { return m_PlayerName != null ? m_PlayerName.text : string.Empty; }
	}

	public void Set(Hashtable data)
	{
		// The entry is unboxed straight to long, so it must be stored as a boxed long; a boxed int
		// throws InvalidCastException.
		PlayerID = data.ContainsKey("playerid") ? (long)data["playerid"] : 0;

		if(m_PlayerImage != null && data.ContainsKey("sprite")) 
		{
			Sprite sprite = data["sprite"] as Sprite;
			// Sizes the image to the sprite's pixel rect, so a 256x512 sprite gives a sizeDelta of
			// 256x512.
			RectTransform rect = m_PlayerImage.gameObject.GetComponent<RectTransform>();
			rect.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
			m_PlayerImage.sprite = sprite;
		}

		if(m_PlayerName != null && data.ContainsKey("name"))
		{
			m_PlayerName.text = data["name"].ToString();
		}
		if(m_KillNumber != null && data.ContainsKey("kill"))
		{
			m_KillNumber.text = data["kill"].ToString();
		}
		if(m_DeathNumber != null && data.ContainsKey("death"))
		{
			m_DeathNumber.text = data["death"].ToString();
		}
		if(m_ContinueKillNumber != null && data.ContainsKey("continue"))
		{
			m_ContinueKillNumber.text = data["continue"].ToString();
		}
		if(m_HeadshotNumber != null && data.ContainsKey("headshot"))
		{
			m_HeadshotNumber.text = data["headshot"].ToString();
		}
		if(m_BreakNumber != null && data.ContainsKey("break"))
		{
			m_BreakNumber.text = data["break"].ToString();
		}
		if(m_ScoreNumber != null && data.ContainsKey("score"))
		{
			m_ScoreNumber.text = data["score"].ToString();
		}
		if(m_WinNumber != null && data.ContainsKey("win"))
		{
			m_WinNumber.text = data["win"].ToString();
		}
		if(m_LoseNumber != null && data.ContainsKey("lose"))
		{
			m_LoseNumber.text = data["lose"].ToString();
		}

        if (m_InviteButton != null && data.ContainsKey("isjoinclan"))
        {
            // Parses the value's string form, so a boxed bool and text such as "True" or "false"
            // both work; any other text throws FormatException.
            bool isJoinClan = bool.Parse(data["isjoinclan"].ToString());

            if (isJoinClan == true)
            {
                m_InviteButton.interactable = false;

                m_ButtonText.ValidAction((Text txt) =>
                {
                    txt.text = "クラン所属済";
                });
            }
        }
        
		// This check runs after the clan check, so a player who is in a clan and also below level
		// 4 ends up with the level label on the button.
		if(m_InviteButton != null && data.ContainsKey("level"))
		{
			int level = int.Parse(data["level"].ToString());

			// Levels 0 to 3 disable the button. Level 4 and above leave it as it was.
			if(level < 4)
			{
				m_InviteButton.interactable = false;

				m_ButtonText.ValidAction((Text txt) =>
				{
                    txt.text = "レベル不足";
				});
			}
		}
		
	}

	public void Inactivate()
	{
		if(m_PlayerImage != null) m_PlayerImage.gameObject.SetActive(false);
		if(m_PlayerName != null) m_PlayerName.gameObject.SetActive(false);
		if(m_KillNumber != null) m_KillNumber.gameObject.SetActive(false);
		if(m_DeathNumber != null) m_DeathNumber.gameObject.SetActive(false);
		if(m_ContinueKillNumber != null) m_ContinueKillNumber.gameObject.SetActive(false);
		if(m_HeadshotNumber != null) m_HeadshotNumber.gameObject.SetActive(false);
		if(m_BreakNumber != null) m_BreakNumber.gameObject.SetActive(false);
		if(m_ScoreNumber != null) m_ScoreNumber.gameObject.SetActive(false);
		if(m_WinNumber != null) m_WinNumber.gameObject.SetActive(false);
		if(m_LoseNumber != null) m_LoseNumber.gameObject.SetActive(false);

		// The entries are GameObjects, so .gameObject here is the entry itself.
		for(int i = 0; i < m_Etc.Length; ++i) 
		{
			if(m_Etc[i] != null) m_Etc[i].gameObject.SetActive (false);
		}
	}
}
