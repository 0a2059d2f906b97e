/*
 * Static helpers for Dictionary<T, uint> tallies: summing the values, building a dictionary with
 * every enum value of T at zero, copying and comparing.
 */
using System;
using System.Collections.Generic;

public class UserStatsDicUtil 
{

	/// <summary>
	/// The addition runs in the default unchecked context, so a total past uint.MaxValue wraps
	/// around.
	/// </summary>
	public static uint CalcDictionaryTotal<T>( Dictionary<T, uint> dic)
	{
		uint total = 0;
		
		foreach(KeyValuePair<T,uint> pair in dic)
		{
			total += pair.Value;
		}
		
		return total;
	}
	
	public static Dictionary<T, uint> NewClearDictionary<T>()
	{
		Dictionary<T, uint> dic = new Dictionary<T, uint>();
		
		foreach(T type in Enum.GetValues(typeof(T)))
		{
			dic.Add(type, 0 );
		}
		
		return dic;
	}
	
	public static void CopyDictionary<T>(Dictionary<T, uint> dicDest, Dictionary<T, uint> dicSrce)
	{
		dicDest.Clear();
		foreach( KeyValuePair<T, uint> pair in dicSrce )
		{
			dicDest.Add( pair.Key, pair.Value );
		}
	}
	
	/// <summary>
	/// Equal counts, plus every dic1 key being found in dic0 with the same value, means both
	/// dictionaries hold the same pairs.
	/// </summary>
	public static bool EqualsDictionary<T>( Dictionary<T, uint> dic0, Dictionary<T, uint> dic1 )
	{
		if ( dic0.Count != dic1.Count ){
			return false;
		}
		
		foreach( KeyValuePair<T, uint> pair0 in dic1 )
		{
			if ( !dic0.ContainsKey( pair0.Key ) ){
				return	false;
			}
			
			if ( dic0[pair0.Key] != pair0.Value ){
				return false;
			}
		}
		return true;
	}
	
}
