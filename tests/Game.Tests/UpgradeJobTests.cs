using System;
using System.Linq;
using System.Collections.Generic;
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class UpgradeJobTests : EngineTest
	{
		// the shipped master data: the rifle, the scrap material, the chip and Yuzuki with three levels
		const int Rifle = 16777472, Chip = 16777232, Scrap = 901, Chara = 2;

		[Fact]
		public void CharacterUpgrade_SpendsChipsAndMedalsForTheServersExp_AndARefusalChangesNothing()
		{
			uint reinforce = new PBCharacterReinforce().CmdNo;
			using var server = new LocalGameServer()
				.ReplyTo(reinforce, new PBCharacterReinforceResp { status = PBCharacterReinforceResp.Status.SUCCESS, ReinforceExp = 120 })
				.ReplyTo(reinforce, new PBCharacterReinforceResp { status = PBCharacterReinforceResp.Status.FAILURE });
			var user = CSaveDataManager.Instance.UserData;
			user.Exp = 300; // player level 2, the cap of the character level
			user.GMoney = 1000;
			user.SetCharacterData(new CUserCharacterData { characterId = Chara });
			user.SetChipData(new CUserChipData { chipId = Chip, count = 5 });
			Host.SceneTable.Register();
			SceneManager.LoadScene("CharacterUpgrade");
			RunUntil(() => AGameInfo.Current is CGameInfo_CharacterUpgrade info && info.IsMatchInProgress);
			var manager = UnityEngine.Object.FindObjectOfType<CUICharacterUpgradeManager>();
			var detail = Get<CUICharacterUpgradeDetailWindow>(manager, "DetailWindow");
			var column = detail.GetMaterialList().Single();
			var levelUp = Get<CUICharacterLevelUpAnimation>(detail, "m_CharacterLevelUpAnimation");
			var message = Get<CUICmnMessageWin>(manager, "m_CmnMessageWin");
			var medals = Get<Text>(CUIFundagePanel.instance, "m_GMoneyText");
			// what the detail window holds after two chips are added: the chosen chips, their exp and medal cost
			void Choose()
			{
				column.Setdata(new CUserChipData(user.GetChipData(Chip)));
				Set(column, "expItemCount", 2);
				manager.SetMaterialManeger(new CUICharacterUpgradeScrollData(user.GetCharacterData(Chara)) { m_nAddExp = (uint)column.GetUpgradePoint(), m_nUpgradeCost = column.GetUpgradeCost() });
			}

			Choose();
			manager.OnClickDecideButton();
			RunUntil(() => user.GetChipData(Chip).Count == 3 && levelUp.gameObject.activeSelf);
			var sent = Sent(server.Requests.Last(r => LocalGameServer.CommandOf(r) == reinforce), new PBCharacterReinforce());
			Assert.Equal((int)ECharacter.PC_Yuzuki, sent.CharacterId);
			Assert.Equal((Chip, 2), (sent.Materials.Single().ChipId, sent.Materials.Single().Num));
			var upgraded = new CUICharacterUpgradeScrollData(user.GetCharacterData(Chara));
			Assert.Equal((120u, 1), (upgraded.Exp, upgraded.Level));
			Assert.Equal(3, user.GetChipData(Chip).Count);
			Assert.Equal(900u, user.GMoney);
			Assert.Contains("900", medals.text);

			Choose();
			manager.OnClickDecideButton();
			RunUntil(() => server.Requests.Count(r => LocalGameServer.CommandOf(r) == reinforce) == 2 && message.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("データエラー", message.TitleText);
			Assert.Equal((120u, 3, 900u), (user.GetCharacterData(Chara).Exp, user.GetChipData(Chip).Count, user.GMoney));
		}
	}
}
