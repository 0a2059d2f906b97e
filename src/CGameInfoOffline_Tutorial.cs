using System.Collections.Generic;

// オフラインのチュートリアル戦
public class CGameInfoOffline_Tutorial : AGameInfoOffline_SingleGame
{
	// チュートリアルのルールを設定し、読み込むシーン(フィールド、チュートリアルのシステム)を返す
	public static void SetupInGameTutorial(out List<string> o_SceneNames)
	{
		var gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
		gameSettings.storyId = 0;
		gameSettings.customGameRuleDef = null;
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
}
