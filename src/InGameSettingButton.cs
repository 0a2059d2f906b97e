/*
 * Copies its serialized match settings on click: the matching mode goes to CNetworkManager, and
 * the rule, story and game field IDs go to the system manager's game settings. It then logs the
 * values.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InGameSettingButton : MonoBehaviour, IPointerClickHandler
{
	public EMultiPlayMode matchingType;
	[SerializeField] private int storyID;
	[SerializeField] private EGameFieldType gameFieldID;
	[SerializeField] private int gameRuleID = 1;

	public void OnPointerClick( PointerEventData eve )
	{
		CMonoSingleton<CNetworkManager>.Instance.MatchingType = matchingType;

		CSystemManager sys = CMonoSingleton<CSystemManager>.Instance;
		CGameConfig.CGameSettings gameSetting = sys.GameConfig.m_GameSettings;

		gameSetting.gameRuleId = gameRuleID;
		gameSetting.storyId = storyID;
		gameSetting.gameFieldId = gameFieldID;
		Debug.Log("[Game settings] rule: " + gameRuleID + " story: " + storyID + " gamefield: " + gameFieldID + " my object: " + this.gameObject.name + " matchingtype:" + matchingType );
	}
}
