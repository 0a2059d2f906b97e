/*
 * Drives the home screen and the item box in the engine. Every test starts from the screens the
 * constructor sets up. Most go from title to home against a LocalGameServer, press UI elements by
 * name and wait with RunUntil for the effect. They cover a failed home request that returns to the
 * title, the tutorial weapon pick landing in the played character's first slot, unlock panels that
 * stay dismissed after an engine reset, and how the booster page groups and filters items. One
 * test loads its scene directly and calls the page's methods without a server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class HomeToolJobTests : EngineTest
	{
		// the scene table and the static canvas with its message window
		public HomeToolJobTests()
		{
			Screens();
		}

		[Fact]
		public void HomeSync_AFailedHomeRequestShowsTheErrorAndReturnsToTitle()
		{
			PastTheTutorial();
			// A FAILURE status on the home info reply is what should bring up the error window.
			using var server = new LocalGameServer(true).ReplyTo(new PBPlayerInfoHome().CmdNo, new PBPlayerInfoHomeResp { status = PBPlayerInfoHomeResp.Status.FAILURE });
			TitleToHome();
			var win = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("通信エラー", win.TitleText);
			// The home request must really have reached the server, so the error comes from its
			// reply.
			Assert.Contains(new PBPlayerInfoHome().CmdNo, Commands(server));
			// The OK button is found by its field name on the message window; pressing it leads
			// back to the title.
			Click(Get<Button>(win, "m_ButtonSetA_OkButton"));
			RunUntil(() => Active == "Title");
		}

		// a new player's tutorial weapon window (step 400): the weapon picked joins the weapons, in the played character's first slot
		[Fact]
		public void TheTutorialsWeaponPick_JoinsTheWeapons_InThePlayedCharactersFirstSlot()
		{
			// Written before the LocalGameServer is created, so the game starts from a player at
			// tutorial step 400.
			File.WriteAllText(Path.Combine(m_DataPath, "GameServer.json"), "{\"Uiid\":\"u\",\"PlayerId\":\"7\",\"Name\":\"Ann\",\"TutorialStatus\":\"400\"}");
			using var server = new LocalGameServer(true);
			// Registered here because this test loads Startup directly instead of going through
			// TitleToHome.
			Host.SceneTable.Register();
			SceneManager.LoadScene("Startup");
			Press("StartButton");
			Press("Rifle");
			Press("AfterOkButton");
			// The `?.` lets the wait run while character 1 does not exist yet; the limit is 1800.
			RunUntil(() => User.GetCharacterData(1)?.GetWeaponDataFromSlot(0) != null, 1800);
			// The exact weapon id the Rifle pick must produce.
			Assert.Equal(16777472, User.GetCharacterData(1).GetWeaponDataFromSlot(0).WeaponId);
		}

		// the unlock panels of a character not yet viewed, tapped through, make it viewed: the server keeps it, so the next visit
		// home (a new process) does not show them again
		[Fact]
		public void HomeSync_ACharactersUnlockPanelsTappedThrough_DoNotComeBackOnTheNextVisit()
		{
			PastTheTutorial();
			uint viewed = new PBViewedList().CmdNo;
			// The first server is disposed before the engine reset, so the second visit starts
			// with a new server.
			using (var server = new LocalGameServer(true))
			{
				TitleToHome();
				Press("StoryUnlockPanel");
				Press("CharacterUnlockPanel");
				// Waits until a viewed-list request that adds at least one character has been
				// sent, which means the view was reported.
				RunUntil(() => server.Requests.Any(r => LocalGameServer.CommandOf(r) == viewed && Sent(r, new PBViewedList()).AddViewedCharaList.Count > 0));
			}
			// Resets the engine between the two visits, as the test comment describes a new
			// process.
			EngineHost.Reset();
			using (var server = new LocalGameServer(true))
			{
				TitleToHome();
				// Waits until the second visit has also requested the viewed list before checking
				// the panels.
				RunUntil(() => Commands(server).Contains(viewed));
				EngineHost.Run(60);
				// After 60 more frames, the story unlock panel must not be among what Host.Presses
				// reports.
				Assert.DoesNotContain("StoryUnlockPanel", Host.Presses.Handle(""));
			}
		}

		[Fact]
		public void ItemBox_BoostersAreListedInPlatesOf999_StaminaItemsLeftOut_AndAnEmptyBoxSaysSo()
		{
			// the item box's booster page
			SceneManager.LoadScene("ItemBox");
			// One step lets the loaded scene's objects come into being before they are searched.
			EngineHost.Step();
			// The true argument includes inactive objects, and Single requires exactly one booster
			// page.
			var box = UnityEngine.Object.FindObjectsOfType<CUI_NewItemBoxBooster>(true).Single();
			var none = Get<GameObject>(box, "m_NoneItemText");
			// With no boosters, Init shows the empty text and lists no rows.
			box.Init();
			Assert.True(none.activeSelf);
			Assert.Equal(0, box.GetNowScrollDataCount());

			var user = CSaveDataManager.Instance.UserData;
			// 2000 of one booster split into plates of at most 999 gives 999, 999 and 2.
			user.SetBoostItemData(new CUserBoostItemData(new PBPlayerItemResp.Item { ItemType = (int)EItemType.InGameBooster, Id = 2, Num = 2000 }));
			// The 5 of this item appear on no plate in the asserts below.
			user.SetBoostItemData(new CUserBoostItemData(new PBPlayerItemResp.Item { ItemType = (int)EItemType.InGameBooster, Id = 0x01000001, Num = 5 }));
			box.Init();
			Assert.False(none.activeSelf);
			Assert.Equal(2, box.GetNowScrollDataCount());
			// Each row holds two plates: row 0 has a and b, and row 1 has c and an empty d, so 3
			// plates need 2 rows.
			box.GetScrollItemData(0, out var a, out var b);
			box.GetScrollItemData(1, out var c, out var d);
			Assert.Equal(new[] { 999, 999, 2 }, new[] { a.HaveNum, b.HaveNum, c.HaveNum });
			// The last plate, holding the remaining 2, is named Energy.
			Assert.Equal("Energy", c.Name);
			Assert.Null(d);
		}
	}
}
