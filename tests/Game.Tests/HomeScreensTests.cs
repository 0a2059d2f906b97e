using System;
using System.Collections.Generic;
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

		// the stand-in with its stored player: registered, the tutorial done
		LocalGameServer StoredPlayer()
		{
			PastTheTutorial();
			return new LocalGameServer(true);
		}

		// the program starts and the user presses Start; the exceptions logged
		static List<string> StartHome()
		{
			var errors = new List<string>();
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception) errors.Add(msg); };
			Host.SceneTable.Register();
			SceneManager.LoadScene("Startup");
			Line("press StartButton", "StartButton");
			return errors;
		}

		[Fact]
		public void APlayerPastTheTutorial_GoesFromTitleHome_AndThroughHomesButtonsToEachScreen_AndBack()
		{
			using var server = StoredPlayer();
			var errors = StartHome();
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

		// the shop's pages that list the products are not in the source: the test loads the shipped products and buys the
		// Gold-priced one as a page would; short of Gold, the user accepts the window that offers the Gold shop
		[Fact]
		public void AGoldPurchaseShortOfGold_OpensTheGoldShopWhenTheUserAccepts_AndItsHomeButtonGoesHome()
		{
			using var server = StoredPlayer();
			var errors = StartHome();
			Opened<CGameInfo_Home>("home");
			Line("press SubMenu", "SubMenu");
			Line("press Shop", "Shop");
			Opened<CGameInfo_Shop>("ShopDev");
			var products = SingletonBase<ShopDataManager>.Instance;
			products.InitializeFromLocalDef(() => { }, null);
			var gold = products.GetScrollDataList(EShopItemType.BoostItem).Find(p => p.CellingPriceRMoney > 0);
			Assert.True(gold.CellingPriceRMoney > CSaveDataManager.Instance.UserData.RMoney);
			var shop = UnityEngine.Object.FindObjectOfType<CUIShopManager>();
			typeof(CUIShopManager).GetMethod("BuyItem", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(shop, new object[] { gold, true });
			RunUntil(() => TestTree.Get<CUICmnMessageWin>(shop, "m_UICmnMsgWin").WindowState == AUIMessageWin.EWindowState.Opened);
			Line("press OkButton", "OkButton");
			Opened<CGameInfo_ShopGold>("Shop_gold");
			Line("press HomeButton", "HomeButton");
			Opened<CGameInfo_Home>("home");
			Assert.Empty(errors);
		}
	}
}
