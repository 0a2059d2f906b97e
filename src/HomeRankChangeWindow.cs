/*
 * Shows the previous and new rank, turns on the up or down marker and hooks the close button to
 * Close. Close hides the window and runs the stored callback once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ホームのランク変動通知: before and after rank; i_OnClose runs when the player closes it
/// </summary>
public class HomeRankChangeWindow : MonoBehaviour
{
	[SerializeField] private Text m_PrevRankText = null;
	[SerializeField] private Text m_AfterRankText = null;
	[SerializeField] private GameObject m_RankUpObject = null;
	[SerializeField] private GameObject m_RankDownObject = null;
	[SerializeField] private Button m_CloseButton = null;

	private Action m_OnClose;

	public void OpenHomeRankChangeWindow( int i_PrevRank, int i_AfterRank, Action i_OnClose )
	{
		m_OnClose = i_OnClose;
		gameObject.SetActive( true );
		if( m_PrevRankText != null ) m_PrevRankText.text = i_PrevRank.ToString();
		if( m_AfterRankText != null ) m_AfterRankText.text = i_AfterRank.ToString();
		// Equal ranks show neither marker.
		if( m_RankUpObject != null ) m_RankUpObject.SetActive( i_PrevRank < i_AfterRank );
		if( m_RankDownObject != null ) m_RankDownObject.SetActive( i_AfterRank < i_PrevRank );
		if( m_CloseButton != null )
		{
			// Clearing first keeps a reopened window from stacking extra Close handlers on the
			// button.
			m_CloseButton.onClick.RemoveAllListeners();
			m_CloseButton.onClick.AddListener( Close );
		}
	}

	public void Close()
	{
		gameObject.SetActive( false );
		// The callback is taken and cleared before it runs, so a second Close does nothing, and a
		// callback that reopens the window keeps the new callback it sets.
		Action callback = m_OnClose;
		m_OnClose = null;
		if( callback != null ) callback();
	}
}
