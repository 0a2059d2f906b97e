/*
 * Replicated match state: rule data, remaining time, a battle-royal init flag, and per-team base
 * map id and score.
 */
using UnityEngine;

public interface IGameReplicationData
{
    IGameRuleData GameRuleData { get; }

    int GetBaseMapId(int i_TeamId);

    float TimeRemain { get; }

    int GetScore(int i_TeamId);

    bool IsInitDataBattleRoyal { get; }

}
