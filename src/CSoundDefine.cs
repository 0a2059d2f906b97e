/*
 * Maps integer cue sheet types to CAdxManager.CueSheetInfo records. Five fixed types come from a
 * dictionary and the two defaults are checked explicitly. Scenario and character-voice types are
 * decoded from their decimal digits into generated sheet names. Every returned name passes through
 * CAdxInstallHelper.GetVersionFileName, and a dictionary hit is returned as a fresh CueSheetInfo,
 * not the stored one.
 */
using System.Collections.Generic;

public class CSoundDefine
{
	/// <summary>
	/// The numeric ranges matter to GetCueSheetInfo. Unlisted values from 1010 to 9999 are treated
	/// as character voices. From 10000 upward, the ten-thousands digit selects main (1) or
	/// character (2) scenarios. Any other value not listed logs an error.
	/// </summary>
	public enum CueSheetType
	{
		BGM								= 0,
		System							= 10,
		Character						= 20,
		Weapon							= 30,
		Object							= 40,
		//-------------------------------
		Default							= 50,
		DefaultSystem					= 60,
		//-------------------------------
		CharacterVoice_01				= 1010,
		CharacterVoice_02				= 1020,
		CharacterVoice_03				= 1030,
		//-------------------------------
		MainScenarioSound_01			= 10000,
		CharaScenarioSound_01			= 20000,
	}

	//	定義されているCueSheetInfoのリスト
	private static readonly Dictionary<int, CAdxManager.CueSheetInfo > m_cueSheetInfoList = new Dictionary<int, CAdxManager.CueSheetInfo >
	{
		{ CSound_BGM.m_CueSheetInfo.m_CueSheetType					, CSound_BGM.m_CueSheetInfo					},
		{ CSound_System.m_CueSheetInfo.m_CueSheetType				, CSound_System.m_CueSheetInfo				},
		{ CSound_Character.m_CueSheetInfo.m_CueSheetType			, CSound_Character.m_CueSheetInfo			},
		{ CSound_Weapon.m_CueSheetInfo.m_CueSheetType				, CSound_Weapon.m_CueSheetInfo				},
		{ CSound_Object.m_CueSheetInfo.m_CueSheetType				, CSound_Object.m_CueSheetInfo				},
	};
	public static Dictionary<int, CAdxManager.CueSheetInfo> CueSheetInfoList { get { return m_cueSheetInfoList; } }

	// 右から指定した桁の数字を取得
	//----------------------------------------------------------
	public static int GetValue(int i_Value, int i_PositionOf)
	{
		// i_PositionOf is a place value (1, 10, 100...), not a digit index. GetValue(1234, 100)
		// gives 1234 / 100 = 12, then 12 % 10 = 2. A zero place value would throw.
		i_Value = i_Value / i_PositionOf;
		return i_Value % 10;
	}

