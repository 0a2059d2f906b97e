/*
 * Scroll list controller whose rows carry ClanRankingRecordNodeBase ranking entries.
 */
using UnityEngine;

public class ClanRankingRecordContoroller :  AUIScrollController<ClanRankingRecordNodeBase>
{

}
