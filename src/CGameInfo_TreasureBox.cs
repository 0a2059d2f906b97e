/*
 * Keeps the treasure-box scene open until a destination is picked. The home or back handler sets
 * m_NextScene, MatchInProgressCoroutine ends once it is non-null, and SetupNextLoadScene returns
 * that one name as the scene list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CGameInfo_TreasureBox : AGameInfoOutGame {
	string m_NextScene;

    [SerializeField]
    private CUIFundagePanel m_UIFundagePanel;
    [SerializeField]
    private Button m_BackButton;

    [SerializeField]
	private TreasureBoxList m_TreasureBoxList;

	protected override List<string> SetupNextLoadScene()
	{
		List<string> nextScenes = new List<string>();
		nextScenes.Add( m_NextScene );

		return nextScenes;
	}

	protected override IEnumerator MatchInProgressCoroutine()
	{
		while(m_NextScene == null)
		{
			yield return null;
		}
	}

    private void OnHomeButtonClick()
    {
        // Home is ignored unless IsMatchInProgress is true, so m_NextScene stays null and the wait
        // goes on.
        if (!IsMatchInProgress)
            return;
        m_NextScene = "home";
    }

    public void OnBackScene()
    {
        m_NextScene = GetLastScene();
    }

    protected override void Awake()
    {
        base.Awake();
        if (m_UIFundagePanel != null)
        {
            m_UIFundagePanel.OnHomeButtonClick = OnHomeButtonClick;
        }
        if (m_BackButton != null)
        {
            m_BackButton.onClick.AddListener(() => { OnBackScene(); });
        }
    }
}
