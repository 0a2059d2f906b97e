using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pb;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class EquipShopJobTests : EngineTest
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// a component on a fresh object whose serialized fields are set before it wakes
		static T Make<T>(params (string, object)[] fields) where T : Component
		{
			var go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			var c = go.AddComponent<T>();
			foreach (var (f, v) in fields) Set(c, f, v);
			go.SetActive(true);
			return c;
		}

		static Text Txt() => new GameObject("text").AddComponent<Text>();

		static T Win<T>() where T : AUIMessageWin
		{
			var w = Make<T>(("m_TitleText", Txt()), ("m_aMessageTexts", new[] { Txt(), Txt() }));
			w.IsVisible = false;
			return w;
		}

		static void Defs(int charaId, params CWeaponDef[] weapons)
		{
			var db = CResourceManager.Instance.DB;
			var c = ScriptableObject.CreateInstance<CSO_CharacterDef>();
			c.m_Def = new CCharacterDef { id = charaId, eCharaType = ECharacter.PC_Yuzuki };
			db.SetupCharacterDefTableBySOList(new[] { c }, DateTime.Now);
			db.SetupWeaponDefTableBySOList(weapons.Select(w => { var so = ScriptableObject.CreateInstance<CSO_WeaponDef>(); so.m_Def = w; return so; }).ToArray(), DateTime.Now);
		}

		[Fact]
		public void CharacterCustom_WeaponCostumeRadioSendsTakeTheServersValues_ARefusedCostumeKeepsTheOutfit()
		{
			using var server = new LocalGameServer()
				.Reply(new PBCustomizeWeaponResp { Slot1Id = 11, Slot2Id = 12, Slot3Id = 13, Slot4Id = 14 })
				.Reply(new PBCustomizeCostumeResp { HeadCostumeId = 5, FaceCostumeId = 6, UpperCostumeId = 7, LowerCostumeId = 8 })
				.Reply(new PBCustomizeRadioResp { Radio1Id = 21, Radio2Id = 22, Radio3Id = 23 })
				.Reply(new PBCustomizeCostumeResp { status = PBCustomizeCostumeResp.Status.ITEM_NOT_FOUND, HeadCostumeId = 99 });
			Defs(7);
			var chara = new CUserCharacterData { characterId = 7 };
			chara.weaponSlotTable[2] = 3;
			var results = new List<bool>();

			chara.SendWeaponData(results.Add, null);
			RunUntil(() => results.Count == 1);
			chara.SendClothesData(results.Add, null);
			RunUntil(() => results.Count == 2);
			chara.SendChatData(results.Add, null);
			RunUntil(() => results.Count == 3);
			chara.SendClothesData(results.Add, null);
			RunUntil(() => results.Count == 4);

			Assert.Equal(new[] { true, true, true, false }, results);
			Assert.Equal(new long[] { 11, 12, 3 }, new[] { chara.weaponSlotTable[0], chara.weaponSlotTable[1], chara.weaponSlotTable[2] });
			Assert.Equal((5, 6, 7, 8), (chara.ClothesIdHead, chara.ClothesIdFace, chara.ClothesIdTops, chara.ClothesIdBottoms));
			Assert.Equal(new[] { 21, 22, 23 }, new[] { chara.GetChatMessageId(0), chara.GetChatMessageId(1), chara.GetChatMessageId(2) });
			Assert.Equal(new uint[] { 90100, 90000, 90200, 90000 }, Commands(server));
		}

		WeaponRepairWindow Repair(long belongingId, out CUICmnMessageWin confirm, out CUICmnMessageWin dialog, out CUICmnMessageWin goldShop)
		{
			Defs(7, new CWeaponDef { id = 301, name = "Rifle", eWeaponType = EWeaponType.AssaultRifle, eRarety = (ERarety)3, weight = 10,
				perfParamsList = new List<CWeaponPerfParams> { new CWeaponPerfParams { durability = 100 } } });
			User.SetWeaponData(new CUserWeaponData { belongingId = belongingId, weaponId = 301, fatigue = 50 }, true);
			var w = Make<WeaponRepairWindow>(("repairWindow", confirm = Win<CUICmnMessageWin>()), ("m_CmnMessageWin", dialog = Win<CUICmnMessageWin>()),
				("m_GoldShopWin", goldShop = Win<CUICmnMessageWin>()), ("TapLock", new GameObject("lock")));
			Set(w, "nowSelectWeaponData", User.GetWeaponData(belongingId));
			return w;
		}

		[Fact]
		public void WeaponRepair_MedalRepairStartsTheTimer_ReceiptFinishesIt_ShortMedalSendsNothing()
		{
			var begin = new DateTime(2030, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			using var server = new LocalGameServer()
				.Reply(new PBWeaponRepairResp { status = PBWeaponRepairResp.Status.SUCCESS, RepairStartDate = begin.Ticks, RepairEndDate = begin.AddHours(1).Ticks });
			var receipt = new PBWeaponRepairReceiptResp { RepaireReceipts = new List<PBWeaponRepairReceiptResp.RepairReceipt> {
					new PBWeaponRepairReceiptResp.RepairReceipt { status = PBWeaponRepairReceiptResp.RepairReceipt.Status.SUCCESS, WeaponId = 55 } } };
			var w = Repair(55, out var confirm, out var dialog, out _);
			int cost = CUserData.CalcWeaponRepairPriceGMoney(CUserData.CalcWeaponRepairDuration(User.GetWeaponData(55)));
			Assert.True(cost > 0);

			User.GMoney = (uint)cost - 1;
			w.OnClickRepairButton();
			Assert.False(confirm.IsVisible);
			Assert.True(dialog.IsVisible);

			User.GMoney = (uint)cost;
			w.OnClickRepairButton();
			Press(confirm, 0);
			RunUntil(() => User.GetWeaponData(55).RepairEndDate != DateTime.MinValue);
			Assert.Equal((begin, begin.AddHours(1)), (User.GetWeaponData(55).RepairBeginDate, User.GetWeaponData(55).RepairEndDate));
			RunUntil(() => dialog.TitleText == "修理開始" && server.Requests.Count == 2);

			server.Reply(receipt);
			w.OnClickFinishRepairButton();
			RunUntil(() => User.GetWeaponData(55).RepairEndDate == DateTime.MinValue);
			Assert.Equal(0f, User.GetWeaponData(55).Fatigue);
			Assert.Equal(new uint[] { 40310, 160000, 40510 }, Commands(server));
		}

		[Fact]
		public void WeaponRepair_GoldSpeedUp_ShortGoldOffersTheShop_PaidOneFinishesTheRepair()
		{
			using var server = new LocalGameServer().Reply(new PBWeaponSpeedRepairResp { status = PBWeaponSpeedRepairResp.Status.SUCCESS });
			var w = Repair(56, out var confirm, out _, out var goldShop);
			int cost = CUserData.CalcWeaponInstantRepairPriceRMoney(CUserData.CalcWeaponRepairDuration(User.GetWeaponData(56)), false);

			User.RBuyMoney = (uint)cost - 1;
			w.OnClickSpeedRepairButton();
			Assert.True(goldShop.IsVisible);
			Assert.False(confirm.IsVisible);

			User.RBuyMoney = (uint)cost;
			w.OnClickSpeedRepairButton();
			Press(confirm, 0);
			RunUntil(() => User.GetWeaponData(56).Fatigue == 0f);
			Assert.Equal(40410u, Commands(server)[0]);
			Assert.False(PBWeaponSpeedRepair.Deserialize(Convert.FromHexString(server.Requests.First()["send2"])).ImmediateCompletion);
		}

		[Fact]
		public void Shop_ListLoadsFromTheServer_MedalBuyTakesTheServersBalance_ShortMedalSendsNothing()
		{
			using var server = new LocalGameServer()
				.Reply(new PBShopListResp { Shops = new List<PBShopListResp.Shop> { new PBShopListResp.Shop { ShopId = 5, Name = "Boost", Description = "", IconResPath = "", PriceMedal = 120, PriceGold = -1,
					ShopItemElements = new List<PBShopListResp.ShopItemElement> { new PBShopListResp.ShopItemElement { ShopItemType = (int)EShopItemType.BoostItem, MasterId = 1, Num = 1 } } } } })
				.Reply(new PBShoppingItemResp { status = PBShoppingItemResp.Status.SUCCESS, Medal = 380, GiftGold = 2, BuyGold = 3 });
			bool loaded = false;
			SingletonBase<ShopDataManager>.Instance.InitializShopData(() => loaded = true, () => Assert.Fail("list failed"), null);
			RunUntil(() => loaded);
			var data = Assert.Single(SingletonBase<ShopDataManager>.Instance.GetScrollDataList(EShopItemType.BoostItem));
			var msg = Win<CUICmnMessageWin>();
			var tab = new CUIShopManager.CTab { m_TabButton = new GameObject("tab").AddComponent<Button>(), m_On = new GameObject("on"), m_Off = new GameObject("off") };
			var shop = Make<CUIShopManager>(("m_UICmnMsgWin", msg), ("m_ColorSet", ScriptableObject.CreateInstance<CColorSet>()),
				("m_TabList", new List<CUIShopManager.CTab> { tab }), ("m_FirstTabType", CUIShopManager.ETabTypes.RECOMMEND));
			Set(Get<object>(shop, "m_ColorSet"), "m_ColorSet", new List<CColorSetRecord>());
			var buy = typeof(CUIShopManager).GetMethod("BuyItem", Any);

			User.GMoney = 119;
			buy.Invoke(shop, new object[] { data, false });
			RunUntil(() => msg.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Single(server.Requests);

			User.GMoney = 500;
			buy.Invoke(shop, new object[] { data, false });
			Assert.Equal("購入確認", msg.TitleText);
			Press(msg, 0);
			RunUntil(() => msg.TitleText == "購入完了");
			Assert.Equal((380u, 5u), (User.GMoney, User.RMoney));
			var sent = PBShoppingItem.Deserialize(Convert.FromHexString(server.Requests.ElementAt(1)["send2"]));
			Assert.Equal((5, PBShoppingItem.PaymentType.MEDAL), (sent.ShopId, sent.payment_type));
		}

		[Fact]
		public void Gacha_MachineListIsSplitIntoTheLimitedWeaponAndCostumeTabs()
		{
			PBGachaMachineResp.GachaMachine M(int id, PBGachaMachineResp.GachaMachineType t) => new PBGachaMachineResp.GachaMachine { MachineId = id, MachineType = t, Name = "m" + id, Description = "", TicketName = "", IconResPath = "" };
			using var server = new LocalGameServer().Reply(new PBGachaMachineResp { status = PBGachaMachineResp.Status.SUCCESS, GachaMachines = new List<PBGachaMachineResp.GachaMachine> {
				M(1, PBGachaMachineResp.GachaMachineType.WEAPON), M(2, PBGachaMachineResp.GachaMachineType.LIMITED), M(3, PBGachaMachineResp.GachaMachineType.COSTUME), M(4, PBGachaMachineResp.GachaMachineType.WEAPON) } });
			var tabs = new[] { Make<CGacha_BaseCategory>(), Make<CGacha_BaseCategory>(), Make<CGacha_BaseCategory>() };
			Make<CGacha_Root>(("m_LimitedObject", tabs[0]), ("m_WeaponsObject", tabs[1]), ("m_DressesObject", tabs[2]));

			int[] Ids(CGacha_BaseCategory c) => Get<List<Hashtable>>(c, "m_MachineList").Select(h => (int)h["id"]).ToArray();
			RunUntil(() => Ids(tabs[2]).Length > 0);
			Assert.Equal(new[] { 2 }, Ids(tabs[0]));
			Assert.Equal(new[] { 1, 4 }, Ids(tabs[1]));
			Assert.Equal(new[] { 3 }, Ids(tabs[2]));
			Assert.Equal((true, false), (tabs[0].gameObject.activeSelf, tabs[1].gameObject.activeSelf));
			Assert.Equal(130000u, LocalGameServer.CommandOf(server.Requests.First()));
		}

		(ShopGoldListPanel, CUICmnMessageWin, ShopGoldAgeCheckWindow, ShopGoldListNode) GoldShop(PBShopListResp.PaidItem item)
		{
			var state = (Purchaser.InitializeState?)null;
			CMonoSingleton<Purchaser>.Instance.Initialize(s => state = s);
			RunUntil(() => state != null);
			Assert.Equal(Purchaser.InitializeState.Success, state);
			var msg = Win<CUICmnMessageWin>();
			var age = Win<ShopGoldAgeCheckWindow>();
			var panel = Make<ShopGoldListPanel>(("m_MessageWin", msg), ("ageCheckWin", age));
			var node = Make<ShopGoldListNode>();
			typeof(ShopGoldListNode).GetProperty("CacheData").SetValue(node, item);
			return (panel, msg, age, node);
		}

		[Fact]
		public void GoldPurchase_AgeCheckedThenTheStoreAnswersUnpaid_NothingIsGrantedOrBooked()
		{
			var item = new PBShopListResp.PaidItem { ProductId = "gold_120", Name = "120 Gold", Value = 120 };
			using var server = new LocalGameServer()
				.Reply(new PBShopListResp { PaidItems = new List<PBShopListResp.PaidItem> { item } })
				.Reply(new PBAgeCheckResp { status = PBAgeCheckResp.Status.SUCCESS });
			var (panel, msg, _, node) = GoldShop(item);

			panel.OnClickGoldBuyButton(node);
			Press(msg, 0);
			RunUntil(() => msg.TitleText == "購入失敗");

			Assert.Equal(new uint[] { 120100, 140210 }, Commands(server));
			Assert.Equal(120, PBAgeCheck.Deserialize(Convert.FromHexString(server.Requests.Last()["send2"])).BuyPrice);
			Assert.Equal(0u, User.RMoney);
			Assert.Empty(CMonoSingleton<Purchaser>.Instance.GetPendingProducts());
		}

		[Fact]
		public void GoldPurchase_NoAgeOpensTheAgeWindow_OverTheMonthlyLimitIsRefused_NeitherReachesTheStore()
		{
			var item = new PBShopListResp.PaidItem { ProductId = "gold_120", Name = "120 Gold", Value = 120 };
			using var server = new LocalGameServer()
				.Reply(new PBShopListResp { PaidItems = new List<PBShopListResp.PaidItem> { item } })
				.Reply(new PBAgeCheckResp { status = PBAgeCheckResp.Status.PLAYER_AGE_NOT_DATA })
				.Reply(new PBAgeCheckResp { status = PBAgeCheckResp.Status.USE_GOLD_LIMIT_OVER });
			var (panel, msg, age, node) = GoldShop(item);
			StandInStore.SetNextPurchaseResult(true);

			panel.OnClickGoldBuyButton(node);
			Press(msg, 0);
			RunUntil(() => age.IsVisible);
			Assert.Equal(2, server.Requests.Count);

			age.Close(null);
			panel.OnClickGoldBuyButton(node);
			Press(msg, 0);
			RunUntil(() => msg.TitleText == "購入制限");
			for (int i = 0; i < 10; i++) EngineHost.Step();
			Assert.Equal(new uint[] { 120100, 140210, 140210 }, Commands(server));
			Assert.Empty(CMonoSingleton<Purchaser>.Instance.GetPendingProducts());
		}

		public override void Dispose()
		{
			StandInStore.SetNextPurchaseResult(false);
			base.Dispose();
		}
	}
}
