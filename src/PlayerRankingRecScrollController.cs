/*
 * Binds the generic scroll controller to PlayerRankingRecScrollNodeBase rows, adding nothing of
 * its own.
 */
using UnityEngine;

public class PlayerRankingRecScrollController : AUIScrollController<PlayerRankingRecScrollNodeBase> {

}
