using Pb;
using UnityEngine;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	// The item box's jobs as the user does them: typed presses from home
	public class ItemBoxJobTests : EngineTest
	{
		public override void Dispose()
		{
			HomeSceneManager.instance = null;
			base.Dispose();
		}

		// presses a control once it can be pressed (by its name, or its path where names repeat); a tap ends on the next frame
		static void Line(string i_Name)
		{
			string answer = "";
			for (int i = 0; i < 1800 && !answer.StartsWith("pressed"); i++) { answer = Host.Presses.Handle("press " + i_Name); EngineHost.Step(); System.Threading.Thread.Sleep(4); }
			Assert.StartsWith("pressed", answer);
			EngineHost.Run(2);
		}

		[Fact]
		public void AWeaponRowsSellButton_OpensTheSellWindow_WhoseSaleSellsTheWeapon()
		{
			PastTheTutorial(",\"PBPlayerWeaponResp\":{\"Weapons\":[{\"Id\":101,\"WeaponId\":16777472,\"Level\":1},{\"Id\":102,\"WeaponId\":16777472,\"Level\":1}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			foreach (string name in new[] { "SubMenu", "ItemBox", "ScrollEx/1/Plate0/SellActiveButton", "SellButton" }) Line(name);
			var confirm = Object.FindObjectOfType<CUIBuyWindowController>().GetCmnMessageWin();
			RunUntil(() => confirm.WindowState == AUIMessageWin.EWindowState.Opened);
			Line("ButtonSetB/OkButton");
			// the sale's answer leaves one of the two
			RunUntil(() => (User.GetWeaponData(101) == null) != (User.GetWeaponData(102) == null));
			Assert.Contains(new PBSellItem().CmdNo, Commands(server));
		}
	}
}
