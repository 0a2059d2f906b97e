/*
 * Generic base for master-data records that hold an ID and a serialized list of concrete reward
 * objects, handed out as the interface type through bounds-checked index access.
 */
using System.Collections.Generic;
using UnityEngine;


public abstract class ARewardListDef<IRewardClass, CRewardClass> : IRewardListDef<IRewardClass>, CDataBase.IDataBaseDef
    where IRewardClass : IReward
    where CRewardClass : CReward, IRewardClass
{
    [SerializeField]
    protected int id;                        // ID

    [SerializeField]
    private List<CRewardClass> rewardList;   //!< アイテム情報

    //========================================
    // プロパティ
    //========================================
    public int Id       { get { return id; } }
    public int RewardCount { get { return (rewardList == null) ? 0 : rewardList.Count; } }
    public IRewardClass GetReward(int i_Index)
    {
        // Negative or too-large indexes, and a null list (count 0), return the default, which is
        // null for the class-constrained reward type.
        if (i_Index < 0 || this.RewardCount <= i_Index) { return default(CRewardClass); }
        return rewardList[i_Index];
    }
}
