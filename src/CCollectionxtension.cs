/*
 * Null-tolerant emptiness checks for any ICollection, plus AddOnce, which skips duplicates via
 * Contains but still needs a non-null collection.
 */
using System.Collections.Generic;

public static class CCollectionxtension
{
	public static bool IsNullOrEmpty<T>(this ICollection<T> i_Collection)
	{
		return i_Collection == null || i_Collection.Count == 0;
	}

	public static bool HasContents<T>(this ICollection<T> i_Collection)
	{
		return !IsNullOrEmpty(i_Collection);
	}

	// 含まれていない時だけ追加
	public static void AddOnce<T>(this ICollection<T> i_Collection, T i_Item)
	{
		if(!i_Collection.Contains(i_Item)) { i_Collection.Add(i_Item); }
	}
}
