using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class GameServerTests : EngineTest
	{
		const string Player = "{\"Uiid\":\"u\",\"PlayerId\":\"7\",\"Name\":\"Ann\",\"TutorialStatus\":\"1000\",\"LastCharacterId\":\"1\",";

		// what a user types, once the control is there to take it
		void Line(string i_Line, string i_Name)
		{
			RunUntil(() => Host.Presses.Handle("").Contains(i_Name), 1800);
			Assert.DoesNotContain("unknown", Host.Presses.Handle(i_Line));
		}

		[Fact]
		public void AReceiveBoxItemPickedUp_LeavesTheWrittenPlayersList_SoASecondLaunchListsTheOther()
		{
			File.WriteAllText(Path.Combine(m_DataPath, "GameServer.json"), Player + "\"PBReceiveItemBoxListResp\":{\"ReceiveItemList\":[{\"Id\":1,\"Name\":\"Welcome\",\"ItemType\":6,\"Num\":100},{\"Id\":2,\"Name\":\"Scrap\",\"ItemType\":1,\"Num\":3,\"MasterId\":901}]}}");
			using (new LocalGameServer(true))
			{
				TitleToHome();
				Line("press ReceivingBox", "ReceivingBox");
				Line("press CUIReceivingBox/Box/Content/0/RecieveButton", "Content/1/RecieveButton");
				RunUntil(() => !Host.Presses.Handle("").Contains("Content/1/"));
			}

			// a new process on the same data folder: the box as the stand-in lists it
			EngineHost.Reset();
			using (var server = new LocalGameServer(true))
			{
				TitleToHome();
				Line("press ReceivingBox", "ReceivingBox");
				RunUntil(() => Commands(server).Contains(70000u));
				EngineHost.Run(30);
				var box = Object.FindObjectOfType<CUIReceivingBox>();
				Assert.Equal(1, box.GetNowScrollDataCount(CUIReceivingBoxScrollExItemView.EBoxType.NONE_GET_ITEM));
				Assert.Equal("Scrap", box.GetScrollItemData(CUIReceivingBoxScrollExItemView.EBoxType.NONE_GET_ITEM, 0).Title);
			}
		}

		[Fact]
		public void TheTutorialsWeaponPick_JoinsTheWeapons_InThePlayedCharactersFirstSlot()
		{
			File.WriteAllText(Path.Combine(m_DataPath, "GameServer.json"), "{\"Uiid\":\"u\",\"PlayerId\":\"7\",\"Name\":\"Ann\",\"TutorialStatus\":\"400\"}");
			using var server = new LocalGameServer(true);
			Host.SceneTable.Register();
			UnityEngine.SceneManagement.SceneManager.LoadScene("Startup");
			Line("press StartButton", "StartButton");
			Line("press Rifle", "Rifle");
			Line("press AfterOkButton", "AfterOkButton");
			RunUntil(() => User.GetCharacterData(1)?.GetWeaponDataFromSlot(0) != null, 1800);
			Assert.Equal(16777472, User.GetCharacterData(1).GetWeaponDataFromSlot(0).WeaponId);
		}

		[Fact]
		public void AWrongMigrationCodeTypedOnTheTitle_IsRefused_TheGeneratedOneGoesToTheTitle()
		{
			File.WriteAllText(Path.Combine(m_DataPath, "GameServer.json"), Player + "\"PBMigrationCodeGenerateResp\":{\"MigrationCode\":\"8DE3A1B2C4D5E6F\",\"Password\":\"SECRET12\"}}");
			using var server = new LocalGameServer(true);
			Host.SceneTable.Register();
			UnityEngine.SceneManagement.SceneManager.LoadScene("Startup");
			Line("press DataConvertInputButton", "DataConvertInputButton");
			Line("type CUIDataConvert_Input/CodeInput/InputText 000000000000", "CodeInput");
			Line("type CUIDataConvert_Input/PassInput/InputText secret12", "PassInput");
			Line("press EnterButton", "EnterButton");
			var refused = Get<CUICmnMessageWin>(Object.FindObjectOfType<CUIDataConvert_Input>(), "m_UICmnMsgWin");
			RunUntil(() => refused.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("この引き継ぎIDとパスワードはご利用できません。", Message(refused));

			Line("press OkButton", "OkButton");
			RunUntil(() => !Host.Presses.Handle("").Contains("OkButton"));
			Line("type CUIDataConvert_Input/CodeInput/InputText 8DE3A1B2C4D5E6F", "CodeInput");
			Line("type CUIDataConvert_Input/PassInput/InputText secret12", "PassInput");
			Line("press EnterButton", "EnterButton");
			// the title's notice, on the static canvas
			RunUntil(() => Object.FindObjectsOfType<CUICmnMessageWin>().Any(w => w != refused && w.WindowState == AUIMessageWin.EWindowState.Opened));
			Line("press OkButton", "OkButton");
			// a second Dispatch: the title starts again
			RunUntil(() => Commands(server).Count(c => c == 1010) == 2, 900);
			Assert.Equal("Title", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}
	}
}
