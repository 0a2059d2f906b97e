using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class HomeScreensTests : EngineTest
	{
		static string Active => SceneManager.GetActiveScene().name;

		static T Opened<T>(string scene) where T : AGameInfo
		{
			RunUntil(() => Active == scene && UnityEngine.Object.FindObjectOfType<T>() is T info && info.IsMatchInProgress, 900);
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		[Fact]
		public void Home_OfAPlayerPastTheTutorial_OpensTheShopGachaBoxAndHistoryScreens_AndEachGoesBackHome()
		{
			using var server = new LocalGameServer(true);
			var errors = new List<string>();
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception) errors.Add(msg); };
			Host.SceneTable.Register();
			Host.SceneTable.Managers();
			((CUserTutorialData)User.GetTutorialData()).SetFinish(ETutorialStep.Complete, false);
			SceneManager.LoadScene("home");
			var screens = new (CGameInfo_Home.ENextScene, string, Action)[] {
				(CGameInfo_Home.ENextScene.Shop, "ShopDev", () => Opened<CGameInfo_Shop>("ShopDev").GoHome()),
				(CGameInfo_Home.ENextScene.Gacha, "Gacha_Simple", () => Opened<CGameInfo_Gacha>("Gacha_Simple").OnBackScene()),
				(CGameInfo_Home.ENextScene.ReceivingBox, "ReceivingBox", () => Get<Action>(Get<CUIFundagePanel>(Opened<CGameInfo_ReceivingBox>("ReceivingBox"), "m_UIFundagePanel"), "m_OnHomeClick")()),
				(CGameInfo_Home.ENextScene.PurchaceHistory, "Purchase_history", () => Get<Action>(Get<CUIFundagePanel>(Opened<CGameInfo_PurchaseHistory>("Purchase_history"), "m_UIFundagePanel"), "m_OnHomeClick")()) };
			foreach (var (next, scene, back) in screens)
			{
				Opened<CGameInfo_Home>("home").GotoNextScene(next);
				back();
				Opened<CGameInfo_Home>("home");
			}
			Assert.Empty(errors);
		}
	}
}
