/*
 * Shows a dedicated server's title, address, port, state and player list as labelled text lines;
 * each setter adds its own label prefix and does nothing when its Text is not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIMatchingRoomDS : CMonoBehaviour
{
	//========================================================================
	// 変数
	//========================================================================
	[SerializeField] private Text m_TitleText;
	[SerializeField] private Text m_IPAddrText;
	[SerializeField] private Text m_PortText;
	[SerializeField] private Text m_StateText;
	[SerializeField] private Text m_PlayersText;

	//========================================================================
	// 関数
	//========================================================================
	public void SetTitleText(string i_Text)
	{
		if (m_TitleText == null) {
			return;
		}

		m_TitleText.text = "DedicatedServer: " + i_Text;
	}

	public void SetIPAddrText(string i_Text)
	{
		if (m_IPAddrText == null) {
			return;
		}

		m_IPAddrText.text = "IPAddr: " + i_Text;
	}

	public void SetPortText(string i_Text)
	{
		if (m_PortText == null) {
			return;
		}

		// For example, SetPortText("7777") shows "Port: 7777".
		m_PortText.text = "Port: " + i_Text;
	}

	public void SetStateText(string i_Text)
	{
		if (m_StateText == null) {
			return;
		}

		m_StateText.text = "State: " + i_Text;
	}

	public void SetPlayersText(string i_Text)
	{
		if (m_PlayersText == null) {
			return;
		}

		// A null list clears the label entirely, heading included; otherwise the players start on
		// the line below the heading.
		if (i_Text == null) {
			m_PlayersText.text = string.Empty;
		} else {
			m_PlayersText.text = "Players:\n" + i_Text;
		}
	}
}
