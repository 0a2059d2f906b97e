/*
 * HasFlag widens both enums to long and requires every bit of the flag, so a zero flag always
 * matches.
 */
using System;

public static class CEnumExtension
{
	// i_Flagの全ビットが立っているか
	public static bool HasFlag(Enum i_Value, Enum i_Flag)
	{
		long flag = Convert.ToInt64(i_Flag);
		return (Convert.ToInt64(i_Value) & flag) == flag;
	}

	// 列挙子の数
	public static int GetLength<T>() where T : struct
	{
		return Enum.GetValues(typeof(T)).Length;
	}
}
