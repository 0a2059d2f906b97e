using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using Pb;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class UpgradeJobTests : EngineTest
	{
		const int Rifle = 170000001, Chip = 700, Scrap = 900, Chara = 3;

		// master data as the Resources folder holds it: a weapon, a material, a chip, a character with three levels and the player levels
		public UpgradeJobTests()
		{
			string res = Path.Combine(m_DataPath, "Resources");
			void Def(string folder, string json)
			{
				Directory.CreateDirectory(Path.Combine(res, "ScriptableObjects", folder));
				File.WriteAllText(Path.Combine(res, "ScriptableObjects", folder, "def.json"), "{\"m_Def\":" + json + "}");
			}
			Def("WeaponDef", "{\"id\":" + Rifle + ",\"eWeaponType\":" + (int)EWeaponType.AssaultRifle + ",\"name\":\"Rifle\"}");
			Def("MaterialDef", "{\"id\":" + Scrap + ",\"name\":\"Scrap\",\"reinforcePoint\":10}");
			Def("ChipDef", "{\"id\":" + Chip + ",\"name\":\"Chip\",\"reinforcePoint\":60,\"reinforcePriceGMoney\":50}");
			Def("CharaDef", "{\"id\":" + Chara + ",\"eCharaType\":" + (int)ECharacter.PC_Yuzuki + ",\"firstName\":\"Yuzuki\",\"perfParamsList\":[{\"necessaryExp\":0},{\"necessaryExp\":100},{\"necessaryExp\":300}]}");
			Def("PlayerLevelDef", "{\"id\":1,\"levelDataList\":[{\"necessaryExp\":10},{\"necessaryExp\":20},{\"necessaryExp\":30},{\"necessaryExp\":40}]}");
			Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", res);
		}

		public override void Dispose()
		{
			Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", null);
			base.Dispose();
		}

		static void Set(object o, string field, object v)
		{
			for (var t = o.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(o, v); return; }
			}
			throw new MissingFieldException(o.GetType().Name, field);
		}

		static T Under<T>(GameObject parent, string name = null) where T : Component
		{
			var go = new GameObject(name ?? typeof(T).Name);
			go.transform.SetParent(parent.transform);
			return go.AddComponent<T>();
		}

		static void Click(Button b) => b.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left });

		// a message window as its prefab holds it: title, two message lines, button sets A (Ok) and B (Ok/Cancel)
		static T Window<T>(string name, Action<T> more = null) where T : AUIMessageWin
		{
			var go = new GameObject(name);
			go.SetActive(false);
			go.AddComponent<RectTransform>();
			var w = go.AddComponent<T>();
			Set(w, "m_TitleText", Under<Text>(go, "Title"));
			Set(w, "m_aMessageTexts", new[] { Under<Text>(go, "Msg0"), Under<Text>(go, "Msg1") });
			if (w is CUICmnMessageWin)
			{
				GameObject a = new GameObject("SetA"), b = new GameObject("SetB");
				a.transform.SetParent(go.transform); b.transform.SetParent(go.transform);
				Set(w, "m_ButtonSetA_Root", a); Set(w, "m_ButtonSetB_Root", b);
				Set(w, "m_ButtonSetA_OkButton", Under<Button>(a, "Ok"));
				Set(w, "m_ButtonSetB_OkButton", Under<Button>(b, "Ok"));
				Set(w, "m_ButtonSetB_CancelButton", Under<Button>(b, "Cancel"));
			}
			more?.Invoke(w);
			go.SetActive(true);
			return w;
		}

		static void PressOk(CUICmnMessageWin w)
		{
			RunUntil(() => w.WindowState == AUIMessageWin.EWindowState.Opened);
			Click((Button)typeof(CUICmnMessageWin).GetField(w.ButtonSet == CUICmnMessageWin.EButtonSet.Ok ? "m_ButtonSetA_OkButton" : "m_ButtonSetB_OkButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(w));
		}

		static string Message(AUIMessageWin w, int i = 0) => ((Text[])typeof(AUIMessageWin).GetField("m_aMessageTexts", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(w))[i].text;

		static T Sent<T>(LocalGameServer server, T into) where T : PBBase
		{
			var form = server.Requests.Last();
			Assert.Equal(into.CmdNo, LocalGameServer.CommandOf(form));
			return (T)typeof(T).GetMethod("Deserialize", new[] { typeof(byte[]), typeof(T) }).Invoke(null, new object[] { Convert.FromHexString(form["send2"]), into });
		}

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
			CUICmnMessageWin message = Window<CUICmnMessageWin>("message"), alert = Window<CUICmnMessageWin>("alert");
			var result = Window<CUIWeaponDecomposeWin>("result", w =>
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
			Assert.Equal(12, Sent(server, new PBWeaponDecompose()).WeaponId);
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
			user.Exp = 25;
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
			var message = Window<CUICmnMessageWin>("message");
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
			var sent = Sent(server, new PBCharacterReinforce());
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
