/*
 * Scroll list controller whose rows carry ClanRankingScrollNodeBase clan entries.
 */
using UnityEngine;

public class ClanRankingScrollContoroller :  AUIScrollController<ClanRankingScrollNodeBase>
{

}
