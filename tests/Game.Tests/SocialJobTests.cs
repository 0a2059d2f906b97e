using System;
using System.Collections.Generic;
using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class SocialJobTests : EngineTest
	{
		[Fact]
		public void PurchaseHistory_ShowsTheUseGoldTab_AndAnEmptyTabSaysNone()
		{
			using var server = new LocalGameServer(true).ReplyTo(new PBPlayerBalanceHistoryList().CmdNo, new PBPlayerBalanceHistoryListResp { status = PBPlayerBalanceHistoryListResp.Status.SUCCESS,
				UseGolds = new List<PBPlayerBalanceHistoryListResp.Gold> { new PBPlayerBalanceHistoryListResp.Gold { Name = "pack", Price = 120 } } });
			Screens();
			User.RGiftMoney = 10;
			User.RBuyMoney = 25;
			SceneManager.LoadScene("Purchase_history");
			EngineHost.Step();
			var detail = UnityEngine.Object.FindObjectOfType<CUIPurchaseHistoryDetail>();
			var tabs = Get<List<CUIPurchaseHistoryDetail.CTab>>(detail, "m_TabList");
			// the screen asks for the history as it starts
			Assert.True(detail.IsConneecting);
			RunUntil(() => !detail.IsConneecting);

			Assert.Equal("pack", detail.GetScrollItemData_Gold(0).Name);
			Assert.Same(tabs[0], detail.CurrentTab);
			Assert.False(Get<GameObject>(tabs[0], "m_NoneItemText").activeSelf);
			Assert.Equal("35", Get<Text>(detail, "m_TotalGoldText").text);
			detail.OnClick_TabButton((int)CUIPurchaseHistoryDetail.ETabTypes.USEMEDAL);
			Assert.Same(tabs[1], detail.CurrentTab);
			Assert.True(Get<GameObject>(tabs[1], "m_NoneItemText").activeSelf);
		}

	}
}
