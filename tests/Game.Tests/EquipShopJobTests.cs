/*
 * Drives the shop and gacha screens end to end in the engine against a LocalGameServer that gives
 * canned replies. The shop test buys the rifle on the weapon page with Medal twice. With 499 the
 * purchase is refused in the client and no buy request goes out. With 500 the confirm window leads
 * to a completion message showing the balance from the server's reply. The gacha test sends four
 * machines and checks how the gacha scene sorts them into its limited, weapon and costume tabs by
 * machine type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class EquipShopJobTests : EngineTest
	{
		[Fact]
		public void Shop_MedalBuyOfAShippedItemTakesTheServersBalance_ShortMedalSendsNothing()
		{
			// The command number of a fresh request is what identifies a buy in the server's
			// request log.
			uint buy = new PBShoppingItem().CmdNo;
			PastTheTutorial();
			// The reply carries Medal 380, the balance the completion message must show later;
			// `using var` disposes the server when the test ends.
			using var server = new LocalGameServer(true).ReplyTo(buy, new PBShoppingItemResp { status = PBShoppingItemResp.Status.SUCCESS, Medal = 380, GiftGold = 2, BuyGold = 3 });
			// the shop as home's sub menu opens it
			TitleToHome();
			foreach (string name in new[] { "SubMenu", "Shop" }) Line("press " + name);
			// The shop runs as a game mode, so it counts as open only once its CGameInfo_Shop
			// reports a match in progress.
			RunUntil(() => AGameInfo.Current is CGameInfo_Shop info && info.IsMatchInProgress, 900);
			var shop = UnityEngine.Object.FindObjectOfType<CUIShopManager>();
			// Looked up by the field name m_UICmnMsgWin, which must stay in step with
			// CUIShopManager.
			var msg = Get<CUICmnMessageWin>(shop, "m_UICmnMsgWin");
			// the weapon page, which the shop opens on, lists the shipped rifle; its detail window's Medal button buys it
			void Buy()
			{
				Line("press TabWEAPON/Page/List/Content/0");
				RunUntil(() => Get<CUIShopProductDetailWin>(shop, "ProductDetailWin").WindowState == AUIMessageWin.EWindowState.Opened);
				Line("press MedalButton");
			}

			// The two runs bracket the price: 499 must be refused and 500 must go through.
			User.GMoney = 499;
			Buy();
			RunUntil(() => msg.WindowState == AUIMessageWin.EWindowState.Opened);
			// The refusal happens before any request, so the buy command must be absent from the
			// log.
			Assert.DoesNotContain(buy, Commands(server));
			// The window's first button closes it, and the wait below makes sure it is shut before
			// the next attempt.
			Press(msg, 0);
			RunUntil(() => msg.WindowState == AUIMessageWin.EWindowState.Closed);

			User.GMoney = 500;
			Buy();
			RunUntil(() => msg.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("購入確認", msg.TitleText);
			Press(msg, 0);
			// The completion title replaces the confirmation title only after the server's reply
			// has been handled.
			RunUntil(() => msg.TitleText == "購入完了");
			// the balance the server gave back (the sync after it asks the stand-in again)
			Assert.Contains("所持Medal：500 → 380", Message(msg));
			// Single throws if there is not exactly one buy request, so this also proves that the
			// 499 attempt sent nothing.
			var sent = Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == buy), new PBShoppingItem());
			// Shop id and payment type are compared as one tuple, so a failure shows both values.
			Assert.Equal((50101, PBShoppingItem.PaymentType.MEDAL), (sent.ShopId, sent.payment_type));
		}

		[Fact]
		public void Gacha_MachineListIsSplitIntoTheLimitedWeaponAndCostumeTabs()
		{
			PBGachaMachineResp.GachaMachine M(int id, PBGachaMachineResp.GachaMachineType t) => new PBGachaMachineResp.GachaMachine { MachineId = id, MachineType = t, Name = "m" + id, Description = "", TicketName = "", IconResPath = "" };
			// Ids 1 and 4 are WEAPON, 2 is LIMITED and 3 is COSTUME, which gives the split the
			// asserts expect.
			using var server = new LocalGameServer(true).ReplyTo(new PBGachaMachine().CmdNo, new PBGachaMachineResp { status = PBGachaMachineResp.Status.SUCCESS, GachaMachines = new List<PBGachaMachineResp.GachaMachine> {
				M(1, PBGachaMachineResp.GachaMachineType.WEAPON), M(2, PBGachaMachineResp.GachaMachineType.LIMITED), M(3, PBGachaMachineResp.GachaMachineType.COSTUME), M(4, PBGachaMachineResp.GachaMachineType.WEAPON) } });
			Screens();
			SceneManager.LoadScene("Gacha_Simple");
			CGacha_Root root = null;
			// The assignment inside the lambda keeps the found root for the lines after the wait.
			RunUntil(() => (root = UnityEngine.Object.FindObjectOfType<CGacha_Root>()) != null);
			// Tab order is limited, weapons, dresses, so index 0 is limited, 1 is weapon and 2 is
			// costume.
			var tabs = new[] { "m_LimitedObject", "m_WeaponsObject", "m_DressesObject" }.Select(f => Get<CGacha_BaseCategory>(root, f)).ToArray();

			// Each tab's machine list holds Hashtables, and each machine's id is read from its
			// "id" key.
			int[] Ids(CGacha_BaseCategory c) => Get<List<Hashtable>>(c, "m_MachineList").Select(h => (int)h["id"]).ToArray();
			// The costume tab being filled is taken as the sign that the reply has been split into
			// all tabs.
			RunUntil(() => Ids(tabs[2]).Length > 0);
			Assert.Equal(new[] { 2 }, Ids(tabs[0]));
			// The weapon tab keeps the reply's order, 1 before 4.
			Assert.Equal(new[] { 1, 4 }, Ids(tabs[1]));
			Assert.Equal(new[] { 3 }, Ids(tabs[2]));
			// Only the limited tab starts visible; the weapon tab is hidden.
			Assert.Equal((true, false), (tabs[0].gameObject.activeSelf, tabs[1].gameObject.activeSelf));
		}
	}
}
