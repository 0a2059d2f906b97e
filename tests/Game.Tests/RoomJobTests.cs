using System;
using System.Collections.Generic;
using System.Linq;
using Pb;
using UnityEngine;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	// The out-game rooms' jobs as the user does them: typed presses from home
	public class RoomJobTests : EngineTest
	{
		// a message window's button, once the window has opened; then it closes
		static void Answer(AUIMessageWin i_Win, string i_Button)
		{
			// A press is sent only once the window reports Opened.
			RunUntil(() => i_Win.WindowState == AUIMessageWin.EWindowState.Opened);
			// The press path is the window's object name joined to the button path, such as its
			// ButtonSetB/OkButton.
			Press(i_Win.name + "/" + i_Button);
			// Waiting for Closed makes the next step start with the window gone.
			RunUntil(() => i_Win.WindowState == AUIMessageWin.EWindowState.Closed);
		}

		// the player whom the server's stand-in keeps (the tutorial done), with what the replies of the named classes hold
		void Player(string i_More) => PastTheTutorial("," + i_More.Replace('\'', '"'));

		// two rifles, one worn, one whose repair has ended
		const string Weapons = "'PBPlayerWeaponResp':{'Weapons':[{'Id':55,'WeaponId':16777472,'Level':1,'Fatigue':50,'WeaponReinforceParam':{}}," +
			"{'Id':56,'WeaponId':16777472,'Level':1,'Fatigue':30,'RepairBeginDate':1,'RepairEndDate':2,'WeaponReinforceParam':{}}]}";

		[Fact]
		public void WeaponRepair_AnEndedOneReceivedFromHomesList_AtOnceRefusedForTooLittleGold_StartedForMedals_ThenSpedUp()
		{
			// The repair reply's start is now and its end an hour later, so the started repair is
			// still running when checked below.
			long now = DateTime.UtcNow.Ticks;
			Player("'Medal':1000,'BuyGold':10,'PBPlayerInfoHomeResp':{'RepairedWeaponIds':[56]}," + Weapons + ",'PBWeaponRepairResp':{'RepairStartDate':" + now + ",'RepairEndDate':" + (now + TimeSpan.TicksPerHour) +
				"},'PBWeaponRepairReceiptResp':{'RepaireReceipts':[{'status':'SUCCESS','WeaponId':56}]}");
			// Command numbers are read from new messages, to filter the recorded requests.
			uint repair = new PBWeaponRepair().CmdNo, speed = new PBWeaponSpeedRepair().CmdNo, receipt = new PBWeaponRepairReceipt().CmdNo;
			using var server = new LocalGameServer(true);
			TitleToHome();
			// home lists the repaired rifle after the unlock panels: its finish button receives it
			Press("StoryUnlockPanel");
			// While a character unlock panel is listed, each pass presses it, and a pass that
			// presses ends the wait only if that press answers null; once none is listed, the wait
			// ends when RepairFinshButton appears, so any number of panels is cleared first.
			RunUntil(() => Host.Presses.Handle("").Contains("CharacterUnlockPanel") ? Host.Presses.Handle("press CharacterUnlockPanel") == null : Host.Presses.Handle("").Contains("RepairFinshButton"), 1800);
			Press("RepairFinshButton");
			// The receipt's success brings the rifle's fatigue to 0.
			RunUntil(() => User.GetWeaponData(56).Fatigue == 0f);
			// home's upgrade button, the room's repair, the worn rifle's row
			Press("MainMenu/WeaponUpgrade");
			Press("WeaponRepair");
			Press("Content/0/Button");
			var w = UnityEngine.Object.FindObjectOfType<WeaponRepairWindow>();
			// Three windows by reflection: the general dialog, the repair confirm and the gold
			// shop offer.
			CUICmnMessageWin dialog = Get<CUICmnMessageWin>(w, "m_CmnMessageWin"), confirm = Get<CUICmnMessageWin>(w, "repairWindow"), shop = Get<CUICmnMessageWin>(w, "m_GoldShopWin");
			// 10 Gold: at once (11) is short of it and offers the gold shop, the speed-up (7) is not
			Press("ImmediateCompletionButton");
			// Cancelling the gold shop offer sends nothing.
			Answer(shop, "ButtonSetB/CancelButton");
			Press("RepairButton");
			// The repair confirm's OK starts the repair with Medals.
			Answer(confirm, "ButtonSetB/OkButton");
			RunUntil(() => dialog.TitleText == "修理開始");
			Answer(dialog, "ButtonSetA/OkButton");
			// The end date came from the repair reply: now plus an hour.
			Assert.True(User.GetWeaponData(55).RepairEndDate > DateTime.UtcNow);
			Press("SpeedRepairButton");
			Answer(confirm, "ButtonSetB/OkButton");
			// The speed-up finishes the repair and clears its fatigue.
			RunUntil(() => User.GetWeaponData(55).Fatigue == 0f);
			// Only these three, in this order: the home receipt, the repair, the speed-up; the
			// refused at-once press sent none of them.
			Assert.Equal(new[] { receipt, repair, speed }, Commands(server).Where(c => c == repair || c == speed || c == receipt));
		}

		[Fact]
		public void GoldShop_OpensItsListOnEntry_APurchaseIsAgeCheckedRefusingAnEmptyYear_ThenEndsUnpaid_ItsShopRowBuysAWeaponWithMedals()
		{
			// No bought Gold, and a shop list of one paid item.
			Player("'Medal':1000,'BuyGold':0,'PBShopListResp':{'PaidItems':[{'ProductId':'gold_120','Name':'120 Gold','Value':120}]}");
			uint age = new PBAgeCheck().CmdNo, input = new PBAgeInput().CmdNo;
			// the stand-in knows no age: the server asks for one
			using var server = new LocalGameServer(true);
			TitleToHome();
			// the shop's boost item, short of Gold, offers the gold shop
			foreach (string name in new[] { "SubMenu", "Shop", "TabBOOSTITEM/Button", "TabBOOSTITEM/Page/List/Content/0" }) Press(name);
			var shop = UnityEngine.Object.FindObjectOfType<CUIShopManager>();
			// The boost item's detail window must open before its Gold button.
			RunUntil(() => Get<CUIShopProductDetailWin>(shop, "ProductDetailWin").WindowState == AUIMessageWin.EWindowState.Opened);
			Press("GoldButotn");
			// The offer's OK opens the gold shop.
			Answer(Get<CUICmnMessageWin>(shop, "m_UICmnMsgWin"), "ButtonSetB/OkButton");
			Press("BuyButton");
			// Of the gold list panels, the one active in the hierarchy.
			var panel = UnityEngine.Object.FindObjectsOfType<ShopGoldListPanel>().Single(p => p.gameObject.activeInHierarchy);
			CUICmnMessageWin msg = Get<CUICmnMessageWin>(panel, "m_MessageWin");
			var ageWin = Get<ShopGoldAgeCheckWindow>(panel, "ageCheckWin");
			// The age window has a message window of its own.
			CUICmnMessageWin ageMsg = Get<CUICmnMessageWin>(ageWin, "m_MessageWin");
			// The buy message's OK leads to the age window.
			Answer(msg, "ButtonSetB/OkButton");
			RunUntil(() => ageWin.WindowState == AUIMessageWin.EWindowState.Opened);
			// Deciding with no year typed gives the input error.
			Press("DecideButton");
			RunUntil(() => ageMsg.TitleText == "入力エラー");
			Answer(ageMsg, "ButtonSetA/OkButton");
			// A year and month are typed before deciding again.
			Assert.StartsWith("typed", Host.Presses.Handle("type inputAnNoDomini 1990"));
			Assert.StartsWith("typed", Host.Presses.Handle("type inputMonth 4"));
			Press("DecideButton");
			// the confirm's Ok turns the window into the request's wait
			RunUntil(() => ageMsg.TitleText == "入力確認" && ageMsg.WindowState == AUIMessageWin.EWindowState.Opened);
			// Pressed by its full path, under the age window.
			Press("ageCheckWin/MessageWin/ButtonSetB/OkButton");
			RunUntil(() => ageMsg.TitleText == "登録完了");
			Answer(ageMsg, "ButtonSetA/OkButton");
			// The purchase ends with the failure title.
			RunUntil(() => msg.TitleText == "購入失敗");
			// An age check, the age input, then a second age check.
			Assert.Equal(new[] { age, input, age }, Commands(server).Where(c => c == age || c == input));
			var sent = Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == input), new PBAgeInput());
			// The input request carries the typed 1990 and 4.
			Assert.Equal((1990, 4), (sent.Year, sent.Month));
			// Nothing is left pending with the purchaser.
			Assert.Empty(CMonoSingleton<Purchaser>.Instance.GetPendingProducts());
			// the top window's Shop row: its weapon list's row buys the shipped rifle with Medals
			Answer(msg, "ButtonSetA/OkButton");
			foreach (string name in new[] { "ShopTopWindow/CategoryList/Shop", "SubCategoryList/Weapon", "WeaponListPanel/List/Content/0/Node/BuyButton" }) Press(name);
			// The true argument lets GetComponentInChildren find the buy controller while it is
			// inactive.
			var buy = UnityEngine.Object.FindObjectOfType<ShopTopWindow>().GetComponentInChildren<ShopBuyController>(true);
			RunUntil(() => Get<CUIShopProductDetailWin>(buy, "detailWin").WindowState == AUIMessageWin.EWindowState.Opened);
			Press("MedalButton");
			var confirm = Get<CUICmnMessageWin>(buy, "m_UICmnMsgWin");
			RunUntil(() => confirm.WindowState == AUIMessageWin.EWindowState.Opened);
			// The confirm's OK is pressed by its full path under the buy controller.
			Press("BuyController/UICmnMsgWin/ButtonSetB/OkButton");
			// A shopping request is sent.
			RunUntil(() => Commands(server).Contains(new PBShoppingItem().CmdNo));
		}

		[Fact]
		public void TreasureBox_ABoxIsOpened_ThenSpedUpForGoldPayingTheGiftFirst()
		{
			// the first-view guides seen; two closed boxes
			Player("'Medal':1000,'GiftGold':30,'BuyGold':100,'PBViewedListResp':{'ViewedTutorialPage':[15,16,21]},'PBTreasureListResp':{'TreasureBoxes':[{'Id':1,'Name':'box1','Status':'CLOSE','OpenTime':3600,'OpenCost':50},{'Id':2,'Name':'box2','Status':'CLOSE','OpenTime':60}]}");
			uint open = new PBTreasureOpen().CmdNo, speed = new PBTreasureSpeedOpen().CmdNo;
			using var server = new LocalGameServer(true);
			TitleToHome();
			Press("SideMenu/TreasureBox");
			RunUntil(() => UnityEngine.Object.FindObjectOfType<TreasureBoxList>() != null);
			var boxes = UnityEngine.Object.FindObjectOfType<TreasureBoxList>();
			var ctrl = Get<TreasureOpenWindowController>(boxes, "treasureOpenWindowController");
			// The first node's data must be loaded before its button is pressed.
			RunUntil(() => Get<List<TreasureBoxNode>>(boxes, "nodeList")[0].CacheData != null);
			var msg = Get<CUICmnMessageWin>(ctrl, "cmnMessageWin");
			Press("Box0/UnopenedFrame/OpenButton");
			// The open reply shows the start title before its OK.
			RunUntil(() => msg.TitleText == "開封開始");
			Answer(msg, "ButtonSetA/OkButton");
			// no key: the gold window's OK pays with Gold
			Press("Box0/UnopenedFrame/SpeedOpenButton");
			// The gold window's OK sits at OKObject/OKButton.
			Answer(Get<TreasureGoldOpenWindow>(ctrl, "treasureGoldOpenWin"), "OKObject/OKButton");
			var result = Get<TreasureOpenResultWin>(ctrl, "treasureOpenResult");
			RunUntil(() => result.WindowState == AUIMessageWin.EWindowState.Opened);
			var sent = Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == speed), new PBTreasureSpeedOpen());
			// The speed-up names box 1 and pays with Gold.
			Assert.Equal((1, true), (sent.Id, sent.UseGold));
			Assert.Equal(1, Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == open), new PBTreasureOpen()).Id);
			// 50 Gold: the 30 gifted first, then 20 of the 100 bought
			Assert.Equal((0u, 80u), (User.RGiftMoney, User.RBuyMoney));
		}

		[Fact]
		public void WeaponDecompose_FromTheUpgradeRoom_RemovesTheWeaponAndAddsTheMaterials_KeepsOneTheServerRefuses()
		{
			// Two rifles, one material 901 held, and a decompose reply that gives 4 of it.
			Player("'PBViewedListResp':{'ViewedTutorialPage':[0,6]},'PBPlayerWeaponResp':{'Weapons':[{'Id':12,'WeaponId':16777472,'Level':1,'WeaponReinforceParam':{}},{'Id':13,'WeaponId':16777472,'Level':1,'WeaponReinforceParam':{}}]}," +
				"'PBPlayerItemResp':{'Items':[{'Id':901,'ItemType':1,'Num':1}]},'PBWeaponDecomposeResp':{'DecompItems':[{'ItemId':901,'Num':4}]}");
			uint decompose = new PBWeaponDecompose().CmdNo;
			using var server = new LocalGameServer(true);
			TitleToHome();
			Press("MainMenu/WeaponUpgrade");
			Press("WeaponBreakUp");
			Press("CategoryAssaultRifle");
			var window = UnityEngine.Object.FindObjectOfType<WeaponDecomposeWindow>();
			// The decompose confirm and the window's message window.
			CUICmnMessageWin alert = Get<CUICmnMessageWin>(window, "alertWindow"), message = Get<CUICmnMessageWin>(window, "m_CmnMessageWin");
			void Decompose(long i_Id)
			{
				SelectWeaponListNode row = null;
				// The row is found by the weapon's id, so the list's order doesn't matter; row is
				// set by the predicate and its name gives the press path.
				RunUntil(() => (row = UnityEngine.Object.FindObjectsOfType<SelectWeaponListNode>().FirstOrDefault(n => n.CacheData?.BelongingId == i_Id)) != null);
				Press("Content/" + row.name + "/Button");
				Press("DecomposeButton");
				RunUntil(() => alert.WindowState == AUIMessageWin.EWindowState.Opened);
				Press("alertWindow/ButtonSetB/OkButton");
				// Waits for the confirm to close before the caller goes on.
				RunUntil(() => alert.WindowState == AUIMessageWin.EWindowState.Closed);
			}

			Decompose(12);
			RunUntil(() => User.GetWeaponData(12) == null);
			// 1 held + 4 given = 5.
			Assert.Equal(5, User.GetMaterialData(901).Count);
			// The result window opens after a success.
			RunUntil(() => Get<CUIWeaponDecomposeWin>(window, "m_DecomposeWin").WindowState == AUIMessageWin.EWindowState.Opened);
			// Queued before the next decompose, so that request gets this refusal ahead of the
			// plain answer.
			server.ReplyTo(decompose, new PBWeaponDecomposeResp { status = PBWeaponDecomposeResp.Status.ERROR_NOT_DECOMPOSE });
			Press("DecomposeWin/CloseButton");
			Decompose(13);
			RunUntil(() => message.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("Rifleの分解に失敗しました。", Message(message));
			// The refused rifle is still held.
			Assert.NotNull(User.GetWeaponData(13));
		}

		// the result closed by the header's back button, not its own: the removed rifle is no longer selected, so it can't be sent again
		[Fact]
		public void WeaponDecompose_TheResultClosedByTheBackButton_ClearsTheRemovedWeaponsSelection_NoDecomposeButtonLeftToSendItAgain()
		{
			// One rifle and the same material reply as above.
			Player("'PBViewedListResp':{'ViewedTutorialPage':[0,6]},'PBPlayerWeaponResp':{'Weapons':[{'Id':12,'WeaponId':16777472,'Level':1,'WeaponReinforceParam':{}}]}," +
				"'PBPlayerItemResp':{'Items':[{'Id':901,'ItemType':1,'Num':1}]},'PBWeaponDecomposeResp':{'DecompItems':[{'ItemId':901,'Num':4}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			foreach (string name in new[] { "MainMenu/WeaponUpgrade", "WeaponBreakUp", "CategoryAssaultRifle" }) Press(name);
			var window = UnityEngine.Object.FindObjectOfType<WeaponDecomposeWindow>();
			// the category's own back action is pushed during its move (1.2 s), before the result's
			RunUntil(() => !Get<GameObject>(window, "CategoryList").activeSelf);
			Press("Content/0/Button");
			Press("DecomposeButton");
			Answer(Get<CUICmnMessageWin>(window, "alertWindow"), "ButtonSetB/OkButton");
			var result = Get<CUIWeaponDecomposeWin>(window, "m_DecomposeWin");
			RunUntil(() => result.WindowState == AUIMessageWin.EWindowState.Opened);
			// The header's back button, not the result's own, closes it.
			Press("headerTitle/BackButton");
			RunUntil(() => result.WindowState == AUIMessageWin.EWindowState.Closed);
			Assert.Null(User.GetWeaponData(12));
			// DecomposeButton no longer takes a press.
			Assert.DoesNotContain("pressed", Host.Presses.Handle("press DecomposeButton"));
		}

		[Fact]
		public void CharacterCustom_AWeaponPickedForASlotIsSentAndComesBackAfterARelaunch()
		{
			Player("'PBViewedListResp':{'ViewedTutorialPage':[7,8,9,10]},'PBPlayerWeaponResp':{'Weapons':[{'Id':31,'WeaponId':16777472,'Level':1,'WeaponReinforceParam':{}}]}");
			using (var server = new LocalGameServer(true))
			{
				TitleToHome();
				// Slot 1, the category, the first rifle, then equip.
				foreach (string name in new[] { "Equip", "Item0/SlotButton", "CategoryUnknown", "Content/0/Button", "equipButton" }) Press(name);
				RunUntil(() => Commands(server).Contains(new PBCustomizeWeapon().CmdNo));
				// The picked rifle 31 is sent as slot 1.
				Assert.Equal(31, Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == new PBCustomizeWeapon().CmdNo), new PBCustomizeWeapon()).Slot1Id);
				EngineHost.Run(30);
				// the custom menu stays open: home's button stays
				Assert.Contains("HomeButton", Host.Presses.Handle(""));
				// the equip steps back one entry, to the weapon window's categories; the header's back then closes it to the custom menu
				RunUntil(() => Host.Presses.Handle("").Contains("CategoryUnknown"));
				Press("headerTitle/BackButton");
				RunUntil(() => Host.Presses.Handle("").Contains("Item0/SlotButton") && !Host.Presses.Handle("").Contains("CategoryUnknown"));
			}
			EngineHost.Reset();
			using (var server = new LocalGameServer(true))
			{
				TitleToHome();
				// Slot index 0 is the one sent as Slot1Id, so it must hold 31 after the relaunch.
				RunUntil(() => User.GetCharacterData(User.PlayCharacterId)?.GetWeaponBelongingId(0) == 31);
			}
		}

		[Fact]
		public void Gacha_ASingleAndAMultiDrawShowTheirResult_TheNextBannersGoldSingleIsPressable_ItsMultiShortOfGoldRefuses()
		{
			// Machines: 1 single for 100 Medals, 2 multi for 1000 Medals, 3 single for 50 Gold, 4
			// multi for 500 Gold; with 1500 Medals and 50 Gold, 100 + 1000 Medals fit and only the
			// 50 Gold single does.
			Player("'Medal':1500,'BuyGold':50,'PBViewedListResp':{'ViewedTutorialPage':[13]},'PBGachaMachineResp':{'GachaMachines':[{'MachineId':1,'Name':'W','MachineType':'WEAPON','PriceType':'MEDAL','Price':100,'Rotate':1,'Priority':1}," +
				"{'MachineId':2,'Name':'W10','MachineType':'WEAPON','PriceType':'MEDAL','Price':1000,'Rotate':10,'Priority':1},{'MachineId':3,'Name':'C','MachineType':'COSTUME','PriceType':'GOLD','Price':50,'Rotate':1,'Priority':2}," +
				"{'MachineId':4,'Name':'C10','MachineType':'COSTUME','PriceType':'GOLD','Price':500,'Rotate':10,'Priority':2}]}," +
				"'PBGachaLotteryResp':{'GachaResults':[{'Rarity':1,'ItemType':4,'ItemId':16777472,'Num':1}]}");
			uint lottery = new PBGachaLottery().CmdNo;
			using var server = new LocalGameServer(true);
			TitleToHome();
			Press("SubMenu");
			Press("Gacha");
			var execute = UnityEngine.Object.FindObjectOfType<CGacha_Execute>();
			// each draw's confirm, then the result's return button once the effect has shown the result
			foreach (string draw in new[] { "SingleGachaButton/Button", "MultiGachaButton/Button" })
			{
				Press(draw);
				Answer(Get<CUICmnMessageWin>(execute, "m_CommonWindow"), "ButtonSetB/OkButton");
				// The result's buttons appear after the effect.
				RunUntil(() => Get<GameObject>(execute, "m_ButtonRoot").activeSelf, 3000);
				// The lottery reply's item is shown by name.
				Assert.Equal("Rifle", Get<UnityEngine.UI.Text>(execute, "m_WeaponName").text);
				Press("ReturnButton");
			}
			// the Gold banner: 50 Gold takes its single, not its multi
			Press("rightButton");
			EngineHost.Run(10);
			// The 500 Gold multi is refused with 50 Gold.
			Assert.Contains("can't be used now", Host.Presses.Handle("press MultiGachaButton/Button"));
			Press("SingleGachaButton/Button");
			Answer(Get<CUICmnMessageWin>(execute, "m_CommonWindow"), "ButtonSetB/OkButton");
			// Waits for the third lottery request.
			RunUntil(() => Commands(server).Count(c => c == lottery) == 3);
			// Machines 1, 2 and 3 in order; machine 4 is never requested.
			Assert.Equal(new[] { 1, 2, 3 }, server.Requests.Where(r => LocalGameServer.CommandOf(r) == lottery).Select(r => Sent(r, new PBGachaLottery()).MachineId));
		}

		// a draw the server refuses: after the error window's OK the draw buttons come back and draw again
		[Fact]
		public void Gacha_ADrawTheServerFails_AfterTheErrorsOkTheSingleDrawIsPressableAgain()
		{
			// The lottery reply fails.
			Player("'Medal':1500,'PBViewedListResp':{'ViewedTutorialPage':[13]},'PBGachaMachineResp':{'GachaMachines':[{'MachineId':1,'Name':'W','MachineType':'WEAPON','PriceType':'MEDAL','Price':100,'Rotate':1,'Priority':1}]}," +
				"'PBGachaLotteryResp':{'status':'FAILURE'}");
			uint lottery = new PBGachaLottery().CmdNo;
			using var server = new LocalGameServer(true);
			TitleToHome();
			Press("SubMenu");
			Press("Gacha");
			var window = Get<CUICmnMessageWin>(UnityEngine.Object.FindObjectOfType<CGacha_Execute>(), "m_CommonWindow");
			Press("SingleGachaButton/Button");
			Answer(window, "ButtonSetB/OkButton");
			// The failure shows the error title in the same window.
			RunUntil(() => window.TitleText == "通信エラー");
			Answer(window, "ButtonSetA/OkButton");
			Press("SingleGachaButton/Button");
			Answer(window, "ButtonSetB/OkButton");
			// A second lottery request shows the draw worked again.
			RunUntil(() => Commands(server).Count(c => c == lottery) == 2);
		}
		[Fact]
		public void CharacterCustom_TheChatWindowsNoneRowEmptiesThePickedSlot_TheHeadersBackSendsTheSlots()
		{
			// Two chat items, set as radios 1 and 2.
			Player("'PBViewedListResp':{'ViewedTutorialPage':[7,8,9,10,11,12]},'PBPlayerItemResp':{'Items':[{'Id':1,'ItemType':2,'Num':1},{'Id':2,'ItemType':2,'Num':1}]}," +
				"'PBCharacterInfoResp':{'CharacterInfo':[{'CharacterId':1,'WeaponSlot1Id':-1,'WeaponSlot2Id':-1,'WeaponSlot3Id':-1,'WeaponSlot4Id':-1,'Radio1Id':1,'Radio2Id':2}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			// the slots come with home's sync
			RunUntil(() => User.GetCharacterData(User.PlayCharacterId)?.GetChatMessageId(1) == 2);
			// Slot1 is the second slot, index 1.
			foreach (string name in new[] { "Equip", "SelectChat", "Slot1" }) Press(name);
			Press("Content/0/Button");
			var chara = User.GetCharacterData(User.PlayCharacterId);
			// Slot 0 keeps 1; slot 1 is emptied to 0 by the none row.
			Assert.Equal((1, 0), (chara.GetChatMessageId(0), chara.GetChatMessageId(1)));
			// the header's back button closes the window, which sends the slots
			Press("headerTitle/BackButton");
			RunUntil(() => Commands(server).Contains(new PBCustomizeRadio().CmdNo));
			// The emptied second slot is sent as Radio2Id 0.
			Assert.Equal(0, Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == new PBCustomizeRadio().CmdNo), new PBCustomizeRadio()).Radio2Id);
		}
		[Fact]
		public void CharacterCustom_TheNextCharacterDecidedInTheSelectIsSentAndPlayed()
		{
			Player("'PBViewedListResp':{'ViewedTutorialPage':[7,8,9,10,11,12]},'PBCharacterInfoResp':{'CharacterInfo':[{'CharacterId':1,'WeaponSlot1Id':-1,'WeaponSlot2Id':-1,'WeaponSlot3Id':-1,'WeaponSlot4Id':-1}," +
				"{'CharacterId':2,'WeaponSlot1Id':-1,'WeaponSlot2Id':-1,'WeaponSlot3Id':-1,'WeaponSlot4Id':-1}]}");
			uint last = new PBLastCharacter().CmdNo;
			using var server = new LocalGameServer(true);
			TitleToHome();
			// rightButton moves to character 2 before deciding.
			foreach (string name in new[] { "Equip", "SelectCharacter", "rightButton", "decideButton" }) Press(name);
			RunUntil(() => User.PlayCharacterId == 2);
			// The last request is read, as earlier ones may be recorded too.
			Assert.Equal(2, Sent(server.Requests.Where(r => LocalGameServer.CommandOf(r) == last).Last(), new PBLastCharacter()).CharacterId);
		}
		[Fact]
		public void CharacterUpgrade_ARowsTwoChipsAreSpentWithMedalsForTheServersExp()
		{
			const int Chip = 16777232;
			// 1000 Medals, 5 of the chip, and a reinforce reply giving 120 exp.
			Player("'LastCharacterId':'1','Medal':1000,'Exp':300,'PBCharacterInfoResp':{'CharacterInfo':[{'CharacterId':1,'WeaponSlot1Id':-1,'WeaponSlot2Id':-1,'WeaponSlot3Id':-1,'WeaponSlot4Id':-1}," +
				"{'CharacterId':2,'WeaponSlot1Id':-1,'WeaponSlot2Id':-1,'WeaponSlot3Id':-1,'WeaponSlot4Id':-1}]},'PBPlayerItemResp':{'Items':[{'Id':16777232,'ItemType':10,'Num':5}]}," +
				"'PBCharacterReinforceResp':{'ReinforceExp':120}");
			uint reinforce = new PBCharacterReinforce().CmdNo;
			using var server = new LocalGameServer(true);
			TitleToHome();
			// home's upgrade button, the room's character upgrade, Yuzuki's row, two of the shipped chip (to level 1, under the player's level 2), the decide button, the confirm
			foreach (string name in new[] { "MainMenu/WeaponUpgrade", "CharacterUpgrade", "Content/1/UpgradeButton", "Chip/AddButton", "Chip/AddButton", "DecideButton", "Dialogue/OkButton" }) Press(name);
			var manager = UnityEngine.Object.FindObjectOfType<CUICharacterUpgradeManager>();
			var levelUp = Get<CUICharacterLevelUpAnimation>(Get<CUICharacterUpgradeDetailWindow>(manager, "DetailWindow"), "m_CharacterLevelUpAnimation");
			// 5 − 2 = 3 chips left, and the level-up animation shows.
			RunUntil(() => User.GetChipData(Chip).Count == 3 && levelUp.gameObject.activeSelf);
			var sent = Sent(server.Requests.Last(r => LocalGameServer.CommandOf(r) == reinforce), new PBCharacterReinforce());
			// One material entry: the chip, 2 of it, for this character.
			Assert.Equal(((int)ECharacter.PC_Yuzuki, Chip, 2), (sent.CharacterId, sent.Materials.Single().ChipId, sent.Materials.Single().Num));
			// The server's 120 exp is kept; 1000 − 900 = 100 Medals spent.
			Assert.Equal((120u, 900u), (User.GetCharacterData(2).Exp, User.GMoney));
		}
		// a new player's level caps the character's: the row opens with its chip buttons off
		[Fact]
		public void CharacterUpgrade_ARowAtThePlayersLevelTakesNoChip()
		{
			// No Exp given, unlike the test above.
			Player("'LastCharacterId':'1','PBPlayerItemResp':{'Items':[{'Id':16777232,'ItemType':10,'Num':5}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			foreach (string name in new[] { "MainMenu/WeaponUpgrade", "CharacterUpgrade", "Content/1/UpgradeButton" }) Press(name);
			// Runs the engine on before trying the chip button.
			EngineHost.Run(2);
			// The chip's add button is refused.
			Assert.Contains("can't be used now", Host.Presses.Handle("press Chip/AddButton"));
		}
		[Fact]
		public void WeaponRepair_ARepairWhoseEndHasPassedIsReceivedByFinishRepairButton()
		{
			Player("'PBPlayerWeaponResp':{'Weapons':[{'Id':56,'WeaponId':16777472,'Level':1,'Fatigue':30,'RepairBeginDate':1,'RepairEndDate':2,'WeaponReinforceParam':{}}]}," +
				"'PBWeaponRepairReceiptResp':{'RepaireReceipts':[{'status':'SUCCESS','WeaponId':56}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			// The worn rifle's row, then its finish button.
			foreach (string name in new[] { "MainMenu/WeaponUpgrade", "WeaponRepair", "Content/0/Button", "FinishRepairButton" }) Press(name);
			RunUntil(() => User.GetWeaponData(56).Fatigue == 0f);
			// The receipt names rifle 56 only.
			Assert.Equal(56, Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == new PBWeaponRepairReceipt().CmdNo), new PBWeaponRepairReceipt()).WeaponIds.Single());
		}
		// the custom's weapon select: a rifle whose repair has ended is received by its equip button
		[Fact]
		public void CharacterCustom_ARepairedWeaponIsReceivedByTheEquipButton()
		{
			Player("'PBViewedListResp':{'ViewedTutorialPage':[7,8,9,10]}," + Weapons + ",'PBWeaponRepairReceiptResp':{'RepaireReceipts':[{'status':'SUCCESS','WeaponId':56}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			// Content/1 is the second rifle, the one whose repair has ended.
			foreach (string name in new[] { "Equip", "Item0/SlotButton", "CategoryUnknown", "Content/1/Button", "equipButton" }) Press(name);
			RunUntil(() => User.GetWeaponData(56).Fatigue == 0f);
			// One receipt, for rifle 56.
			Assert.Equal(56, Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == new PBWeaponRepairReceipt().CmdNo), new PBWeaponRepairReceipt()).WeaponIds.Single());
		}
		// Tohka wears her preset tops, which can't be equipped again; the tops beside it are equipped and sent
		[Fact]
		public void CharacterCustom_TheCostumeBesideTheWornPresetIsEquippedAndSent()
		{
			// Two tops, 101 and 103.
			Player("'PBViewedListResp':{'ViewedTutorialPage':[7,8,9,10,11,12]},'PBPlayerItemResp':{'Items':[{'Id':101,'ItemType':5,'Num':1},{'Id':103,'ItemType':5,'Num':1}]}," +
				"'PBCharacterInfoResp':{'CharacterInfo':[{'CharacterId':1,'WeaponSlot1Id':-1,'WeaponSlot2Id':-1,'WeaponSlot3Id':-1,'WeaponSlot4Id':-1}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			// the list shows the costumes held as it opens: these come with home's sync
			RunUntil(() => User.GetClothesData(103) != null);
			foreach (string name in new[] { "Equip", "SelectClothes", "CategoryTops" }) Press(name);
			// Rows are found by costume id, so their order doesn't matter.
			string Row(int i_Id) => "Content/" + UnityEngine.Object.FindObjectsOfType<SelectClothesListNode>().First(n => n.CacheData?.ClothesId == i_Id).name + "/Button";
			Press(Row(101));
			// The worn preset's equip is refused.
			Assert.Contains("can't be used now", Host.Presses.Handle("press EquipButton"));
			Press(Row(103));
			Press("EquipButton");
			RunUntil(() => Commands(server).Contains(new PBCustomizeCostume().CmdNo));
			// The request sends 103 as the upper costume.
			Assert.Equal(103, Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == new PBCustomizeCostume().CmdNo), new PBCustomizeCostume()).UpperCostumeId);
		}
	}
}
