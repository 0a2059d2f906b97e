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
		public void WeaponDecompose_RefusesAnEquippedWeapon_RemovesTheWeaponAndAddsTheMaterials_KeepsItWhenTheServerRefuses()
		{
			uint decompose = new PBWeaponDecompose().CmdNo;
			using var server = new LocalGameServer()
				.ReplyTo(decompose, new PBWeaponDecomposeResp { status = PBWeaponDecomposeResp.Status.SUCCESS, DecompItems = new List<PBWeaponDecomposeResp.DecompItem> { new PBWeaponDecomposeResp.DecompItem { ItemId = Scrap, Num = 4 } } })
				.ReplyTo(decompose, new PBWeaponDecomposeResp { status = PBWeaponDecomposeResp.Status.ERROR_NOT_DECOMPOSE });
			int Decomposes() => server.Requests.Count(r => LocalGameServer.CommandOf(r) == decompose);
			var user = CSaveDataManager.Instance.UserData;
			foreach (long id in new long[] { 11, 12, 13 }) user.SetWeaponData(new CUserWeaponData { belongingId = id, weaponId = Rifle }, true);
			var chara = new CUserCharacterData { characterId = Chara };
			chara.weaponSlotTable[0] = 11;
			user.SetCharacterData(chara);
			user.SetMaterialData(new CUserMaterialData { materialId = Scrap, count = 1 });
			Host.SceneTable.Register();
			Host.SceneTable.Managers();
			// the window opens over home, which holds the icons
			SceneManager.LoadScene("home");
			RunUntil(() => IconPool.instance != null);
			var window = WeaponDecomposeWindow.GetInstance(null);
			CUICmnMessageWin message = Get<CUICmnMessageWin>(window, "m_CmnMessageWin"), alert = Get<CUICmnMessageWin>(window, "alertWindow");
			var result = Get<CUIWeaponDecomposeWin>(window, "m_DecomposeWin");
			var tapLock = Get<GameObject>(window, "TapLock");
			void Select(long id) => Set(window, "nowSelectWeaponData", user.GetWeaponData(id));

			Select(11);
			window.OnClickDecomposeButton();
			RunUntil(() => message.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("装備中の武器は分解できません。", Message(message));
			Assert.Equal(0, Decomposes());
			PressOk(message);

			Select(12);
			window.OnClickDecomposeButton();
			PressOk(alert);
			RunUntil(() => user.GetWeaponData(12) == null);
			Assert.Equal(12, Sent(server.Requests.Last(r => LocalGameServer.CommandOf(r) == decompose), new PBWeaponDecompose()).WeaponId);
			Assert.Equal(5, user.GetMaterialData(Scrap).Count);
			RunUntil(() => result.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.False(tapLock.activeSelf);
			RunUntil(() => alert.WindowState == AUIMessageWin.EWindowState.Closed);

			Select(13);
			window.OnClickDecomposeButton();
			PressOk(alert);
			RunUntil(() => Decomposes() == 2 && message.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("Rifleの分解に失敗しました。", Message(message));
			Assert.NotNull(user.GetWeaponData(13));
			Assert.Equal(5, user.GetMaterialData(Scrap).Count);
		}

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
