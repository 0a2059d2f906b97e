/*
 * Boots the program from the Startup scene against a local game server. It checks that the program
 * reaches Title with its game info, that Title's first request is a PBDispatch, and that the
 * shipped master data resolves its cross-references. Any exception logged during the test fails it
 * through the shared list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class HostTests : EngineTest
	{
		/// <summary>
		/// Filled by the log hook the constructor installs, so every exception the engine logs
		/// during a test is collected here and checked at the end.
		/// </summary>
		readonly List<string> m_Exceptions = new List<string>();

		public HostTests()
		{
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception) m_Exceptions.Add(msg); };
			Host.SceneTable.Register();
		}

		[Fact]
		public void Startup_LeadsToTitle_WithNothingMissing_AndTitleSendsItsFirstRequestToTheGameServer()
		{
			using var server = new LocalGameServer();
			var log = new List<string>();
			Application.logMessageReceived += (msg, trace, type) => log.Add(msg);

			SceneManager.LoadScene("Startup");
			RunUntil(() => SceneManager.GetActiveScene().name == "Title");
			Assert.Contains(">>> Startup Awake <<<", log);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<CGameInfo_Title>());

			// TryPeek reads only the head of the request queue, so this waits until the very first
			// request the server received carries PBDispatch's command number.
			RunUntil(() => server.Requests.TryPeek(out var form) && LocalGameServer.CommandOf(form) == new PBDispatch().CmdNo);
			Assert.Contains(log, m => m.StartsWith("Send Request = <PBDispatch>"));

			// the master data that ships with the program, read at the start with no test-written defs
			var db = CResourceManager.Instance.DB;
			Assert.Equal("Tohka", db.GetCharacterDef(db.CharacterTypeToId(ECharacter.PC_Tohka)).Name);
			Assert.NotNull(db.GetWeaponDef(db.GetCharacterDef(1).GetPresetWeaponId(CPlayerPawn.EWeaponSlot.Slot0)));
			Assert.Equal(EGameMode.AllOutWar, db.GetGameRuleDef(CGameRuleDef.DefaultId).GameRuleData.GameMode);
			Assert.NotNull(db.GetGameRuleDef(db.GetDef<CStoryDef>(1).InGameSettings.GameRuleId));
			Assert.NotNull(CResourceManager.Instance.Load(db.GetDef<CStoryDef>(1).ScriptResPath) as TextAsset);
			Assert.Empty(m_Exceptions);
		}
	}
}
