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
			// as in a new process: the server clock offset that a time sync leaves behind
			typeof(CWebRequestManager).GetField("ServerDiff", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, TimeSpan.Zero);
		}

		protected static void RunUntil(Func<bool> done, int maxFrames = 600)
		{
			// a short pause a frame lets replies over loopback arrive, as they would between real frames (also on a busy machine)
			for (int i = 0; i < maxFrames && !done(); i++) { EngineHost.Step(); System.Threading.Thread.Sleep(4); }
			Assert.True(done(), "condition not reached in " + maxFrames + " frames");
		}

		public virtual void Dispose()
		{
			EngineHost.Reset();
			try { Directory.Delete(m_DataPath, true); } catch (IOException) { }
		}
	}
}
