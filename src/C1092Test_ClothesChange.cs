/*
 * Spawns four player pawns in offline network mode and loads four clothes items onto each one, so
 * the results of LoadClothes can be compared side by side. Awake sets up the offline connection,
 * and Start then creates the pawns and dresses them; Update does nothing.
 */
using UnityEngine;

/// <summary>
/// 着替えテスト
/// </summary>
public class C1092Test_ClothesChange : MonoBehaviour
{
	private CPlayerPawn m_Pawn0;
	private CPlayerPawn m_Pawn1;
	private CPlayerPawn m_Pawn2;
	private CPlayerPawn m_Pawn3;

	/// <summary>
	/// Unity calls Awake before Start, so the offline connection is requested before any pawn is
	/// spawned.
	/// </summary>
	protected virtual void Awake()
	{
		// オフラインで接続する
		CNetworkManager.Instance.Subsystem = CNetworkManager.ESubsystem.Photon;
		CNetworkManager.Instance.OfflineMode = true;
		CNetworkManager.Instance.ConnectToMasterServer();
	}

	// Use this for initialization
	protected virtual void Start()
	{
		// The pawns stand on the X axis at 0.5, -0.5, 1 and -1. Pawns 0 and 2 are created with one
		// id argument and pawns 1 and 3 with the other. The cast requires the spawned pawn to be a
		// CPlayerPawn.
		m_Pawn0 = (CPlayerPawn)CBattleFieldPawn.InstantiateBattleFieldPawn( false, 0x1000FF, 0, null, Vector3.right * 0.5f, Quaternion.identity );
		m_Pawn1 = (CPlayerPawn)CBattleFieldPawn.InstantiateBattleFieldPawn( false, 0x3000FF, 0, null, Vector3.left * 0.5f, Quaternion.identity );
		m_Pawn2 = (CPlayerPawn)CBattleFieldPawn.InstantiateBattleFieldPawn( false, 0x1000FF, 0, null, Vector3.right, Quaternion.identity );
		m_Pawn3 = (CPlayerPawn)CBattleFieldPawn.InstantiateBattleFieldPawn( false, 0x3000FF, 0, null, Vector3.left, Quaternion.identity );

		// Each pawn gets four LoadClothes calls. Pawns 0 and 1 receive the same ids, and pawns 2
		// and 3 differ from them only in the first two calls.
		m_Pawn0.LoadClothes( 0x1100FF );
		m_Pawn0.LoadClothes( 0x1200FF );
		m_Pawn0.LoadClothes( 0x0300FF );
		m_Pawn0.LoadClothes( 0x0400FF );

		m_Pawn1.LoadClothes( 0x1100FF );
		m_Pawn1.LoadClothes( 0x1200FF );
		m_Pawn1.LoadClothes( 0x0300FF );
		m_Pawn1.LoadClothes( 0x0400FF );

		m_Pawn2.LoadClothes( 0x3100FF );
		m_Pawn2.LoadClothes( 0x3200FF );
		m_Pawn2.LoadClothes( 0x0300FF );
		m_Pawn2.LoadClothes( 0x0400FF );

		m_Pawn3.LoadClothes( 0x3100FF );
		m_Pawn3.LoadClothes( 0x3200FF );
		m_Pawn3.LoadClothes( 0x0300FF );
		m_Pawn3.LoadClothes( 0x0400FF );
	}

	// Update is called once per frame
	protected virtual void Update()
	{
	}
}