	public static CAdxManager.CueSheetInfo GetCueSheetInfo(int cueSheetType)
	{
		CAdxManager.CueSheetInfo info = null;
		if (!m_cueSheetInfoList.TryGetValue(cueSheetType, out info))
		{
			if (cueSheetType == ( (int)CueSheetType.Default ) )
			{
				return CSound_Default.m_CueSheetInfo;
			}
			else if (cueSheetType == ((int)CueSheetType.DefaultSystem))
			{
				return CSound_DefaultSystem.m_CueSheetInfo;
			}
			else if (cueSheetType >= (int)CueSheetType.MainScenarioSound_01)
			{
				// Only ten-thousands digits 1 and 2 are recognised. For example, 30000, or
				// anything from 100000 up, returns null without logging.
				int id = cueSheetType / 10000;
				if (id == (int)CueSheetType.MainScenarioSound_01 / 10000)
				{
					// Worked example: 10305 gives number 305, so upper = 0 * 10 + 3 = 3 and lower
					// = 0 * 10 + 5 = 5, and the base name is MainScenario_03_05. Only the low four
					// digits of number are used.
					int number = cueSheetType - (int)CueSheetType.MainScenarioSound_01;
					int upper = GetValue(number, 1000) * 10 + GetValue(number, 100);
					int lower = GetValue(number, 10) * 10 + GetValue(number, 1);

					string cueSheetName = CAdxInstallHelper.GetVersionFileName(string.Format("MainScenario_{0}_{1}", upper.ToString("D2"), lower.ToString("D2")));

					return new CAdxManager.CueSheetInfo(cueSheetType, cueSheetName, true);
				}
				else if (id == (int)CueSheetType.CharaScenarioSound_01 / 10000)
				{
					int number = cueSheetType - (int)CueSheetType.CharaScenarioSound_01;
					int upper = GetValue(number, 1000) * 10 + GetValue(number, 100);
					int lower = GetValue(number, 10) * 10 + GetValue(number, 1);

					string cueSheetName = CAdxInstallHelper.GetVersionFileName(string.Format("CharaScenario_{0}_{1}", upper.ToString("D2"), lower.ToString("D2")));

					return new CAdxManager.CueSheetInfo(cueSheetType, cueSheetName, true);
				}
				return null;
			}
			else if (cueSheetType >= (int)CueSheetType.CharacterVoice_01)
			{
				// The voice number comes from the tens and hundreds digits; the ones and thousands
				// digits are ignored. For example, 1020 gives no01 = 2 and no02 = 0, so the name
				// is CharaVoice_02, while 1230 gives 23.
				int no01 = GetValue(cueSheetType, 10);
				int no02 = GetValue(cueSheetType, 100);
				int charaNo = no02 * 10 + no01;

				string cueSheetName = CAdxInstallHelper.GetVersionFileName(string.Format("CharaVoice_{0}", charaNo.ToString("D2")));

				return new CAdxManager.CueSheetInfo(cueSheetType, cueSheetName, true);
			}
			else
			{
				UnityEngine.Debug.LogError("GetDefineCueSheetName...指定したcueSheetTypeは存在しません。cueSheetType == " + cueSheetType);
				return null;
			}

		}

		// The copy keeps the stored type and AWB flag but uses the versioned name, so the shared
		// static entry is left unchanged.
		string defaultCueSheetName = CAdxInstallHelper.GetVersionFileName(info.m_CueSheetName);
		var ret = new CAdxManager.CueSheetInfo(info.m_CueSheetType, defaultCueSheetName, info.m_ExistAwbFlag);
		return ret;
	}
}

public class CSound_BGM
{
	public static readonly CAdxManager.CueSheetInfo m_CueSheetInfo = new CAdxManager.CueSheetInfo((int)CSoundDefine.CueSheetType.BGM, "BGM_MAS", true);

	//------------------------------
	public enum ECueId
	{
		/// <summary>
		/// Several names share one cue id. OutGame_Matching equals OutGame_Menu (0), and
		/// Scenario_01 to Scenario_03 all equal Scenario (2), so those variants play the same cue.
		/// </summary>
		OutGame_Matching		= OutGame_Menu,
		OutGame_Menu			= 0,
		Scenario = 2,
		Scenario_01 = Scenario,
		Scenario_02 = Scenario,
		Scenario_03 = Scenario,

		Result_Win				= 6,
		Result_Lose				= 7,
		Result_Draw				= 8,
		Battle_Main				= 9,
		Battle_Last1min			= 10,
	}
}

public class CSound_System
{
	public static readonly CAdxManager.CueSheetInfo m_CueSheetInfo = new CAdxManager.CueSheetInfo((int)CSoundDefine.CueSheetType.System, "System", false);
}

public class CSound_Character
{
	public static readonly CAdxManager.CueSheetInfo m_CueSheetInfo = new CAdxManager.CueSheetInfo((int)CSoundDefine.CueSheetType.Character, "Character_MAS", true);
}

public class CSound_Weapon
{
	public static readonly CAdxManager.CueSheetInfo m_CueSheetInfo = new CAdxManager.CueSheetInfo((int)CSoundDefine.CueSheetType.Weapon, "Weapon_MAS", false);
}

public class CSound_Object
{
	public static readonly CAdxManager.CueSheetInfo m_CueSheetInfo = new CAdxManager.CueSheetInfo((int)CSoundDefine.CueSheetType.Object, "Object_MAS", false);
}

public class CSound_Default
{
	public static readonly CAdxManager.CueSheetInfo m_CueSheetInfo = new CAdxManager.CueSheetInfo((int)CSoundDefine.CueSheetType.Default, "DefaultBGM", true);
}

public class CSound_DefaultSystem
{
	public static readonly CAdxManager.CueSheetInfo m_CueSheetInfo = new CAdxManager.CueSheetInfo((int)CSoundDefine.CueSheetType.DefaultSystem, "DefaultSystem", false);
}
