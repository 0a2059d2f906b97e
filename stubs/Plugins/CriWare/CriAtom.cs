// Stand-in for CRI ADX2 / Mana (CriWare): an audio and movie device where nothing is heard; cue sheets are kept by name, sources go Prep, Playing, PlayEnd
using System.Collections.Generic;
using UnityEngine;

public static class CriWare
{
	public static string installTargetPath { get { return Application.persistentDataPath; } }
	public static string streamingAssetsPath { get { return Application.streamingAssetsPath; } }
}

public class CriFsBinder { }

public class CriAtomExAcb
{
	/// <summary>
	/// Always an empty list in this stub, where the CRI ADX2 ACB lists the cues of the file it
	/// loaded.
	/// </summary>
	public CriAtomEx.CueInfo[] GetCueInfoList() { return new CriAtomEx.CueInfo[0]; }
}

public class CriAtomCueSheet
{
	public string name;
	public string acbFile;
	public string awbFile;
	public CriAtomExAcb acb;
}

public static class CriAtomEx
{
	public struct CueInfo
	{
		public int id;
		public string name;
		public long length;
	}

	public static void RegisterAcf(CriFsBinder binder, string acfPath) { }
	public static void UnregisterAcf() { }
	public static void AttachDspBusSetting(string settingName) { }
}

public static class CriAtomExCategory
{
	public static void Mute(string name, bool mute) { }
}

public static class CriAtomExAsr
{
	public struct BusAnalyzerInfo
	{
		public float[] peakLevels;
	}
}

public class CriAtom : MonoBehaviour
{
	public string acfFile = string.Empty;
	public string dspBusSetting = string.Empty;
	public CriAtomCueSheet[] cueSheets = new CriAtomCueSheet[0];

	static readonly List<CriAtomCueSheet> s_CueSheets = new List<CriAtomCueSheet>();

	public static CriAtomCueSheet AddCueSheet(string name, string acbFile, string awbFile, CriFsBinder binder = null)
	{
		// No file is read here and the binder is ignored, where the real call loads the ACB and
		// AWB files into the new sheet.
		var sheet = new CriAtomCueSheet { name = name, acbFile = acbFile, awbFile = awbFile, acb = new CriAtomExAcb() };
		s_CueSheets.RemoveAll(s => s.name == name);
		s_CueSheets.Add(sheet);
		return sheet;
	}

	public static void RemoveCueSheet(string name)
	{
		s_CueSheets.RemoveAll(s => s.name == name);
	}

	public CriAtomCueSheet GetCueSheetInternal(string name)
	{
		return s_CueSheets.Find(s => s.name == name);
	}

	public static void SetCategoryVolume(string name, float volume) { }

	public static void SetBusAnalyzer(bool sw) { }

	// Silence on every channel
	public static CriAtomExAsr.BusAnalyzerInfo GetBusAnalyzerInfo(int bus)
	{
		return new CriAtomExAsr.BusAnalyzerInfo { peakLevels = new float[8] };
	}
}

public class CriAtomSource : MonoBehaviour
{
	public enum Status { Stop, Prep, Playing, PlayEnd, Error }

	public string cueSheet = string.Empty;
	public float volume = 1f;
	public bool use3dPositioning = true;
	Status m_Status = Status.Stop;

	public Status status { get { return m_Status; } }

	public void Play(int cueId) { m_Status = Status.Prep; }

	public void Stop() { m_Status = Status.Stop; }

	// A cue is prepared, plays one frame and ends, as nothing is heard
	void Update()
	{
		if (m_Status == Status.Playing)
			m_Status = Status.PlayEnd;
		else if (m_Status == Status.Prep)
			m_Status = Status.Playing;
	}
}

public class CriAtomListener : MonoBehaviour { }

public class CriManaMovieControllerForUI : MonoBehaviour { }
