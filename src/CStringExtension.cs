/*
 * Extension methods that parse strings into numbers and bools, returning a caller-chosen default
 * when parsing fails, and that convert strings to and from Base64 in a named code page.
 */
using System;
using System.Globalization;
using System.Text;

// 文字列から数値等への変換(失敗時は既定値)
public static class CStringExtension
{
	public static bool CheckNullOrEmpty(this string i_Str)
	{
		return string.IsNullOrEmpty(i_Str);
	}

	public static int ToInt(this string i_Str, int i_Default = 0)
	{
		int val;
		// Invariant culture with integer style. "12" gives 12, while "1.5", null and out-of-range
		// values give the default.
		return int.TryParse(i_Str, NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : i_Default;
	}

	public static uint ToUInt(this string i_Str, uint i_Default = 0)
	{
		uint val;
		// A leading minus fails to parse, so "-1" gives the default.
		return uint.TryParse(i_Str, NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : i_Default;
	}

	public static long ToLong(this string i_Str, long i_Default = 0)
	{
		long val;
		return long.TryParse(i_Str, NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : i_Default;
	}

	public static ulong ToULong(this string i_Str, ulong i_Default = 0)
	{
		ulong val;
		return ulong.TryParse(i_Str, NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : i_Default;
	}

	public static float ToFloat(this string i_Str, float i_Default = 0f)
	{
		float val;
		// Float style accepts "1.5" and "1e3". Thousands separators are not allowed, so "1,5"
		// gives the default.
		return float.TryParse(i_Str, NumberStyles.Float, CultureInfo.InvariantCulture, out val) ? val : i_Default;
	}

	// "true"/"false"の他、数値は0以外をtrueとする
	public static bool ToBool(this string i_Str, bool i_Default = false)
	{
		bool val;
		// bool.TryParse ignores case and surrounding spaces, so " True " gives true.
		if(bool.TryParse(i_Str, out val)) { return val; }
		long num;
		// Numbers decide next: "2" gives true and "0" gives false.
		if(long.TryParse(i_Str, out num)) { return num != 0; }
		return i_Default;
	}

	public static string Base64Encode(this string i_Str, string i_CodePage)
	{
		// Null is encoded as an empty string. An unknown code page name makes GetEncoding throw.
		return Convert.ToBase64String(Encoding.GetEncoding(i_CodePage).GetBytes(i_Str ?? string.Empty));
	}

	public static string Base64Decode(this string i_Str, string i_CodePage)
	{
		// Input that is not valid Base64 makes FromBase64String throw a FormatException; no
		// default is returned.
		return Encoding.GetEncoding(i_CodePage).GetString(Convert.FromBase64String(i_Str ?? string.Empty));
	}
}
