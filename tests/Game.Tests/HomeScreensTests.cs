using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class HomeScreensTests : EngineTest
	{
		static string Active => SceneManager.GetActiveScene().name;

		// what a user types, once the control is there to take it
		static void Line(string i_Line, string i_Name)
		{
			RunUntil(() => Host.Presses.Handle("").Contains(i_Name), 1800);
			Assert.StartsWith("pressed", Host.Presses.Handle(i_Line));
		}

		static void Opened<T>(string scene) where T : AGameInfo
		{
			RunUntil(() => Active == scene && UnityEngine.Object.FindObjectOfType<T>() is T info && info.IsMatchInProgress, 1800);
		}

		[Fact]
		public void APlayerPastTheTutorial_GoesFromTitleHome_AndThroughHomesButtonsToEachScreen_AndBack()
		{
			// the stand-in's stored player: registered, the tutorial done
			File.WriteAllText(Path.Combine(m_DataPath, "GameServer.json"), "{\"Uiid\":\"u\",\"PlayerId\":\"7\",\"Name\":\"Ann\",\"TutorialStatus\":\"1000\"}");
			using var server = new LocalGameServer(true);
			var errors = new List<string>();
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception) errors.Add(msg); };
			Host.SceneTable.Register();
			SceneManager.LoadScene("Startup");
			Line("press StartButton", "StartButton");
			// each screen loaded in place of home, or over it (the character custom)
			foreach (var (menu, button, scene) in new[] { ("SubMenu", "Shop", "ShopDev"), ("SubMenu", "Gacha", "Gacha_Simple"), (null, "ReceivingBox", "ReceivingBox"), ("SubMenu", "PurchaseHistory", "Purchase_history"),
				(null, "Matching", "Matching"), ("SubMenu", "ItemBox", "ItemBox"), ("SubMenu", "Option", "Option"), ("SubMenu", "DataConvert", "DataConvert"), (null, "Equip", "CharacterCustom") })
			{
				Opened<CGameInfo_Home>("home");
				if (menu != null) Line("press " + menu, menu);
				Line("press " + button, button);
				RunUntil(() => SceneManager.GetSceneByName(scene).isLoaded, 900);
				Line("press HomeButton", "HomeButton");
				RunUntil(() => !SceneManager.GetSceneByName(scene).isLoaded, 900);
			}
			Opened<CGameInfo_Home>("home");
			Assert.Equal("Ann", CSaveDataManager.Instance.UserData.UserName);
			Assert.Empty(errors);
		}
	}
}
