/*
 * Sets up and runs the offline tutorial match. SetupInGameTutorial is called before loading; it
 * points the game settings at a Tutorial rule and names the scenes to load. During play, each kill
 * ends the match as soon as the friendly side has won. Saving marks the in-game tutorial step
 * finished only after a win, and home is loaded next.
 */
using System.Collections;
using System.Collections.Generic;

// オフラインのチュートリアル戦: 訓練用ボットを倒せば勝ち、インゲームのチュートリアルを終えてホームへ
public class CGameInfoOffline_Tutorial : AGameInfoOffline_SingleGame
{
	// チュートリアルのルールを設定し、読み込むシーン(フィールド、チュートリアルのシステム)を返す
	public static void SetupInGameTutorial(out List<string> o_SceneNames)
	{
		var gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
		gameSettings.storyId = 0;
		gameSettings.customGameRuleDef = null;
		// Looks for a rule whose GameRuleData mode is Tutorial; the callback returns true to go
		// past other modes and false once it has stored a match.
		CResourceManager.Instance.DB.ForEachGameRuleDef((def) => {
			if(def.GameRuleData.GameMode != EGameMode.Tutorial) { return true; }
			gameSettings.gameRuleId = def.Id;
			return false;
		});

		o_SceneNames = new List<string>() {
			GameDef.GetGameFieldSceneName(gameSettings.gameFieldId),
			GameDef.GetGameModeSceneName(EGameMode.Tutorial, false),
		};
	}

	// チュートリアル用のコントローラ(プレイヤー、訓練用ボット)
	protected override System.Type GetPlayerPawnControllerClass(bool i_bBot)
	{
		return i_bBot ? typeof(CBotController_Tutorial) : typeof(CPlayerController_Tutorial);
	}

	// 全員を生成してからチームごとのポーン一覧を作る
	protected override IEnumerator SetupCharactersCoroutine()
	{
		yield return StartCoroutine(base.SetupCharactersCoroutine());
		initPlayerPawnList();
	}

	// 敵チームのプレイヤーが一人も生き残っていなければ味方の勝ち
	public override EBattleResult GetBattleResult(int i_TeamID)
	{
		bool bEnemyAlive = false;
		foreach(var o in SceneObjects) {
			var p = o as CPlayerPawn;
			if(!p.IsNull() && !CheckPlayerFriendPawn(p) && p.AliveState != EAliveState.Off && p.AliveState != EAliveState.Dead) {
				bEnemyAlive = true;
			}
		}
		// The result is Win when the asking team is the friend team and no enemy is alive, or when
		// it is the other team and an enemy still stands. For example, the friend team with one
		// enemy alive gets Lose.
		return ((i_TeamID == SingleGameRuleExtraData.FriendTeamID) != bEnemyAlive) ? EBattleResult.Win : EBattleResult.Lose;
	}

	protected override void ScoreKill(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
	{
		base.ScoreKill(i_Killed, ref i_Info);
		// Requiring IsMatchInProgress keeps a kill outside the match from setting m_bMatchEnd.
		if(IsMatchInProgress && GetBattleResult(SingleGameRuleExtraData.FriendTeamID) == EBattleResult.Win) {
			m_bMatchEnd = true;
		}
	}

	// 勝てばインゲームのチュートリアルを終えたことにする(サーバーにも送る)
	protected override void OnBeforeSave()
	{
		if(GetBattleResult(SingleGameRuleExtraData.FriendTeamID) != EBattleResult.Win) { return; }
		var userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
		var tutorialData = new CUserTutorialData(userData.GetTutorialData());
		tutorialData.SetFinish(ETutorialStep.InGame, true);
		userData.SetTutorialData(tutorialData);
	}

	// 結果画面を経ずにホームへ
	protected override List<string> SetupNextLoadScene()
	{
		return new List<string>() { "home" };
	}
}
