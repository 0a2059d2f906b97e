/*
 * Checks how LoadScenes keeps the scene back history: going back to the top entry pops it, going
 * home empties it, and a new scene pushes the current one. Each test writes the history list, the
 * current scene and the loading flag straight into the singleton's private fields through
 * SetHistory. It then calls LoadScenes and reads that same list object, so the asserts see the
 * manager's in-place edits.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SceneFlowTests : EngineTest
	{
		/// <summary>
		/// Hands the manager the very list the test keeps, so later asserts read the manager's
		/// changes; the loading flag is cleared so each call starts from an idle manager.
		/// </summary>
		static void SetHistory(CSystemManager sys, List<string> history, string current)
		{
			var t = typeof(CSystemManager);
			t.GetField("m_LastSceneNames", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sys, history);
			t.GetField("m_LastSceneName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sys, current);
			t.GetField("m_bSceneLoading", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sys, false);
		}

		[Fact]
		public void LoadScenes_BackToTheTopOfTheHistoryPopsIt()
		{
			var sys = CSystemManager.Instance;
			var history = new List<string> { "home", "clan" };
			SetHistory(sys, history, "gacha");
			// With history [home, clan] and current gacha, asking for clan matches the top entry,
			// which is removed and leaves [home].
			Assert.True(sys.LoadScenes(new List<string> { "clan" }));
			Assert.Equal(new[] { "home" }, history);
		}

		[Fact]
		public void LoadScenes_HomeCutsTheHistory()
		{
			var sys = CSystemManager.Instance;
			var history = new List<string> { "home", "clan" };
			SetHistory(sys, history, "gacha");
			Assert.True(sys.LoadScenes(new List<string> { "home" }));
			Assert.Empty(history);
		}

		[Fact]
		public void LoadScenes_ANewScenePushesTheCurrentOne()
		{
			var sys = CSystemManager.Instance;
			var history = new List<string> { "home" };
			SetHistory(sys, history, "clan");
			// The current scene, clan, is appended before moving on, which gives [home, clan].
			Assert.True(sys.LoadScenes(new List<string> { "gacha" }));
			Assert.Equal(new[] { "home", "clan" }, history);
			// A second request made right after the first returns false and is refused.
			Assert.False(sys.LoadScenes(new List<string> { "home" }));
		}
	}
}
