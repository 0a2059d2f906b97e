/*
 * Runs a test scene that shows one event player pawn, which can be swapped for another character,
 * given a new weapon or dressed in new clothes. Start registers the private item handlers on the
 * UI. The UI's list clicks then call back into these handlers, which ignore id 0 and act on
 * m_Pawn. OnSceneLoaded spawns character 1 through LoadCharacter, which destroys any previous pawn
 * before it creates the next one. MatchInProgressCoroutine waits frame by frame until the exit
 * button requests the Home scene, and SetupNextLoadScene names "DebugHome" as the scene to load
 * next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲーム管理クラス.
/// <para>状態遷移はこのクラスの責務.</para>
/// </summary>
public class CGameInfo_EvcCustomTest : AGameInfoOutGame
{
	/// <summary>
	/// Home is the only value assigned here. Any value other than None ends the match loop.
	/// </summary>
	private enum ENextScene
	{
		None,

		Home,  // ホーム画面
	}

	//--------------------------------------
	// エディタ管理用変数.

	[SerializeField]
	private CUIEvcCustomTest					m_UI = null;

	[SerializeField]
	private EventCharacterTapMotionController tapMotionController = null;

	//--------------------------------------

	private CEventPlayerPawn					m_Pawn;
	/// <summary>
	/// Used together with m_bLastActualModelFlag: picking the same character again toggles the flag
	/// that is passed to InstantiateEventPlayerPawn.
	/// </summary>
	private int									m_iLastCharaId;
	private bool								m_bLastActualModelFlag = false;
	private ENextScene							m_eNextScene = ENextScene.None;

	/// <summary>
	/// ゲーム終了
	/// </summary>
	public void OnExitButtonClick()
	{
		// ゲーム中以外は無効.
		if ( !IsMatchInProgress )
		{
			return;
		}

		// MatchInProgressCoroutine checks this value on its next frame and breaks out of its loop.
		m_eNextScene = ENextScene.Home;
	}

	/// <summary>
	/// キャラクター変更ボタン押下時の処理
	/// </summary>
	public void OnCharacterChangeButtonClick()
	{
		if ( m_UI == null )
		{
			return;
		}

		m_UI.IsCharacterListVisible = true;
	}

	/// <summary>
	/// キャラクター選択時の処理
	/// </summary>
	private void OnCharacterItemClick( int i_CharaId )
	{
		if( i_CharaId == 0 )
		{
			return;
		}

		LoadCharacter( i_CharaId );
	}

	/// <summary>
	/// 武器変更ボタン押下時の処理
	/// </summary>
	public void OnWeaponChangeButtonClick(int index)
	{
		if ( m_UI == null )
		{
			return;
		}

		m_UI.setWeaponListVisible(index);
	}

	/// <summary>
	/// 武器選択時の処理
	/// </summary>
	/// <param name="i_WeaponId">選択された武器のID</param>
	private void OnWeaponItemClick( int i_WeaponId )
	{
		if( i_WeaponId == 0 )
		{
			return;
		}

		if ( m_Pawn == null )
		{
			return;
		}

		// The owner is set to the current pawn's network id. Apart from the weapon id, every other
		// field is set to zero.
		CWeaponInstData weaponInstData = new CWeaponInstData();

		weaponInstData.ownerNetworkId		= m_Pawn.NetworkID;
		weaponInstData.weaponId				= i_WeaponId;
		weaponInstData.weaponLevel			= 0;
		weaponInstData.deterioration		= 0f;
		weaponInstData.reinforceFireInterval				= 0f;
		weaponInstData.reinforceMuzzleBlur					= 0f;
		weaponInstData.reinforceDamageToHuman				= 0f;
		weaponInstData.reinforceDamageToMaterial			= 0f;
		weaponInstData.reinforceDamageAreaMaxRange			= 0f;
		weaponInstData.reinforceMaxMagazineAmmoCount		= 0;
		weaponInstData.reinforceMaxSpareAmmoCount			= 0;
		weaponInstData.reinforceMaxBalisticAngle			= 0f;

		// The lambda reads m_Pawn when it runs, not when the request is made, so it acts on
		// whichever pawn is current at that moment.
		AWeapon.InstantiateWeaponAsync( false, weaponInstData, Vector3.zero, Quaternion.identity, true, ( newWeapon ) =>
		{
			// 新しい武器を持たせ、古い武器は破棄する.
			var oldWeapon = m_Pawn.SetWeapon( newWeapon, true );

			// SetWeapon returns the weapon the pawn held before. A null result means no weapon was
			// held, so nothing is destroyed.
			if ( oldWeapon != null )
			{
				CMonoBehaviour.DestroyResource( oldWeapon.gameObject );
			}
		} );
	}

	/// <summary>
	/// 着替え変更ボタン押下時の処理
	/// </summary>
	public void OnClothesChangeButtonClick()
	{
		if ( m_UI == null )
		{
			return;
		}

		m_UI.IsClothesListVisible = true;
	}

	/// <summary>
	/// 着替え選択時の処理
	/// </summary>
	/// <param name="i_ClothesId">選択されたスキンID</param>
	private void OnClothesItemClick( int i_ClothesId )
	{
		if( i_ClothesId == 0 )
		{
			return;
		}

		if ( m_Pawn == null )
		{
			return;
		}

		m_Pawn.LoadClothes( i_ClothesId );
	}

	private void LoadCharacter( int i_CharaId )
	{
		if ( i_CharaId == 0 )
		{
			return;
		}

		// The old pawn is destroyed and cleared before the new one is created, so this class keeps
		// at most one pawn.
		if ( m_Pawn != null )
		{
			CMonoBehaviour.DestroyResource( m_Pawn.gameObject );

			m_Pawn = null;
		}

		Pb.CPBEventPlayerPawnInstData eventPlayerInstData = new Pb.CPBEventPlayerPawnInstData();

		eventPlayerInstData.charaId		= i_CharaId;

		// For example, picking 5 after 3 gives false. Picking 5 again gives true, and a third time
		// gives false again. Any character change resets the flag to false.
		m_bLastActualModelFlag = m_iLastCharaId == i_CharaId ? !m_bLastActualModelFlag : false;

		m_iLastCharaId = i_CharaId;

		// The type is looked up by name. If no such type is found, GetType returns null and null
		// is passed on.
		System.Type aiScriptType = System.Type.GetType( "CPawnController_CharaAnimCheck" );

		m_Pawn = CEventPlayerPawn.InstantiateEventPlayerPawn( false , eventPlayerInstData
			, aiScriptType
			, Vector3.zero
			, Quaternion.identity, m_bLastActualModelFlag, false );

		// This runs before the null check below, so the controller receives null if instantiation
		// failed.
		tapMotionController.setPlayerPawn(m_Pawn);

		if ( m_Pawn == null )
		{
			return;
		}

		var headPos = m_Pawn.HeadPosition;
		// headShift is the head's height above BasePosition. For example, a shift of 1.5 gives a
		// transform y of 1.3 - 1.5 = -0.2.
		var headShift = headPos.y - m_Pawn.BasePosition.y;
		m_Pawn.transform.position = new Vector3(0, 1.3f - headShift, 0);
		m_Pawn.PlayerAnimator.ChangePosture(CEventPlayerAnimator.EPosture._OldScenarioBegin, true);
	}

	/// <summary>
	/// シーン読み込み完了時の処理
	/// </summary>
	protected override void OnSceneLoaded()
	{
		// パーティクル用ネットワーク設定
		if( CNetworkManager.Instance != null )
		{
			CNetworkManager.Instance.OfflineMode = true;
		}

		// Character 1 is the pawn shown when the scene opens.
		LoadCharacter( 1 );
	}

	/// <summary>
	/// 次に読み込むシーンのリストの用意
	/// </summary>
	protected override List<string> SetupNextLoadScene()
	{
		var nextSceneList = new List<string>();

		nextSceneList.Add("DebugHome");

		return nextSceneList;
	}

	/// <summary>
	///  進行中コルーチン
	/// </summary>
	/**
	@see BeginMatchInProgress
	@see EndMatchInProgress
	*/
	protected override IEnumerator MatchInProgressCoroutine()
	{
		// Reset here so that a scene request left over from earlier cannot end this match at once.
		m_eNextScene = ENextScene.None;

		// 操作をループする.
		while (true)
		{
			if (m_eNextScene != ENextScene.None)
			{
				break;
			}

			// Yielding null resumes the loop on the next frame.
			yield return null;
		}

    }
    // Use this for initialization
    protected override void Start () 
	{
		base.Start();

		if ( m_UI != null )
		{
			// Until these are set, the UI's null checks drop every list click.
			m_UI.OnCharacterItemClickCallback = OnCharacterItemClick;
			m_UI.OnWeaponItemClickCallback = OnWeaponItemClick;
			m_UI.OnClothesItemClickCallback = OnClothesItemClick;
		}

		// With id 0 stored, the first LoadCharacter call for any nonzero id sets the flag to
		// false.
		m_iLastCharaId = 0;
		m_bLastActualModelFlag = false;
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();

		if( m_Pawn != null )
		{
			// HandIKRatio is read from the pawn's Animator every frame and printed on screen
			// through the debug manager.
			Animator anim = m_Pawn.AnimController.AnimatorRef;

			float fHandIKRatio = anim.GetFloat( "HandIKRatio" );

			CMonoSingleton<CDebugManager>.Instance.DrawText("HandIKRatio=" + fHandIKRatio);
		}
	}

}
