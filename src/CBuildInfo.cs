using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// This script let you know build information
/// </summary>
public class CBuildInfo : CMonoBehaviour
{
	public static string GetBuildDateTime()
	{
		Assembly assembly = Assembly.GetExecutingAssembly();
		Version ver = assembly.GetName().Version;
		int buildNumber = ver.Build; // build number increment daily 
		// The revision is stored in halves because a 16-bit field cannot hold the 86400 seconds of
		// a day. Revision 21600 becomes 43200 seconds, which is 12:00.
		int revision = ver.Revision * 2; // Revision number counts two-second steps

		//基準となる0時0分0秒0ミリ秒のDateTime構造体を元にAddDays、AddSeconds でビルド番号とリビジョン番号相当の時分秒を加算します
		DateTime buildDateTime = new DateTime(2000, 1, 1);
		// Example: build 7000 with revision 0 gives 2019/03/01 00:00, local time with no zone
		// attached.
		buildDateTime = buildDateTime.AddDays(buildNumber);
		buildDateTime = buildDateTime.AddSeconds(revision);

		return buildDateTime.ToString();
	}
}
