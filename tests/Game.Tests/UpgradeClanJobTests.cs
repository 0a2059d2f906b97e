using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class UpgradeClanJobTests : EngineTest
	{
		const int Rifle = 170000002, Scrap = 901;

		// an R2 rifle with four levels, beside the shipped scrap material of 25 medals a rarity step
		public UpgradeClanJobTests()
		{
			string perf = "{\"normalStrengthParams\":{\"damageToHuman\":100,\"maxMagazineAmmoCount\":30}}";
			Def("WeaponDef", "{\"id\":" + Rifle + ",\"eWeaponType\":" + (int)EWeaponType.AssaultRifle + ",\"eRarety\":2,\"name\":\"Rifle\",\"perfParamsList\":[" + string.Join(",", Enumerable.Repeat(perf, 4)) + "]}");
			Host.SceneTable.Managers();
		}

		public override void Dispose()
		{
			HomeSceneManager.instance = null;
			base.Dispose();
		}

		[Fact]
		public void WeaponUpgrade_SendsTheWeaponAndMaterials_TheReplysLevelAndBonusesReachTheWeapon_AndAServerErrorChangesNothing()
		{
			PastTheTutorial();
			uint reinforce = new PBWeaponReinforce().CmdNo;
			using var server = new LocalGameServer(true)
				.ReplyTo(reinforce, new PBWeaponReinforceResp { status = PBWeaponReinforceResp.Status.SUCCESS, TargetWeapon = new PBWeaponReinforceResp.Weapon { WeaponId = 31, Level = 3, Fatigue = 5,
					WeaponReinforceParam = new PBWeaponReinforceResp.WeaponReinforceParam { DamageToHuman = 12, MaxMagazineAmmoCount = 4 } } })
				.ReplyTo(reinforce, new PBWeaponReinforceResp { status = PBWeaponReinforceResp.Status.ERROR_MATERIAL_FAILED });
			// the weapon screen steps home's state machine: home as the program opens it, its syncs done
			TitleToHome();
			RunUntil(() => Commands(server).Contains(new PBPlayerInfoHome().CmdNo));
			// the funds panel syncs after the upgrade: the server has booked the same cost
			server.ReplyTo(new PBPlayerInfoLW().CmdNo, new PBPlayerInfoLWResp { Medal = 800 });
			var user = CSaveDataManager.Instance.UserData;
			user.GMoney = 1000;
			user.SetWeaponData(new CUserWeaponData { belongingId = 31, weaponId = Rifle }, true);
			user.SetMaterialData(new CUserMaterialData { materialId = Scrap, count = 10 });

			var go = new GameObject("WeaponUpgrade");
			go.SetActive(false);
			var screen = go.AddComponent<CUIWeaponUpgrade>();
			var column = Under<WeaponMaterialColumn>(go);
			column.gameObject.SetActive(false);
			foreach (var (f, v) in new (string, object)[] { ("MaterialData", user.GetMaterialData(Scrap)), ("updateData", new CUserMaterialData { materialId = Scrap, count = 10 }), ("expItemCount", 3), ("succesItemCount", 1) }) Set(column, f, v);
			CUICmnMessageWin confirm = Window(new GameObject("confirm")), message = Window(new GameObject("message"));
			var result = Window<WeaponReinforceResultWindow>(new GameObject("result"), w =>
			{
				Set(w, "m_ParamObjList", Enumerable.Range(0, 9).Select(i => { var row = new GameObject("row" + i); row.transform.SetParent(w.transform);
					return new WeaponReinforceResultWindow.Add_Param_ResultObject { m_Value = Under<Text>(row), m_ResultValue = Under<Text>(row), m_PlusObj = new GameObject("plus"), m_DecObj = new GameObject("dec") }; }).ToList());
				foreach (var (f, v) in new (string, object)[] { ("effectAreaLabel", new GameObject("label")), ("lastStrip", new GameObject("strip")), ("stripLayout", Under<VerticalLayoutGroup>(w.gameObject)),
					("Rarity", Under<CUIRaritySetter>(w.gameObject)), ("WeaponName", Under<Text>(w.gameObject)) }) Set(w, f, v);
			});
			var statusAnimator = Under<Animator>(go);
			foreach (var (f, v) in new (string, object)[] { ("m_MaterialColumList", new List<WeaponMaterialColumn> { column }), ("m_AddMaterialWin", confirm), ("m_CmnMessageWin", message), ("m_ReinforceCompleteWin", result),
				("m_UIStatusAnimator", statusAnimator), ("m_ResultAnimator", Under<Animator>(go)), ("UpGradeUICanvas", Under<CanvasGroup>(go)), ("m_CompleteAnimationSkipCollider", Under<BoxCollider2D>(go)),
				("GaugeAllow", new GameObject("arrow")), ("m_WeaponGaugeExp", Under<WeaponUpgradeExpBar>(go)), ("m_WeaponGaugeSucces", Under<WeaponUpgradeExpBar>(go)),
				("m_SelectUserWeaponData", new CUserWeaponData(user.GetWeaponData(31))), ("m_SelectWeaponDef", CResourceManager.Instance.DB.GetWeaponDef(Rifle)),
				("m_NextReinforceData", new CWeaponReinforceData { needPoint = 30, baseSuccessPercent = 50 }) }) Set(screen, f, v);
			go.SetActive(true);
			// the material screen was shown a while ago: its status animation has ended
			EngineHost.Run(70);

			screen.OnClick_DecideButton();
			RunUntil(() => confirm.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("強化費用：200 Medal", Message(confirm));
			PressOk(confirm);
			RunUntil(() => result.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("武器強化が成功しました", result.TitleText);
			var sent = Sent(server.Requests.Single(f => LocalGameServer.CommandOf(f) == reinforce), new PBWeaponReinforce());
			Assert.Equal(31, sent.WeaponId);
			Assert.Equal((Scrap, 3), (sent.NecessaryMaterials.Single().MaterialId, sent.NecessaryMaterials.Single().Num));
			Assert.Equal((Scrap, 1), (sent.AdditionalMaterials.Single().MaterialId, sent.AdditionalMaterials.Single().Num));
			var weapon = user.GetWeaponData(31);
			Assert.Equal((2, 5f, 12f, 4), (weapon.Level, weapon.Fatigue, weapon.ReinforceDamageToHuman, weapon.ReinforceMaxMagazineAmmoCount));
			Assert.Equal((6, 800u), (user.GetMaterialData(Scrap).Count, user.GMoney));

			screen.OnClick_DecideButton();
			PressOk(confirm);
			RunUntil(() => Commands(server).Count(c => c == reinforce) == 2 && message.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("データエラー", message.TitleText);
			Assert.Equal((2, 6, 800u), (user.GetWeaponData(31).Level, user.GetMaterialData(Scrap).Count, user.GMoney));
		}

		[Fact]
		public void ClanCreate_NeedsANameAndBothEmblemParts_SendsTheForm_AndShowsTheServersAnswer()
		{
			using var server = new LocalGameServer()
				.Reply(new PBCreateClanResp { status = PBCreateClanResp.Status.ERROR_NAME_OVERLAP })
				.Reply(new PBCreateClanResp { status = PBCreateClanResp.Status.SUCCESS });
			var go = new GameObject("create");
			go.SetActive(false);
			var create = go.AddComponent<Clan.CClan_ClanCreate>();
			var emblemWin = Window(new GameObject("emblem"));
			var emblem = emblemWin.gameObject.AddComponent<Clan.ClanEmblemPreviewManager>();
			Set(emblem, "resultEmblem", Under<Image>(emblemWin.gameObject)); Set(emblem, "resultBgEmblem", Under<Image>(emblemWin.gameObject));
			var message = Window(new GameObject("message"));
			var name = Under<InputField>(go);
			var motto = Under<InputField>(go);
			motto.text = "hoot";
			foreach (var (f, v) in new (string, object)[] { ("m_ClanNameField", name), ("m_ClanMottoField", motto), ("m_LocationDropdown", Under<Dropdown>(go)), ("createEmblemWindow", emblemWin), ("m_CommonWindow", message) }) Set(create, f, v);
			go.SetActive(true);
			EngineHost.Step();

			create.OnCreate();
			PressOk(message);
			Assert.Equal("クラン名を入力して下さい。", Message(message));
			RunUntil(() => message.WindowState == AUIMessageWin.EWindowState.Closed);
			name.text = "Owls";
			emblem.SetBeforeMainEmblem(5, null);
			create.OnCreate();
			PressOk(message);
			Assert.Equal("エンブレムの設定が完了していません。\n背景、シンボル両方設定してください。", Message(message));
			RunUntil(() => message.WindowState == AUIMessageWin.EWindowState.Closed);
			Assert.Empty(server.Requests);

			emblem.SetBeforeBgEmblem(2, null);
			create.OnCreate();
			PressOk(message);
			Assert.Equal("その名前のクランは存在しています。\n違うクラン名に変更してください。", Message(message));
			var sent = Sent(server.Requests.Single(), new PBCreateClan());
			Assert.Equal(("Owls", "hoot", (PBCreateClan.Place)13, 5, 2), (sent.Name, sent.Motto, sent.place, sent.Emblem.MainEmblemId, sent.Emblem.BgEmblemId));
			RunUntil(() => message.WindowState == AUIMessageWin.EWindowState.Closed);
			create.OnCreate();
			PressOk(message);
			Assert.Equal("クランを作成しました。クランページに移動します。", Message(message));
		}

		[Fact]
		public void ClanConfirm_PermitAddsTheMember_ARefusedApplicantInAnotherClanIsDroppedAfterTheNotice()
		{
			using var server = new LocalGameServer()
				.Reply(new PBReplyClanApplyResp { status = PBReplyClanApplyResp.Status.SUCCESS })
				.Reply(new PBReplyClanApplyResp { status = PBReplyClanApplyResp.Status.ERROR_CLAN_BELONG_ALREADY });
			var unit = new GameObject("unit");
			unit.SetActive(false);
			Set(unit.AddComponent<CClan_ConfirmUnit>(), "m_PlayerName", Under<Text>(unit));
			var go = new GameObject("confirm");
			go.SetActive(false);
			var confirm = go.AddComponent<CClan_Confirm>();
			var members = Under<Text>(go);
			var message = Window(new GameObject("message"));
			foreach (var (f, v) in new (string, object)[] { ("m_ListUnit", unit), ("m_TreeRoot", new GameObject("tree").transform), ("m_Members", members), ("m_NumberField", new GameObject("badge")), ("m_CommonWindow", message) }) Set(confirm, f, v);
			go.SetActive(true);
			confirm.SetData(new Hashtable { ["info"] = new Hashtable { ["now_members"] = 9, ["max_members"] = 10 },
				["list"] = new List<Hashtable> { new Hashtable { ["playerid"] = 21L, ["name"] = "Ann" }, new Hashtable { ["playerid"] = 22L, ["name"] = "Bob" } } });

			confirm.OnPermit(21);
			PressOk(message);
			RunUntil(() => confirm.FindUnitFromTree(21) == null);
			Assert.Equal("クランメンバー（10／10）", members.text);
			var permit = Sent(server.Requests.Single(), new PBReplyClanApply());
			Assert.Equal((PBReplyClanApply.ApplyStatus.APPROVAL, 21L), (permit.apply_status, permit.JoinPlayerId));

			confirm.OnRefusal(22);
			PressOk(message);
			RunUntil(() => server.Requests.Count == 2 && message.WindowState == AUIMessageWin.EWindowState.Closed);
			PressOk(message);
			Assert.Equal("Bobはすでに別のクランに所属しています", Message(message));
			RunUntil(() => confirm.FindUnitFromTree(22) == null);
			Assert.Equal(PBReplyClanApply.ApplyStatus.REJECT, Sent(server.Requests.Last(), new PBReplyClanApply()).apply_status);
			Assert.Equal("クランメンバー（10／10）", members.text);
		}
	}
}
