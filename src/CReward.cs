/*
 * A serializable reward entry holding item type, item id and count, read through IReward.
 * NO_REWARD is one shared, default-constructed entry.
 */
using System;
using UnityEngine;

//########################################################
// 報酬
//########################################################
[Serializable]
public class CReward : IReward
{
	public ERewardItemType eItemType;
	public int itemId;
	public int count;

	public CReward()
	{
	}

	public ERewardItemType ItemType{ get{ return this.eItemType; } }
	public int ItemId{ get{ return this.itemId; } }
	public int Count{ get{ return this.count; } }

	//前回報酬無き場合の初期化用
	public static CReward NO_REWARD = new CReward();

}
