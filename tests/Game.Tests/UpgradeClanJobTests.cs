using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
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

		static PBMyClanResp MyClan(int members) => new PBMyClanResp { status = PBMyClanResp.Status.SUCCESS, Name = "Owls", Motto = "hoot", MaxMemberNum = 10, BgEmblemPath = "", MainEmblemPath = "", Message = "",
			Emblem = new PBMyClanResp.ClanEmblem { MainEmblemId = 5, BgEmblemId = 2 }, Members = Enumerable.Range(1, members).Select(i => new PBMyClanResp.Member { PlayerId = i, Name = "M" + i,
				position = i == 1 ? PBMyClanResp.Member.Position.LEADER : PBMyClanResp.Member.Position.NORMAL }).ToList() };

		// the clan scene as the program opens it
		static CClan_Root OpenClan()
		{
			Host.SceneTable.Register();
			SceneManager.LoadScene("Clan");
			RunUntil(() => UnityEngine.Object.FindObjectOfType<CClan_Root>() != null);
			return UnityEngine.Object.FindObjectOfType<CClan_Root>();
		}

		[Fact]
		public void ClanCreate_NeedsANameAndBothEmblemParts_SendsTheForm_AndShowsTheServersAnswer_ThenTheOwnClansPage()
		{
			uint create = new PBCreateClan().CmdNo;
			using var server = new LocalGameServer(true)
				.ReplyTo(new PBMyClan().CmdNo, new PBMyClanResp { status = PBMyClanResp.Status.ERROR_NOT_HAVE_JOINED, Name = "", Motto = "", BgEmblemPath = "", MainEmblemPath = "", Message = "" })
				.ReplyTo(create, new PBCreateClanResp { status = PBCreateClanResp.Status.ERROR_NAME_OVERLAP })
				.ReplyTo(create, new PBCreateClanResp { status = PBCreateClanResp.Status.SUCCESS })
				.ReplyTo(new PBMyClan().CmdNo, MyClan(1));
			var root = OpenClan();
			RunUntil(() => Commands(server).Contains(new PBClanInviteLog().CmdNo));
			Click(Get<GameObject>(root, "m_NotBelongRoot").transform.Find("CreateClanButton").GetComponent<Button>());
			var form = UnityEngine.Object.FindObjectOfType<Clan.CClan_ClanCreate>();
			var (message, send) = (Get<CUICmnMessageWin>(form, "m_CommonWindow"), form.transform.Find("CreateButton").GetComponent<Button>());
			var emblem = Get<CUICmnMessageWin>(form, "createEmblemWindow").GetComponent<Clan.ClanEmblemPreviewManager>();
			Get<InputField>(form, "m_ClanMottoField").text = "hoot";

			Click(send);
			PressOk(message);
			Assert.Equal("クラン名を入力して下さい。", Message(message));
			RunUntil(() => message.WindowState == AUIMessageWin.EWindowState.Closed);
			Get<InputField>(form, "m_ClanNameField").text = "Owls";
			emblem.SetBeforeMainEmblem(5, null);
			Click(send);
			PressOk(message);
			Assert.Equal("エンブレムの設定が完了していません。\n背景、シンボル両方設定してください。", Message(message));
			RunUntil(() => message.WindowState == AUIMessageWin.EWindowState.Closed);
			Assert.DoesNotContain(create, Commands(server));

			emblem.SetBeforeBgEmblem(2, null);
			Click(send);
			PressOk(message);
			Assert.Equal("その名前のクランは存在しています。\n違うクラン名に変更してください。", Message(message));
			var sent = Sent(server.Requests.Single(f => LocalGameServer.CommandOf(f) == create), new PBCreateClan());
			Assert.Equal(("Owls", "hoot", (PBCreateClan.Place)13, 5, 2), (sent.Name, sent.Motto, sent.place, sent.Emblem.MainEmblemId, sent.Emblem.BgEmblemId));
			RunUntil(() => message.WindowState == AUIMessageWin.EWindowState.Closed);
			Click(send);
			PressOk(message);
			Assert.Equal("クランを作成しました。クランページに移動します。", Message(message));
			RunUntil(() => Get<GameObject>(root, "m_BelongRoot").activeSelf && !form.gameObject.activeInHierarchy);
		}

		[Fact]
		public void ClanConfirm_PermitAddsTheMember_ARefusedApplicantInAnotherClanIsDroppedAfterTheNotice()
		{
			uint reply = new PBReplyClanApply().CmdNo;
			using var server = new LocalGameServer(true)
				.ReplyTo(new PBMyClan().CmdNo, MyClan(9))
				.ReplyTo(new PBClanApplyLog().CmdNo, new PBClanApplyLogResp { status = PBClanApplyLogResp.Status.SUCCESS, ApplyLogs = new List<PBClanApplyLogResp.ApplyLog> {
					new PBClanApplyLogResp.ApplyLog { PlayerId = 21, PlayerName = "Ann", SendDate = DateTime.UtcNow.Ticks }, new PBClanApplyLogResp.ApplyLog { PlayerId = 22, PlayerName = "Bob", SendDate = DateTime.UtcNow.Ticks } } })
				.ReplyTo(reply, new PBReplyClanApplyResp { status = PBReplyClanApplyResp.Status.SUCCESS })
				.ReplyTo(reply, new PBReplyClanApplyResp { status = PBReplyClanApplyResp.Status.ERROR_CLAN_BELONG_ALREADY });
			var belong = Get<CClan_Belong>(OpenClan(), "m_Belong");
			var confirm = Get<CClan_Confirm>(belong, "m_ApprovePop");
			RunUntil(() => confirm.FindUnitFromTree(22) != null);
			Click(belong.transform.Find("ApproveButton").GetComponent<Button>());
			var (members, message) = (Get<Text>(confirm, "m_Members"), Get<CUICmnMessageWin>(confirm, "m_CommonWindow"));
			Assert.Equal("クランメンバー（9／10）", members.text);

			confirm.FindUnitFromTree(21).OnPermitButton();
			PressOk(message);
			RunUntil(() => confirm.FindUnitFromTree(21) == null);
			Assert.Equal("クランメンバー（10／10）", members.text);
			var permit = Sent(server.Requests.Single(f => LocalGameServer.CommandOf(f) == reply), new PBReplyClanApply());
			Assert.Equal((PBReplyClanApply.ApplyStatus.APPROVAL, 21L), (permit.apply_status, permit.JoinPlayerId));

			confirm.FindUnitFromTree(22).OnRefusalButton();
			PressOk(message);
			RunUntil(() => Commands(server).Count(c => c == reply) == 2 && message.WindowState == AUIMessageWin.EWindowState.Closed);
			PressOk(message);
			Assert.Equal("Bobはすでに別のクランに所属しています", Message(message));
			RunUntil(() => confirm.FindUnitFromTree(22) == null);
			Assert.Equal(PBReplyClanApply.ApplyStatus.REJECT, Sent(server.Requests.Last(f => LocalGameServer.CommandOf(f) == reply), new PBReplyClanApply()).apply_status);
			Assert.Equal("クランメンバー（10／10）", members.text);
		}
	}
}
