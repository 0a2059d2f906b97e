using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class GameServerTests : EngineTest
	{
		// what a user types, once the control is there to take it
		void Line(string i_Line, string i_Name)
		{
			RunUntil(() => Host.Presses.Handle("").Contains(i_Name), 1800);
			Assert.DoesNotContain("unknown", Host.Presses.Handle(i_Line));
		}

		[Fact]
		public void TheStandIn_RegistersANewPlayerThroughTitleLoginAndPrologue_ASecondLaunchGoesFromTitleToTheStepReached()
		{
			SUserId id;
			using (var server = new LocalGameServer(true))
			{
				Host.SceneTable.Register();
				SceneManager.LoadScene("Startup");
				Line("press StartButton", "StartButton");
				Assert.Equal("unknown name Nope; an empty line lists what can be used", Host.Presses.Handle("press Nope"));
				Line("type InputField Ann", "InputField");
				EngineHost.Run(30);	// the name is sent once the screen has faded in
				Line("press OkButton", "OkButton");
				Line("press TapStart", "TapStart");
				RunUntil(() => SceneManager.GetActiveScene().name == "GameField_Stage01", 900);
				Assert.Equal(new uint[] { 1010, 1020, 10000, 10110, 101120 }, Commands(server).Take(5));
				Assert.Equal("Ann", User.UserName);
				id = User.UserId;
			}

			// a new process on the same data folder
			EngineHost.Reset();
			using (var server = new LocalGameServer(true))
			{
				Host.SceneTable.Register();
				SceneManager.LoadScene("Startup");
				Line("press StartButton", "StartButton");
				RunUntil(() => SceneManager.GetActiveScene().name == "GameField_Stage01", 1800);
				Assert.Equal(new uint[] { 1010, 1020, 10000, 101120 }, Commands(server).Take(4));
				Assert.Equal(("Ann", id), (User.UserName, User.UserId));
				Assert.Equal(ETutorialStep.Prologue, User.GetTutorialData().CurrentStep);
			}
		}
	}
}
