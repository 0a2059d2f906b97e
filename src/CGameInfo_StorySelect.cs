/*
 * Drives the story-select screen. Its coroutine switches networking to offline mode and plays the
 * menu music. It then waits until a button handler sets a next scene name, and fades out so the
 * base class can load the scene that SetupNextLoadScene returns. Starting a battle stores the
 * panel's story data but picks the scenario scene only when the story-action callback runs. The
 * party-list button picks matching at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CGameInfo_StorySelect : AGameInfoOutGame
{
	public static SelectStoryMode m_SelectMode;

	[SerializeField]
	private Button m_EnterButton;

	public CGameInfo_StorySelect()
	{
	}

	public void OnClickBattleStart(SelectStoryDetailPanel panel)
	{
		// Kept in a field so the chosen story's data outlives the panel that supplied it.
		OpenStoryListData = panel.NowOpenStoryListData;

		IStoryDef storyDef = OpenStoryListData.Def;
		StoryHelper.SetStoryAction(storyDef, delegate
		{
			m_NextScene = "scenario";
		});
	}

	public void OnClickPartyList()
	{
		m_NextScene = "MatchingScene";
	}

	protected override void Start()
	{
		base.Start();
	}

	private bool ChangePlayCharacter(int characterId)
	{
		CSaveDataManager saveDataMng = CMonoSingleton<CSaveDataManager>.Instance;
		IUserCharacterData data = saveDataMng.UserData.GetCharacterData(characterId);
		// The character is switched only if its reinforce state at the server's current time is
		// Usable. The change is saved at once; in every other case nothing changes and false is
		// returned.
		if (data != null && data.CheckReinforceState(CMonoSingleton<CWebRequestManager>.Instance.NowTime) == EUserCharacterReinforceState.Usable)
		{
			saveDataMng.UserData.PlayCharacterId = characterId;
			saveDataMng.SaveUserData();
			return true;
		}
		return false;
	}

	protected override List<string> SetupNextLoadScene()
	{
		// Returns null while no scene is chosen, otherwise a list with that one scene name.
		return (!string.IsNullOrEmpty(m_NextScene)) ? new List<string>
		{
			m_NextScene
		} : null;
	}

	protected override System.Collections.IEnumerator MatchInProgressCoroutine()
	{
		CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true;
		CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.OutGame_Menu, true);
		// Polls every frame; only OnClickPartyList or the story-action callback can end this wait.
		while (string.IsNullOrEmpty(m_NextScene))
		{
			yield return null;
		}
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.NowLoading, 0.5f, false, 0f, null);
		yield break;
	}

	public void SetEnableEnterButton(bool enabled)
	{
		// Only the Button component is switched, so the button stays visible but stops responding
		// when disabled.
		m_EnterButton.enabled = enabled;
	}

	private string m_NextScene;

	private SelectStoryListData OpenStoryListData;
}
