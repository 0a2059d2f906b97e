/*
 * Checks persistence. FileManager writes files that don't hold the plain text yet read it back.
 * CSaveDataManager's user data survives a fresh engine through Relaunch unless the stored version
 * value marks another major version.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SaveManagerTests : EngineTest
	{
		// a new run of the game: fresh engine and PlayerPrefs read back from disk
		static CSaveDataManager Relaunch()
		{
			EngineHost.Reset();
			return CMonoSingleton<CSaveDataManager>.Instance;
		}

		[Fact]
		public void FileManager_WritesEncrypted_ReadsBack_AndMissingFileReadsAsDefault()
		{
			FileManager.Write("save_reg.dat", "plain-device-key");

			Assert.DoesNotContain("plain-device-key", File.ReadAllText(Path.Combine(m_DataPath, "save_reg.dat")));
			FileManager.Read("save_reg.dat", out string back);
			Assert.Equal("plain-device-key", back);
			// A missing file reads as the default of the out type: null for string, false for
			// bool.
			FileManager.Read("absent.dat", out string none);
			Assert.Null(none);
			FileManager.Read("absent.dat", out bool flag);
			Assert.False(flag);
		}

		[Fact]
		public void SaveUserData_AgeFlagAndUserIdSurviveARelaunch()
		{
			var save = CMonoSingleton<CSaveDataManager>.Instance;
			save.UserData.IsAgeRegistered = true;
			// The user id is stored in CreateUserId's form and turned back into the long by
			// GetLongUserId.
			save.UserData.UserId = CNetworkManager.CreateUserId(123456789L);
			save.SaveUserData();

			var loaded = Relaunch().UserData;
			Assert.True(loaded.IsAgeRegistered);
			Assert.Equal(123456789L, CNetworkManager.GetLongUserId(loaded.UserId));
			loaded.ClearAllData(true);
			Assert.False(loaded.IsAgeRegistered);
		}

		[Fact]
		public void LoadUserData_KeepsDataAcrossAMinorVersion_ButResetsOnAnotherMajor()
		{
			var save = CMonoSingleton<CSaveDataManager>.Instance;
			save.UserData.UserName = "kept";
			save.SaveUserData();
			// 14 | 1 << 16 is 65550, the low part 14 with bit 16 set, and the data is expected to
			// be kept. 13 alone is expected to reset it.
			PlayerPrefs.SetInt("Ver.", 14 | 1 << 16);
			PlayerPrefs.Save();

			Assert.Equal("kept", Relaunch().UserData.UserName);
			PlayerPrefs.SetInt("Ver.", 13);
			PlayerPrefs.Save();
			Assert.Equal("", Relaunch().UserData.UserName);
		}
	}
}
