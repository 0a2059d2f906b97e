/*
 * Drives the match result screen. Start registers the component as the static instance and runs
 * InitCoroutine. Unless IsDebug is set, that coroutine first syncs player, character and weapon
 * data from the server. It then builds the result tables and passes them to the achievement,
 * maintenance, EXP, ranking, character and win/lose controllers. After a 0.25-second delay it
 * starts the flow controller. The result hashtable and the cached team, character and win/lose
 * values are shared state that the public methods below read, so those methods only give
 * meaningful results after InitCoroutine has filled them in.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
 
public class ResultSceneManager : MonoBehaviour
{
	[SerializeField]
	private ResultHeaderController header;
	[SerializeField]
	private ResultCharacterController characterController;
	[SerializeField]
	private ResultRankingController rankingController;
	[SerializeField]
	private ResultSceneFlowController resultFlow;
	[SerializeField]
	private ResultWinLoseIntroController winLose;
	[SerializeField]
	private ReultAchievementController achievement;
	[SerializeField]
	private ResultMaintenanceController maintenance;
	[SerializeField]
	private ResultEXPBarController expBar;
	[SerializeField]
	private ResultRematchButtonController rematchButtonController;
	[SerializeField]
	private GameObject winTextClanBattle;
	[SerializeField]
	private GameObject loseTextClanBattle;
	[SerializeField]
	private Text firstRankPlayerName;
	[SerializeField]
	private List<CharaResultVoice> charaResultVoiceList;

	[SerializeField]
	private float TimeLimit = 50.0f;
	[SerializeField]
	private List<GameObject> startActiveObjectList = new List<GameObject>(); // ボタンなどのゲーム開始前に非表示にしておく場合

	/// <summary>
	/// Hashtable from ResultDataLoader; the keys read here are "results", "ownerWin",
	/// "scorePlayer", "scoreEnemy" and "versus".
	/// </summary>
	private Hashtable resultData;
	private int playerTeamID;
	/// <summary>
	/// Number of entries on the player's team that come before the owner entry in "results",
	/// computed in cachePlayerData.
	/// </summary>
	private int playerIndex;
	private int numberOfPlayers;
	private bool isOnlineGame;
	private int playerCharaID;

	/// <summary>
	/// 1 for a win, 0 for a draw, -1 for a loss, as set in setWinLoseStatus; every "&gt; 0" test
	/// below treats only 1 as a win.
	/// </summary>
	private int winLoseDraw;

	private CIndivisualResultData individualResultData;

	/// <summary>
	/// Assigned in Start, not Awake, so Instance stays null until this component's Start has run.
	/// </summary>
	private static ResultSceneManager instance;
	public static ResultSceneManager Instance
	{
		get
		{
			return instance;
		}
	}

	public static bool IsDebug = false;
	public static CWeaponDef DebugWeaponData = null;

	/// <summary>
	/// Used to pick one of the two win voices at even odds.
	/// </summary>
	private System.Random rand = new System.Random();

	/// <summary>
	/// Inspector-filled mapping from a character to two win voice IDs and one lose voice ID;
	/// CharacterID casts the enum to int so it can be compared with the "chara" value from the
	/// results.
	/// </summary>
	[System.Serializable]
	class CharaResultVoice
	{
		[SerializeField]
		ECharacter characterDef;
		[SerializeField]
		int winVoiceID_1;
		[SerializeField]
		int winVoiceID_2;
		[SerializeField]
		int loseVoiceID;
		public int CharacterID { get { return (int)characterDef; } }
		public int WinVoiceID_1 { get { return winVoiceID_1; } }
		public int WinVoiceID_2 { get { return winVoiceID_2; } }
		public int LoseVoiceID { get { return loseVoiceID; } }
	}

	void Start()
	{
		instance = this;

		// マルチタッチ無効
		Input.multiTouchEnabled = false;

		// 戻る管理をリセット
		BackHistoryManager.Instance.StackReset();

		StartCoroutine(InitCoroutine());
	}

	IEnumerator InitCoroutine()
	{
		// In debug mode no server sync runs, so these placeholder values (rating 1 to 2, rank 1 to
		// 2) are what the flow controller receives.
		int prevRank = 1;
		int prevRating = 1;
		int afterRating = 2;
		int afterRank = 2;

		if (!IsDebug)
		{
			// The previous rank and rating must be read before the syncs below, which overwrite
			// UserData with the values that include this match.
			prevRank = CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayerRank;
			prevRating = (int)CMonoSingleton<CSaveDataManager>.Instance.UserData.Rate;

			// サーバーから最新情報を取得
			yield return CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_PlayerInfo();
			// キャラの取得情報はランキング表示時に必要になる
			// この処理が入ってないと初期から持っていない一部キャラクターのデータがDefaultDataから参照されてしまう
			yield return CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_CharacterInfo(ESrvSyncOp.Update);
			yield return CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_UserWeaponUpdateAll();
			// Read only after all three syncs have finished, so the before and after values differ
			// by the result of this match.
			afterRating = (int)CMonoSingleton<CSaveDataManager>.Instance.UserData.Rate;
			afterRank = CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayerRank;
		}

		PlayBGMSound();

		resultData = ResultDataLoader.CreateResultData();
		individualResultData = ResultDataLoader.CreateIndividualResultData();

		isOnlineGame = resultData.ContainsKey("versus") && !individualResultData.resultDataTable.ContainsKey("tutorial"); // tutorialはversusが立っている

		// アチーブメント詳細
		achievement.CreateRewardData(individualResultData);
		// メンテナンス報酬を強調表示
		maintenance.CreatePannel(individualResultData);
		// EXP経験値に関わるInitData
		expBar.InitData(individualResultData);

		// Must run before CreateRankingObject because playerTeamID is passed to it;
		// setWinLoseStatus and createPlayerTeamCharacter in turn depend on the ranking's
		// IsPlayerTheBest.
		cachePlayerData();
		rankingController.CreateRankingObject(resultData, playerTeamID); // ランキングデータ作成

		if (rankingController.FirstRankPlayer.ContainsKey("name"))
		{
			firstRankPlayerName.text = (string)rankingController.FirstRankPlayer["name"];
		}

		createPlayerTeamCharacter(); // プレイヤーを変化させる
		setWinLoseStatus();
		// The last argument grows with the player count, e.g. PlayerNumber 4 gives 4 * 0.03 * 3 +
		// 0.5 = 0.86.
		resultFlow.SetPlayerRankRating(prevRating, afterRating, prevRank, afterRank, ((rankingController.PlayerNumber * 0.03f) * 3) + 0.5f);
		for (int i = 0; i < startActiveObjectList.Count; ++i)
		{
			startActiveObjectList[i].SetActive(true); // 演出後に表示するのもまとめて表示
		}

		// Uses the same 0.25-second delay as the character placement in createPlayerTeamCharacter.
		this.DelayAction(0.25f, startFlowAction);
	}

	void PlayBGMSound()
	{
		// Skips the call when the result BGM is already playing, so the track is not restarted.
		if (CMonoSingleton<CAdxManager>.Instance.GetCurrentBGM() == SpreadSheet.BGM_ID.REULT)
		{
			return;
		}
		CMonoSingleton<CAdxManager>.Instance.PlayBGM(SpreadSheet.BGM_ID.REULT);
	}

	/// <summary>
	/// The first entry with an "owner" key supplies the team and character; with no such entry
	/// playerTeamID stays 0 and playerCharaID keeps its earlier value.
	/// </summary>
	void cachePlayerData()
	{
		playerTeamID = 0;
		List<Hashtable> parsedResultDatas = resultData["results"] as List<Hashtable>;
		for (int i = 0; i < parsedResultDatas.Count; ++i)
		{
			if (parsedResultDatas[i].ContainsKey("owner"))
			{
				playerTeamID = (int)parsedResultDatas[i]["team"];
				playerCharaID = (int)parsedResultDatas[i]["chara"];
				break;
			}
		}

		// Counts same-team entries ahead of the owner, e.g. teams [1, 0, 1(owner)] with
		// playerTeamID 1 give playerIndex 1; without an owner entry it counts every team-0 entry.
		playerIndex = 0;
		for (int i = 0; i < parsedResultDatas.Count; ++i)
		{
			if (parsedResultDatas[i].ContainsKey("owner"))
			{
				break;
			}
			else if ((int)parsedResultDatas[i]["team"] == playerTeamID)
			{
				playerIndex++;
			}
		}
	}

	void createPlayerTeamCharacter()
	{
		// The player's character is created at once, but its placement is deferred 0.25 seconds.
		GameObject playerTeamCharacter = ResultCharacterLoader.InstantiatePlayerCharacter(resultData, IsDebug);
		this.DelayAction(0.25f, () =>
		{
			if (isOnlineGame && !rankingController.IsPlayerTheBest) // ランキングにプレイヤーが載ってない場合も
			{
				GameObject firstRankPlayerCharacter = ResultCharacterLoader.InstantiateFirstRankPlayerCharacter(rankingController.FirstRankPlayer, IsDebug);
				characterController.StandbyBattleRoyalCharacter(firstRankPlayerCharacter, playerTeamCharacter);
			}
			else
			{
				characterController.StandbyCharacter(playerTeamCharacter);
			}
		});
	}

	void setWinLoseStatus()
	{
		string characterPose = GameDef.CharacterWinPose;
		// In battle royal the raw value is replaced by the ranking result, so only 1 or -1 reaches
		// winLoseDraw; a draw and a loss both pick the lose pose, and any other value keeps the
		// win pose default.
		int ownerWin = (int)resultData["ownerWin"];
		if (GameDef.IsBattleRoyal)
		{
			// バトロイでは1位かどうかで判断する
			ownerWin = rankingController.IsPlayerTheBest ? 1 : -1; // 0の引き分けはなし
		}
		winLoseDraw = ownerWin;
		switch (ownerWin)
		{
			case 1: characterPose = GameDef.CharacterWinPose; break;
			case 0: characterPose = GameDef.CharacterLosePose; break;
			case -1: characterPose = GameDef.CharacterLosePose; break;
		}
		resultFlow.CharacterPose = characterPose;
		// The second argument is the inverse of isOnlineGame.
		winLose.SetState(winLoseDraw, !isOnlineGame);
	}

	void startFlowAction()
	{
		// Only the first treasure reward in rewardList is passed on; later treasures are ignored.
		bool hasTreasureBox = false;
		CIndivisualResultRewardTreasure treasure = null;
		for (int a = 0; a < individualResultData.rewardList.Count; a++)
		{
			bool isReward_Treasure = individualResultData.rewardList[a].GetType() == typeof(CIndivisualResultRewardTreasure);
			// 宝箱の取得報酬があるか
			if (!isReward_Treasure)
			{
				continue;
			}

			// あった！
			hasTreasureBox = true;
			treasure = (CIndivisualResultRewardTreasure)individualResultData.rewardList[a];
			break;
		}

		// Counts entries whose "isBot" is false; the chat button needs at least two such players
		// and a "versus" key.
		numberOfPlayers = (resultData["results"] as List<Hashtable>).Count((Hashtable x) => !(bool)x["isBot"]);
		bool isShowingChatButton = numberOfPlayers >= 2 && individualResultData.resultDataTable.ContainsKey("versus");
		// Taken from the raw "ownerWin", not the battle-royal override in winLoseDraw.
		bool isShowingNextStageButton = (int)resultData["ownerWin"] == 1;
		bool isTutorial = individualResultData.resultDataTable.ContainsKey("tutorial");
		bool ownerWin = (winLoseDraw == 1);
		resultFlow.UseBattleRoyalIntro = (GameDef.IsBattleRoyal && !rankingController.IsPlayerTheBest);
		// Debug mode skips the network manager and the story check.
		if (IsDebug)
		{
			resultFlow.StartFlow(ownerWin, isOnlineGame, isShowingChatButton, isShowingNextStageButton, hasTreasureBox, isTutorial, treasure);
			return;
		}

		IUserReplicationData m_LocalUserReplicationData = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
		// For a team leader in a story stage, the next-stage button is replaced by the stage's
		// clear state from StoryDataManager; the failure callback hides the button.
		if (null != m_LocalUserReplicationData && m_LocalUserReplicationData.IsTeamLeader && CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId > 0)
		{
			List<int> storyIdList = new List<int>();
			storyIdList.Add(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId);

			SingletonBase<StoryDataManager>.Instance.GetStoryClearData(storyIdList, new System.Action(() =>
			{
				isShowingNextStageButton = SingletonBase<StoryDataManager>.Instance.IsStoryClear(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId);

				resultFlow.StartFlow(ownerWin, isOnlineGame, isShowingChatButton, isShowingNextStageButton, hasTreasureBox, isTutorial, treasure);

				return;
			}), this, true, new System.Action(() =>
			{
				isShowingNextStageButton = false;

				resultFlow.StartFlow(ownerWin, isOnlineGame, isShowingChatButton, isShowingNextStageButton, hasTreasureBox, isTutorial, treasure);

				return;
			}));

			return;
		}
		else
		{
			// Only this branch also hides the chat button during a tutorial.
			resultFlow.StartFlow(ownerWin, isOnlineGame, isShowingChatButton && !isTutorial, isShowingNextStageButton, hasTreasureBox, isTutorial, treasure);
		}
	}

	// 再戦
	public void MoveToScene(string scene)
	{
		StartCoroutine(CR_MoveToScene(scene));
	}

	/// <summary>
	/// Fades to black over 0.25 seconds, holds for two seconds, then loads the scene by name.
	/// </summary>
	private IEnumerator CR_MoveToScene(string scene)
	{
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.Black, 0.25f);

		// サーバへの反映が完了するまでの間、キャラクターは同じモーションをし続ける
		yield return new WaitForSeconds(2.0f);
		SceneManager.LoadScene(scene);
	}

	public IEnumerator SetTeamScores()
	{
		// Polls the header's slide-in flag each frame, then waits on the header's score coroutine
		// with "scorePlayer" and "scoreEnemy".
		header.PlayScoreSlideInAnimation(); // スコアのパネル作成アニメーション
		while (!header.hasSlidingFinished)
		{
			yield return null;
		}

		int playerScore = (int)resultData["scorePlayer"];
		int enemyScore = (int)resultData["scoreEnemy"];
		yield return header.SetTeamScores(playerScore, enemyScore);
	}

	public void HideTeamScores()
	{
		header.HideTeamScores();
	}

	public IEnumerator WaitForRankingBackgroundAnimation()
	{
		while (!rankingController.hasSlidingFinished)
		{
			yield return null;
		}
	}

	// ランキング部分のアニメーション
	public IEnumerator WaitForPlayerStripsAnimation()
	{
		// Activates the ranking strips, then waits each frame until the last strip reports that it
		// has slid in.
		rankingController.ActivePlayerStrips();
		while (!rankingController.hasLastStripSlideInFinished())
		{
			yield return null;
		}
	}

	public void PlayCharacterVoice(bool isTutorial)
	{
		// チュートリアル用は固定
		if (isTutorial)
		{
			// Tutorial results always play this one voice ID, whatever the character.
			CMonoSingleton<CAdxManager>.Instance.PlayVOICE(1010045);
			return;
		}

		// A character with no entry in charaResultVoiceList plays no voice; a draw plays the lose
		// voice because only winLoseDraw 1 counts as a win.
		CharaResultVoice charaVoice = charaResultVoiceList.Find(x => x.CharacterID == playerCharaID);
		if (charaVoice == null)
			return;

		if (winLoseDraw > 0)
		{
			if (rand.Next(0, 2) == 0)
			{
				CMonoSingleton<CAdxManager>.Instance.PlayVOICE(charaVoice.WinVoiceID_1);
			}
			else
			{
				CMonoSingleton<CAdxManager>.Instance.PlayVOICE(charaVoice.WinVoiceID_2);
			}
		}
		else
		{
			CMonoSingleton<CAdxManager>.Instance.PlayVOICE(charaVoice.LoseVoiceID);
		}
	}

	public void PlayFirstRankCharacterVoice(int charaID)
	{
		// Always plays a win voice, chosen at random between the two, because this character
		// ranked first.
		CharaResultVoice charaVoice = charaResultVoiceList.Find(x => x.CharacterID == charaID);
		if (charaVoice == null)
			return;

		// 敵キャラが一位なのでランダム
		if (rand.Next(0, 2) == 0)
		{
			CMonoSingleton<CAdxManager>.Instance.PlayVOICE(charaVoice.WinVoiceID_1);
		}
		else
		{
			CMonoSingleton<CAdxManager>.Instance.PlayVOICE(charaVoice.WinVoiceID_2);
		}
	}

	public void ShowWinLoseText()
	{
		// A draw shows the lose text, because only a positive value counts as a win.
		if (winLoseDraw > 0)
		{
			winTextClanBattle.SetActive(true);
		}
		else
		{
			loseTextClanBattle.SetActive(true);
		}
	}
}
