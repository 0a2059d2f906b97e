// The start: plays the engine's part and no more. It loads the first scene (Startup), or the scene named after the
// frames as the editor plays it (SceneTable.Start), and runs frames until
// Application.Quit, the engine log going to the console. It starts the game server's stand-in first and takes
// the user's typed presses between frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int maxFrames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;
			List<string> left = SceneTable.Register();
			if (left.Count > 0)
			{
				Console.WriteLine("host: scenes and prefabs left out (their classes do not build): " + string.Join(", ", left));
			}
			// the game server's stand-in, unless GAME_SERVER_URL names another server
			if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null)
			{
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", new Server.GameServer(Application.persistentDataPath) { Log = Console.Out }.Url);
			}
			SceneTable.Start(args.Length > 1 ? args[1] : null);
			int frames = Presses.Run(maxFrames);
			Console.WriteLine("host: stopped after " + frames + " frames" + (EngineHost.QuitRequested ? " (Application.Quit)" : ""));
			return 0;
		}
	}
}
