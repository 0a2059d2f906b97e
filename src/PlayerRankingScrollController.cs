/*
 * Binds the generic scroll controller to PlayerRankingScrollNodeBase rows, adding nothing of its
 * own.
 */
using UnityEngine;

public class PlayerRankingScrollController : AUIScrollController<PlayerRankingScrollNodeBase> {

}
