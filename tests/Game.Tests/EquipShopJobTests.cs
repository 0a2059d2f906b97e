using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pb;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class EquipShopJobTests : EngineTest
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		// the shipped master data: Yuzuki and the rifle
		const int Chara = 2, Rifle = 16777472;

		static T Open<T>(string scene) where T : Component
		{
			Screens();
			SceneManager.LoadScene(scene);
			RunUntil(() => AGameInfo.Current != null && AGameInfo.Current.IsMatchInProgress && UnityEngine.Object.FindObjectOfType<T>() != null);
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		[Fact]
		public void CharacterCustom_WeaponCostumeRadioSendsTakeTheServersValues_ARefusedCostumeKeepsTheOutfit()
		{
			uint weapon = new PBCustomizeWeapon().CmdNo, costume = new PBCustomizeCostume().CmdNo, radio = new PBCustomizeRadio().CmdNo;
			using var server = new LocalGameServer(true)
				.ReplyTo(weapon, new PBCustomizeWeaponResp { Slot1Id = 11, Slot2Id = 12, Slot3Id = 13, Slot4Id = 14 })
				.ReplyTo(costume, new PBCustomizeCostumeResp { HeadCostumeId = 5, FaceCostumeId = 6, UpperCostumeId = 7, LowerCostumeId = 8 })
				.ReplyTo(radio, new PBCustomizeRadioResp { Radio1Id = 21, Radio2Id = 22, Radio3Id = 23 })
				.ReplyTo(costume, new PBCustomizeCostumeResp { status = PBCustomizeCostumeResp.Status.ITEM_NOT_FOUND, HeadCostumeId = 99 });
			var user = new CUserCharacterData { characterId = Chara };
			user.weaponSlotTable[2] = 3;
			User.SetCharacterData(user);
			User.PlayCharacterId = Chara;
			// home's Equip opens the custom screen over home
			var home = Open<CUIHome>("home");
			var equip = Get<Button>(Get<object>(Get<object>(home, "m_Buttons"), "m_MainMenu"), "m_Equip");
			equip.GetComponent<HomeSceneAddSceneButton>().OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left });
			CUI_NewCharacterCustom_Menu menu = null;
			RunUntil(() => (menu = UnityEngine.Object.FindObjectOfType<CUI_NewCharacterCustom_Menu>()) != null);
			EngineHost.Step();
			var chara = (IUserCharacterData)typeof(CUI_NewCharacterCustom_Menu).GetMethod("GetCurrentUserCharaData", Any).Invoke(menu, null);
			var results = new List<bool>();

			chara.SendWeaponData(results.Add, menu);
			RunUntil(() => results.Count == 1);
			chara.SendClothesData(results.Add, menu);
			RunUntil(() => results.Count == 2);
			chara.SendChatData(results.Add, menu);
			RunUntil(() => results.Count == 3);
			chara.SendClothesData(results.Add, menu);
			RunUntil(() => results.Count == 4);

			var data = (CUserCharacterData)chara;
			Assert.Equal(new[] { true, true, true, false }, results);
			Assert.Equal(new long[] { 11, 12, 3 }, new[] { data.weaponSlotTable[0], data.weaponSlotTable[1], data.weaponSlotTable[2] });
			Assert.Equal((5, 6, 7, 8), (data.ClothesIdHead, data.ClothesIdFace, data.ClothesIdTops, data.ClothesIdBottoms));
			Assert.Equal(new[] { 21, 22, 23 }, new[] { data.GetChatMessageId(0), data.GetChatMessageId(1), data.GetChatMessageId(2) });
			Assert.Equal(new uint[] { weapon, costume, radio, costume }, Commands(server).Where(c => c == weapon || c == costume || c == radio));
		}

		// what a user types, once the control is there to take it
		static void Line(string i_Line, string i_Name)
		{
			RunUntil(() => Host.Presses.Handle("").Contains(i_Name), 1800);
			Assert.StartsWith("pressed", Host.Presses.Handle(i_Line));
		}

		[Fact]
		public void Shop_MedalBuyOfAShippedItemTakesTheServersBalance_ShortMedalSendsNothing()
		{
			uint buy = new PBShoppingItem().CmdNo;
			PastTheTutorial();
			using var server = new LocalGameServer(true).ReplyTo(buy, new PBShoppingItemResp { status = PBShoppingItemResp.Status.SUCCESS, Medal = 380, GiftGold = 2, BuyGold = 3 });
			// the shop as home's sub menu opens it
			TitleToHome();
			foreach (string name in new[] { "SubMenu", "Shop" }) Line("press " + name, name);
			RunUntil(() => AGameInfo.Current is CGameInfo_Shop info && info.IsMatchInProgress, 900);
			var shop = UnityEngine.Object.FindObjectOfType<CUIShopManager>();
			var msg = Get<CUICmnMessageWin>(shop, "m_UICmnMsgWin");
			// the weapon page, which the shop opens on, lists the shipped rifle; its detail window's Medal button buys it
			void Buy()
			{
				Line("press TabWEAPON/Page/List/Content/0", "0");
				RunUntil(() => Get<CUIShopProductDetailWin>(shop, "ProductDetailWin").WindowState == AUIMessageWin.EWindowState.Opened);
				Line("press MedalButton", "MedalButton");
			}

			User.GMoney = 499;
			Buy();
			RunUntil(() => msg.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.DoesNotContain(buy, Commands(server));
			Press(msg, 0);
			RunUntil(() => msg.WindowState == AUIMessageWin.EWindowState.Closed);

			User.GMoney = 500;
			Buy();
			RunUntil(() => msg.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("購入確認", msg.TitleText);
			Press(msg, 0);
			RunUntil(() => msg.TitleText == "購入完了");
			// the balance the server gave back (the sync after it asks the stand-in again)
			Assert.Contains("所持Medal：500 → 380", Message(msg));
			var sent = Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == buy), new PBShoppingItem());
			Assert.Equal((50101, PBShoppingItem.PaymentType.MEDAL), (sent.ShopId, sent.payment_type));
		}

		[Fact]
		public void Gacha_MachineListIsSplitIntoTheLimitedWeaponAndCostumeTabs()
		{
			PBGachaMachineResp.GachaMachine M(int id, PBGachaMachineResp.GachaMachineType t) => new PBGachaMachineResp.GachaMachine { MachineId = id, MachineType = t, Name = "m" + id, Description = "", TicketName = "", IconResPath = "" };
			using var server = new LocalGameServer(true).ReplyTo(new PBGachaMachine().CmdNo, new PBGachaMachineResp { status = PBGachaMachineResp.Status.SUCCESS, GachaMachines = new List<PBGachaMachineResp.GachaMachine> {
				M(1, PBGachaMachineResp.GachaMachineType.WEAPON), M(2, PBGachaMachineResp.GachaMachineType.LIMITED), M(3, PBGachaMachineResp.GachaMachineType.COSTUME), M(4, PBGachaMachineResp.GachaMachineType.WEAPON) } });
			Screens();
			SceneManager.LoadScene("Gacha_Simple");
			CGacha_Root root = null;
			RunUntil(() => (root = UnityEngine.Object.FindObjectOfType<CGacha_Root>()) != null);
			var tabs = new[] { "m_LimitedObject", "m_WeaponsObject", "m_DressesObject" }.Select(f => Get<CGacha_BaseCategory>(root, f)).ToArray();

			int[] Ids(CGacha_BaseCategory c) => Get<List<Hashtable>>(c, "m_MachineList").Select(h => (int)h["id"]).ToArray();
			RunUntil(() => Ids(tabs[2]).Length > 0);
			Assert.Equal(new[] { 2 }, Ids(tabs[0]));
			Assert.Equal(new[] { 1, 4 }, Ids(tabs[1]));
			Assert.Equal(new[] { 3 }, Ids(tabs[2]));
			Assert.Equal((true, false), (tabs[0].gameObject.activeSelf, tabs[1].gameObject.activeSelf));
		}

		public override void Dispose()
		{
			StandInStore.SetNextPurchaseResult(false);
			base.Dispose();
		}
	}
}
