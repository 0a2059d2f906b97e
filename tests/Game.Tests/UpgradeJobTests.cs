using System;
using System.Linq;
using System.Collections.Generic;
using Pb;
using UnityEngine;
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
			using var server = new LocalGameServer()
				.Reply(new PBWeaponDecomposeResp { status = PBWeaponDecomposeResp.Status.SUCCESS, DecompItems = new List<PBWeaponDecomposeResp.DecompItem> { new PBWeaponDecomposeResp.DecompItem { ItemId = Scrap, Num = 4 } } })
				.Reply(new PBWeaponDecomposeResp { status = PBWeaponDecomposeResp.Status.ERROR_NOT_DECOMPOSE });
			var user = CSaveDataManager.Instance.UserData;
			foreach (long id in new long[] { 11, 12, 13 }) user.SetWeaponData(new CUserWeaponData { belongingId = id, weaponId = Rifle }, true);
			var chara = new CUserCharacterData { characterId = Chara };
			chara.weaponSlotTable[0] = 11;
			user.SetCharacterData(chara);
			user.SetMaterialData(new CUserMaterialData { materialId = Scrap, count = 1 });
			new GameObject("icons").AddComponent<IconPool>();

			var go = new GameObject("WeaponDecomposeWindow");
			go.SetActive(false);
			var window = go.AddComponent<WeaponDecomposeWindow>();
			CUICmnMessageWin message = Window(new GameObject("message")), alert = Window(new GameObject("alert"));
			var result = Window<CUIWeaponDecomposeWin>(new GameObject("result"), w =>
			{
				var item = Under<RectTransform>(w.gameObject, "Item");
				Set(item.gameObject.AddComponent<CUIWeaponDecomposeNode>(), "icon", item.gameObject.AddComponent<Image>());
				Set(w, "m_ItemBase", item);
				Set(w, "m_ListParent", Under<RectTransform>(w.gameObject, "List"));
				Set(w, "CloseButton", Under<Button>(w.gameObject, "Close"));
			});
			var tapLock = new GameObject("TapLock");
			foreach (var (f, v) in new (string, object)[] { ("m_CmnMessageWin", message), ("alertWindow", alert), ("m_DecomposeWin", result), ("TapLock", tapLock) }) Set(window, f, v);
			go.SetActive(true);
			void Select(long id) => Set(window, "nowSelectWeaponData", user.GetWeaponData(id));

			Select(11);
			window.OnClickDecomposeButton();
			RunUntil(() => message.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("装備中の武器は分解できません。", Message(message));
			Assert.Empty(server.Requests);
			PressOk(message);

			Select(12);
			window.OnClickDecomposeButton();
			PressOk(alert);
			RunUntil(() => user.GetWeaponData(12) == null);
			Assert.Equal(12, Sent(server.Requests.Last(), new PBWeaponDecompose()).WeaponId);
			Assert.Equal(5, user.GetMaterialData(Scrap).Count);
			RunUntil(() => result.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.False(tapLock.activeSelf);
			RunUntil(() => alert.WindowState == AUIMessageWin.EWindowState.Closed);

			Select(13);
			window.OnClickDecomposeButton();
			PressOk(alert);
			RunUntil(() => server.Requests.Count == 2 && message.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("Rifleの分解に失敗しました。", Message(message));
			Assert.NotNull(user.GetWeaponData(13));
			Assert.Equal(5, user.GetMaterialData(Scrap).Count);
		}

		[Fact]
		public void CharacterUpgrade_SpendsChipsAndMedalsForTheServersExp_AndARefusalChangesNothing()
		{
			using var server = new LocalGameServer()
				.Reply(new PBCharacterReinforceResp { status = PBCharacterReinforceResp.Status.SUCCESS, ReinforceExp = 120 })
				.Reply(new PBCharacterReinforceResp { status = PBCharacterReinforceResp.Status.FAILURE });
			var user = CSaveDataManager.Instance.UserData;
			user.Exp = 300; // player level 2, the cap of the character level
			user.GMoney = 1000;
			user.SetCharacterData(new CUserCharacterData { characterId = Chara });
			user.SetChipData(new CUserChipData { chipId = Chip, count = 5 });
			var funds = new GameObject("funds");
			funds.SetActive(false);
			CUIFundagePanel.instance = funds.AddComponent<CUIFundagePanel>();
			var medals = Under<Text>(funds, "Medals");
			foreach (var (f, v) in new (string, object)[] { ("m_GMoneyText", medals), ("PlayerName", Under<Text>(funds)), ("staminaGaugeFill", Under<Image>(funds)) }) Set(CUIFundagePanel.instance, f, v);

			var go = new GameObject("CharacterUpgradeWindow");
			go.SetActive(false);
			var manager = go.AddComponent<CUICharacterUpgradeManager>();
			var reinforce = Under<CharaReinforceWindow>(go);
			var confirm = new GameObject("Confirm");
			confirm.transform.SetParent(reinforce.transform);
			Under<RectTransform>(confirm, "Dialogue");
			Set(reinforce, "upgradeConfirmWindow", confirm);
			var detail = Under<CUICharacterUpgradeDetailWindow>(go);
			var levelUp = Under<CUICharacterLevelUpAnimation>(go);
			Set(levelUp, "m_Animator", levelUp.gameObject.AddComponent<Animator>());
			levelUp.gameObject.SetActive(false);
			var column = Under<CharaUpGradeItemColum>(detail.gameObject);
			column.gameObject.SetActive(false);
			Set(column, "TotalCountText", Under<Text>(column.gameObject));
			Set(detail, "m_MaterialColumList", new List<CharaUpGradeItemColum> { column });
			Set(detail, "m_CharacterLevelUpAnimation", levelUp);
			var message = Window(new GameObject("message"));
			foreach (var (f, v) in new (string, object)[] { ("ReinforceWindow", reinforce), ("m_CmnMessageWin", message), ("DetailWindow", detail) }) Set(manager, f, v);
			go.SetActive(true);
			// what the detail window holds after two chips are added: the chosen chips, their exp and medal cost
			void Choose()
			{
				column.Setdata(new CUserChipData(user.GetChipData(Chip)));
				Set(column, "expItemCount", 2);
				manager.SetMaterialManeger(new CUICharacterUpgradeScrollData(user.GetCharacterData(Chara)) { m_nAddExp = (uint)column.GetUpgradePoint(), m_nUpgradeCost = column.GetUpgradeCost() });
			}

			Choose();
			manager.OnClickDecideButton();
			RunUntil(() => levelUp.gameObject.activeSelf);
			var sent = Sent(server.Requests.Last(), new PBCharacterReinforce());
			Assert.Equal((int)ECharacter.PC_Yuzuki, sent.CharacterId);
			Assert.Equal((Chip, 2), (sent.Materials.Single().ChipId, sent.Materials.Single().Num));
			var upgraded = new CUICharacterUpgradeScrollData(user.GetCharacterData(Chara));
			Assert.Equal((120u, 1), (upgraded.Exp, upgraded.Level));
			Assert.Equal(3, user.GetChipData(Chip).Count);
			Assert.Equal(900u, user.GMoney);
			Assert.Contains("900", medals.text);

			Choose();
			manager.OnClickDecideButton();
			RunUntil(() => server.Requests.Count == 2 && message.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("データエラー", message.TitleText);
			Assert.Equal((120u, 3, 900u), (user.GetCharacterData(Chara).Exp, user.GetChipData(Chip).Count, user.GMoney));
		}
	}
}
