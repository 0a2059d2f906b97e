/*
 * Holds static settings and helpers for single-player modes: friend and enemy team ids, bot
 * respawn and kill camera waits, defense spawn cells, the start message per mode, and the
 * demolition target test.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////////////////////////////////
// "シングルゲームのモード共通"補助情報 (ReplicationInfoにシリアライズされない)
//////////////////////////////////////////////////////////////////////////////////////////////////

public class SingleGameRuleExtraData
{
	/// <summary>
	/// Two rows of four grid cells. Row 0 is four adjacent cells straddling the x centre, 14 rows
	/// below the z centre; with a grid 40 wide that is x 18 to 21. Row 1 has two cells at z 2 plus
	/// two mirrored on both axes near the far edge.
	/// </summary>
	public static readonly SIVectorXZ[,] DefenseSpawnPointGrid =
	{
		{
			new SIVectorXZ(GameDef.USERMAP_GRID_SIZE.x/2-2, GameDef.USERMAP_GRID_SIZE.z/2-14),
			new SIVectorXZ(GameDef.USERMAP_GRID_SIZE.x/2-1, GameDef.USERMAP_GRID_SIZE.z/2-14),
			new SIVectorXZ(GameDef.USERMAP_GRID_SIZE.x/2+0, GameDef.USERMAP_GRID_SIZE.z/2-14),
			new SIVectorXZ(GameDef.USERMAP_GRID_SIZE.x/2+1, GameDef.USERMAP_GRID_SIZE.z/2-14),
		},
		{
			new SIVectorXZ(19, 2),
			new SIVectorXZ(21, 2),
			new SIVectorXZ(GameDef.USERMAP_GRID_SIZE.x-1-19, GameDef.USERMAP_GRID_SIZE.z-3),
			new SIVectorXZ(GameDef.USERMAP_GRID_SIZE.x-1-21, GameDef.USERMAP_GRID_SIZE.z-3),
		},
	};

	public static int FriendTeamID { get{ return CTeamId.k0; } }
	public static int EnemyTeamID { get{ return CTeamId.k1; } }

	public static float EnemyBotRespawnWait { get{ return 2;} }
	public static float KillCameraWait { get{ return 7;} }

	/// <summary>
	/// Modes without a case get an empty string.
	/// </summary>
	public static string GetReadyGoGameModeText(IGameRuleData i_GameRuleData)
	{
		switch (i_GameRuleData.GameMode)
		{
			case EGameMode.Annihilation:
				return "制限時間内にすべての敵を撃破しろ";
			case EGameMode.Demolition:
				return "制限時間内にすべての目標を破壊しろ";
			case EGameMode.Defense:
				return "制限時間まで生き残れ";
			case EGameMode.Wave:
				return "制限時間内にすべてのウェーブを撃破しろ";
			case EGameMode.AllOutWar:
				return "制限時間内にすべての敵を撃破しろ";
			case EGameMode.Tutorial:
				return "チュートリアル任務をクリアしろ";
		}
		return string.Empty;
	}

	/// <summary>
	/// True only for standard turret, lock-on turret and mortar units.
	/// </summary>
	public static bool CheckDemolitionTargetFieldObject(ITeamObject i_TeamObj)
	{
		if (i_TeamObj is CStandardTurretUnit || i_TeamObj is CLockonTurretUnit || i_TeamObj is CMortarUnit)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
