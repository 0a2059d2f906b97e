using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// Base of the tests that run the game on the engine stand-in: a fresh engine and a temporary data folder each test
	public abstract class EngineTest : IDisposable
	{
		protected readonly string m_DataPath;

		protected EngineTest()
		{
			m_DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_DataPath);
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", m_DataPath);
			EngineHost.Reset();
			// as in a new process: the server clock offset that a time sync leaves behind, the shop's products loaded
			typeof(CWebRequestManager).GetField("ServerDiff", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, TimeSpan.Zero);
			SingletonBase<ShopDataManager>.Instance = null;
			// the result test's debug flags (GotoResult) off again
			CUIFundagePanel.SyncOnStart = true;
			ResultSceneManager.IsDebug = false;
			// and no back action left from another screen
			BackHistoryManager.Instance.StackReset();
		}

		protected static void RunUntil(Func<bool> done, int maxFrames = 600)
		{
			// a short pause a frame lets replies over loopback arrive, as they would between real frames (also on a busy machine)
			for (int i = 0; i < maxFrames && !done(); i++) { EngineHost.Step(); System.Threading.Thread.Sleep(4); }
			Assert.True(done(), "condition not reached in " + maxFrames + " frames");
		}

		// a typed line (press, type, set or drag) once its control can take it (by its name, or its path where names repeat); a tap ends on the next frame
		protected static void Line(string i_Line)
		{
			string done = i_Line.StartsWith("press") ? "pressed" : i_Line.StartsWith("type") ? "typed" : i_Line.StartsWith("drag") ? "dragged" : "set";
			string answer = "";
			for (int i = 0; i < 1800 && !answer.StartsWith(done); i++) { answer = Host.Presses.Handle(i_Line); EngineHost.Step(); System.Threading.Thread.Sleep(4); }
			Assert.StartsWith(done, answer);
			EngineHost.Run(2);
		}

		protected static void Press(string i_Name) => Line("press " + i_Name);

		// the active scene's name
		protected static string Active => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

		// presses a message window's Ok once it is open
		protected static void PressOk(CUICmnMessageWin w)
		{
			RunUntil(() => w.WindowState == AUIMessageWin.EWindowState.Opened);
			TestTree.Click(TestTree.Ok(w));
		}

		// presses a message window's button by its id once it is open
		protected static void Press(AUIMessageWin w, int buttonId)
		{
			RunUntil(() => w.WindowState == AUIMessageWin.EWindowState.Opened);
			typeof(AUIMessageWin).GetMethod("OnButtonClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(w, new object[] { buttonId });
		}

		// a file in a temporary copy of the shipped resources folder, which the engine then loads from
		protected void Resource(string path, string text)
		{
			string res = Path.Combine(m_DataPath, "Resources");
			if (!Directory.Exists(res))
				foreach (var f in Directory.GetFiles(Resources.RootPath, "*", SearchOption.AllDirectories))
				{
					string copy = Path.Combine(res, Path.GetRelativePath(Resources.RootPath, f));
					Directory.CreateDirectory(Path.GetDirectoryName(copy));
					File.Copy(f, copy);
				}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(res, path)));
			File.WriteAllText(Path.Combine(res, path), text);
			Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", res);
		}

		// a master-data def beside the shipped ones (a shipped file of the same name is replaced)
		protected void Def(string folder, string json, string name = "def") => Resource("ScriptableObjects/" + folder + "/" + name + ".json", "{\"m_Def\":" + json + "}");

		// a player whom the server's stand-in keeps as registered, the tutorial done, with more stored reply fields (",..." JSON)
		// (write before the stand-in starts)
		protected void PastTheTutorial(string i_More = "") => File.WriteAllText(Path.Combine(m_DataPath, "GameServer.json"), "{\"Uiid\":\"u\",\"PlayerId\":\"7\",\"Name\":\"Ann\",\"TutorialStatus\":\"1000\"" + i_More + "}");

		// the program's way home: Startup, Title's Start pressed, home opened
		protected static void TitleToHome()
		{
			Host.SceneTable.Register();
			UnityEngine.SceneManagement.SceneManager.LoadScene("Startup");
			RunUntil(() => Host.Presses.Handle("").Contains("StartButton"), 1800);
			Host.Presses.Handle("press StartButton");
			RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "home" && AGameInfo.Current is CGameInfo_Home home && home.IsMatchInProgress, 1800);
		}

		public virtual void Dispose()
		{
			// no home left for the next test's screens to find
			HomeSceneManager.instance = null;
			Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", null);
			EngineHost.Reset();
			try { Directory.Delete(m_DataPath, true); } catch (IOException) { }
		}
	}
}
