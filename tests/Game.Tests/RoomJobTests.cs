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
		// the shipped rifle
		const int Rifle = 16777472;

		public override void Dispose()
		{
			HomeSceneManager.instance = null;
			base.Dispose();
		}

		// presses a control once it is listed (by its name, or its path where names repeat); a tap ends on the next frame
		static void Line(string i_Name)
		{
			RunUntil(() => Host.Presses.Handle("").Contains(i_Name.Split('#')[0].Substring(i_Name.LastIndexOf('/') + 1)), 1800);
			Assert.StartsWith("pressed", Host.Presses.Handle("press " + i_Name));
			EngineHost.Run(2);
		}

		// a message window's button, once the window has opened; then it closes
		static void Answer(AUIMessageWin i_Win, string i_Button)
		{
			RunUntil(() => i_Win.WindowState == AUIMessageWin.EWindowState.Opened);
			Line(i_Win.name + "/" + i_Button);
			RunUntil(() => i_Win.WindowState == AUIMessageWin.EWindowState.Closed);
		}

		// the player whom the server's stand-in keeps (the tutorial done), with what the replies of the named classes hold
		void Player(string i_More) => System.IO.File.WriteAllText(System.IO.Path.Combine(m_DataPath, "GameServer.json"),
			"{\"Uiid\":\"u\",\"PlayerId\":\"7\",\"Name\":\"Ann\",\"TutorialStatus\":\"1000\"," + i_More.Replace('\'', '"') + "}");

		// two rifles, one worn, one whose repair has ended
		const string Weapons = "'PBPlayerWeaponResp':{'Weapons':[{'Id':55,'WeaponId':16777472,'Level':1,'Fatigue':50,'WeaponReinforceParam':{}}," +
			"{'Id':56,'WeaponId':16777472,'Level':1,'Fatigue':30,'RepairBeginDate':1,'RepairEndDate':2,'WeaponReinforceParam':{}}]}";

		[Fact]
		public void WeaponRepair_StartedForMedals_SpeedUpRefusedForTooLittleGold_ThenSpedUp_AnEndedOneReceived()
		{
			long now = DateTime.UtcNow.Ticks;
			Player("'Medal':1000,'BuyGold':0," + Weapons + ",'PBWeaponRepairResp':{'RepairStartDate':" + now + ",'RepairEndDate':" + (now + TimeSpan.TicksPerHour) +
				"},'PBWeaponRepairReceiptResp':{'RepaireReceipts':[{'status':'SUCCESS','WeaponId':56}]}");
			uint repair = new PBWeaponRepair().CmdNo, speed = new PBWeaponSpeedRepair().CmdNo, receipt = new PBWeaponRepairReceipt().CmdNo;
			using var server = new LocalGameServer(true);
			TitleToHome();
			// home's upgrade button, the room's repair, the worn rifle's row
			Line("MainMenu/WeaponUpgrade");
			Line("WeaponRepair");
			Line("Content/0/Button");
			var w = UnityEngine.Object.FindObjectOfType<WeaponRepairWindow>();
			CUICmnMessageWin dialog = Get<CUICmnMessageWin>(w, "m_CmnMessageWin"), confirm = Get<CUICmnMessageWin>(w, "repairWindow"), shop = Get<CUICmnMessageWin>(w, "m_GoldShopWin");
			Line("RepairButton");
			Answer(confirm, "ButtonSetB/OkButton");
			RunUntil(() => dialog.TitleText == "修理開始");
			Answer(dialog, "ButtonSetA/OkButton");
			Assert.True(User.GetWeaponData(55).RepairEndDate > DateTime.UtcNow);
			Line("SpeedRepairButton");
			Answer(shop, "ButtonSetB/CancelButton");
			Assert.DoesNotContain(speed, Commands(server));

			User.RBuyMoney = 1000;
			Line("SpeedRepairButton");
			Answer(confirm, "ButtonSetB/OkButton");
			RunUntil(() => User.GetWeaponData(55).Fatigue == 0f);
			Line("Content/1/Button");
			Line("FinishRepairButton");
			RunUntil(() => User.GetWeaponData(56).Fatigue == 0f);
			Assert.Equal(new[] { repair, speed, receipt }, Commands(server).Where(c => c == repair || c == speed || c == receipt));
		}
	}
}
