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

		static PBPlayerWeaponResp.Weapon Weapon(long i_Id, int i_Fatigue, DateTime i_Begin, DateTime i_End) =>
			new PBPlayerWeaponResp.Weapon { Id = i_Id, WeaponId = Rifle, Level = 1, Fatigue = i_Fatigue, RepairBeginDate = i_Begin.Ticks, RepairEndDate = i_End.Ticks, WeaponReinforceParam = new PBPlayerWeaponResp.WeaponReinforceParam() };

		[Fact]
		public void WeaponRepair_ShortMedalIsRefused_ARepairIsStartedAndSpedUp_AnEndedOneIsReceived()
		{
			PastTheTutorial();
			var now = DateTime.UtcNow;
			uint repair = new PBWeaponRepair().CmdNo, speed = new PBWeaponSpeedRepair().CmdNo, receipt = new PBWeaponRepairReceipt().CmdNo;
			using var server = new LocalGameServer(true)
				.ReplyTo(repair, new PBWeaponRepairResp { status = PBWeaponRepairResp.Status.SUCCESS, RepairStartDate = now.Ticks, RepairEndDate = now.AddHours(1).Ticks })
				.ReplyTo(speed, new PBWeaponSpeedRepairResp { status = PBWeaponSpeedRepairResp.Status.SUCCESS })
				.ReplyTo(receipt, new PBWeaponRepairReceiptResp { RepaireReceipts = new List<PBWeaponRepairReceiptResp.RepairReceipt> {
					new PBWeaponRepairReceiptResp.RepairReceipt { status = PBWeaponRepairReceiptResp.RepairReceipt.Status.SUCCESS, WeaponId = 56 } } });
			for (int i = 0; i < 4; i++)
				server.ReplyTo(new PBPlayerWeapon().CmdNo, new PBPlayerWeaponResp { Weapons = new List<PBPlayerWeaponResp.Weapon> { Weapon(55, 50, DateTime.MinValue, DateTime.MinValue), Weapon(56, 30, now.AddHours(-2), now.AddHours(-1)) } });
			TitleToHome();
			// home's upgrade button, the room's repair, the first row
			Line("MainMenu/WeaponUpgrade");
			Line("WeaponRepair");
			User.GMoney = 0;
			Line("Content/0/Button");
			Line("RepairButton");
			var w = UnityEngine.Object.FindObjectOfType<WeaponRepairWindow>();
			CUICmnMessageWin dialog = Get<CUICmnMessageWin>(w, "m_CmnMessageWin"), confirm = Get<CUICmnMessageWin>(w, "repairWindow");
			RunUntil(() => dialog.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("Medalが不足しています", dialog.TitleText);
			Assert.DoesNotContain(repair, Commands(server));
			Answer(dialog, "ButtonSetA/OkButton");

			User.GMoney = 10000;
			Line("RepairButton");
			Answer(confirm, "ButtonSetB/OkButton");
			RunUntil(() => dialog.TitleText == "修理開始");
			Answer(dialog, "ButtonSetA/OkButton");
			User.RBuyMoney = 10000;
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
