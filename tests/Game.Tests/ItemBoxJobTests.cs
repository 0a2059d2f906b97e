using System.Linq;
using Pb;
using UnityEngine;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	// The item box's jobs as the user does them: typed presses from home
	public class ItemBoxJobTests : EngineTest
	{
		[Fact]
		public void AWeaponRowsSellButton_OpensTheSellWindow_WhoseSaleSellsTheWeapon()
		{
			PastTheTutorial(",\"PBPlayerWeaponResp\":{\"Weapons\":[{\"Id\":101,\"WeaponId\":16777472,\"Level\":1},{\"Id\":102,\"WeaponId\":16777472,\"Level\":1}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			foreach (string name in new[] { "SubMenu", "ItemBox", "ScrollEx/1/Plate0/SellActiveButton", "SellButton" }) Press(name);
			var confirm = Object.FindObjectOfType<CUIBuyWindowController>().GetCmnMessageWin();
			RunUntil(() => confirm.WindowState == AUIMessageWin.EWindowState.Opened);
			Press("ButtonSetB/OkButton");
			// the sale's answer leaves one of the two
			RunUntil(() => (User.GetWeaponData(101) == null) != (User.GetWeaponData(102) == null));
			Assert.Contains(new PBSellItem().CmdNo, Commands(server));
		}

		// a worn weapon's repair button opens the repair confirm, whose OK sends its repair; a repaired one's button receives it
		[Fact]
		public void AWornWeaponsRepairButton_SendsItsRepair_ARepairedOnesButtonReceivesIt()
		{
			PastTheTutorial(",\"Medal\":1000,\"PBPlayerWeaponResp\":{\"Weapons\":[{\"Id\":101,\"WeaponId\":16777472,\"Level\":1,\"Fatigue\":30},{\"Id\":102,\"WeaponId\":16777472,\"Level\":1,\"RepairBeginDate\":1,\"RepairEndDate\":2}]}," +
				"\"PBWeaponRepairReceiptResp\":{\"RepaireReceipts\":[{\"status\":\"SUCCESS\",\"WeaponId\":102}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			foreach (string name in new[] { "SubMenu", "ItemBox", "RepairEndButton" }) Press(name);
			RunUntil(() => User.GetWeaponData(102).RepairEndDate == System.DateTime.MinValue);
			Press("RepairStartButton");
			var confirm = Object.FindObjectOfType<CUIBuyWindowController>().GetCmnMessageWin();
			RunUntil(() => confirm.WindowState == AUIMessageWin.EWindowState.Opened);
			Press("ButtonSetB/OkButton");
			RunUntil(() => Commands(server).Contains(new PBWeaponRepair().CmdNo));
			Assert.Equal(101, Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == new PBWeaponRepair().CmdNo), new PBWeaponRepair()).WeaponId);
		}

		// each page lists its kind of item; a plate's button opens its detail, the chat's for the character it names; the
		// costume page's category strip shows the next character's costumes
		[Fact]
		public void EachPagesRowOpensItsDetail_AndTheCategoryStripPicksItsCategory()
		{
			PastTheTutorial(",\"PBPlayerItemResp\":{\"Items\":[{\"Id\":101,\"ItemType\":5,\"Num\":1},{\"Id\":2,\"ItemType\":3,\"Num\":1},{\"Id\":901,\"ItemType\":1,\"Num\":5},{\"Id\":1,\"ItemType\":2,\"Num\":1}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			Press("SubMenu");
			Press("ItemBox");
			var box = Object.FindObjectOfType<CUI_NewItemBox>();
			foreach (var (tab, window, text, name) in new[] { ("CLOTHES", "m_CostumeDataWindow", "m_ClothesNameText", "TohkaTops"), ("MAP", "m_DataWindow", "m_MapName", "BaseMapB"),
				("MATERIAL", "m_DataWindow", "m_NameText", "Scrap"), ("RADIO_CHAT", "m_DataWindow", "m_NameText", "Tohka Thanks") })
			{
				Press("Tab" + tab + "/Button");
				Press("Tab" + tab + "/Page/Scroll/Content/0/Plate0/Button");
				var page = box.transform.Find("Tab" + tab + "/Page").GetComponent<MonoBehaviour>();
				Assert.Equal(name, Get<UnityEngine.UI.Text>(Get<Component>(page, window), text).text);
			}
			// the material page's chip category lists the chip a new save holds
			Press("TabMATERIAL/Button");
			Press("TabMATERIAL/Page/CategoryTabScrollEx/1");
			Press("TabMATERIAL/Page/Scroll/Content/0/Plate0/Button");
			Assert.Equal("PresetChip", Get<UnityEngine.UI.Text>(Get<Component>(box.transform.Find("TabMATERIAL/Page").GetComponent<CUI_NewItemBoxMaterial>(), "m_DataWindow"), "m_NameText").text);
			Press("TabCLOTHES/Button");
			Press("TabCLOTHES/Page/CategoryTabScrollEx/1");
			Assert.Equal(2, Get<int>(box.transform.Find("TabCLOTHES/Page").GetComponent<CUI_NewItemBoxCostume>(), "m_CurrentDispCharacterId"));
		}
	}
}
