/*
 * Pairs a character id with a sort key for a list.
 */
using UnityEngine;

public class MutchingCharaListData
{
	public int sortId;
	public int CharacterId;
}
