using System;
using System.Collections;
using System.Collections.Generic;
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

		static string Active => SceneManager.GetActiveScene().name;

		[Fact]
		public void HomeSync_AFailedHomeRequestShowsTheErrorAndReturnsToTitle()
		{
			PastTheTutorial();
			using var server = new LocalGameServer(true).ReplyTo(new PBPlayerInfoHome().CmdNo, new PBPlayerInfoHomeResp { status = PBPlayerInfoHomeResp.Status.FAILURE });
			TitleToHome();
			var win = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("通信エラー", win.TitleText);
			Assert.Contains(new PBPlayerInfoHome().CmdNo, Commands(server));
			Click(Get<Button>(win, "m_ButtonSetA_OkButton"));
			RunUntil(() => Active == "Title");
		}

		[Fact]
		public void ItemBox_BoostersAreListedInPlatesOf999_StaminaItemsLeftOut_AndAnEmptyBoxSaysSo()
		{
			// the item box's booster page
			SceneManager.LoadScene("ItemBox");
			EngineHost.Step();
			var box = UnityEngine.Object.FindObjectsOfType<CUI_NewItemBoxBooster>(true).Single();
			var none = Get<GameObject>(box, "m_NoneItemText");
			box.Init();
			Assert.True(none.activeSelf);
			Assert.Equal(0, box.GetNowScrollDataCount());

			var user = CSaveDataManager.Instance.UserData;
			user.SetBoostItemData(new CUserBoostItemData(new PBPlayerItemResp.Item { ItemType = (int)EItemType.InGameBooster, Id = 2, Num = 2000 }));
			user.SetBoostItemData(new CUserBoostItemData(new PBPlayerItemResp.Item { ItemType = (int)EItemType.InGameBooster, Id = 0x01000001, Num = 5 }));
			box.Init();
			Assert.False(none.activeSelf);
			Assert.Equal(2, box.GetNowScrollDataCount());
			box.GetScrollItemData(0, out var a, out var b);
			box.GetScrollItemData(1, out var c, out var d);
			Assert.Equal(new[] { 999, 999, 2 }, new[] { a.HaveNum, b.HaveNum, c.HaveNum });
			Assert.Equal("Energy", c.Name);
			Assert.Null(d);
		}
	}
}
