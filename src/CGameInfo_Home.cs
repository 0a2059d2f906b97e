/*
 * Runs the home screen. It clears pending invites, optionally syncs save data with the server,
 * switches the network manager to offline mode and spawns the player's current character as an
 * interactive event pawn. MatchInProgressCoroutine waits for the pawn setup, plays the menu BGM,
 * then loops until GotoNextScene sets a target other than None. SetupNextLoadScene maps each
 * ENextScene value to one scene name and returns null for None. The pawn is parented to this
 * object and given cursor distortion, tap motion and rotation controllers, a random idle posture
 * and its slot-0 weapon, and its character type is reported to the server.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using Pb;

public class CGameInfo_Home : AGameInfoOutGame{
	public enum ENextScene{
		None,
		Clan,
		Shop,
		CharacterCustom,
		Gacha,
		StorySelect,
		PartyList,
		PlayerMatch,
		Coop,
		CreateParty,
		MyPage,
		ItemBox,
		WeaponUpgrade,
		WeaponDecompose,
		CharacterUpgrade,
		Option,

		DataConvert,

		PurchaceHistory,
		Treasure,
		Mission,
		Cooperation,
		ReceivingBox,
		Prologue,

		Home,
	}

	[SerializeField]
	private CUIHome m_Home;

	[SerializeField]
	private GameObject distortionEffectPrefab;

	[SerializeField]
	private GameObject backgroundPannel;

	[SerializeField]
	private Transform characterLookAtTarget;

	[SerializeField]
	private float characterRotationSpeed;

	private CNetworkManager NetMan{
		get{ return CMonoSingleton<CNetworkManager>.Instance; }
	}
	private CSystemManager SysMan{
		get{ return CMonoSingleton<CSystemManager>.Instance; }
	}
	
	protected override void Start(){
		base.Start ();
		NetMan.ClearInviteInfo ();
	}

	protected override void OnSceneLoaded(){
		base.OnSceneLoaded ();
	}

	protected override IEnumerator MatchInProgressCoroutine(){
		// Server sync runs only when the debug DB access flag is set and the game is not in
		// tutorial mode. It is started without being awaited, so it runs alongside pawn creation.
		if (CMonoSingleton<CSaveDataManager>.Instance.DbgUserDBAccess && !AGameInfo.Current.IsTutorialMode) {
			StartCoroutine (ServerSyncC ());
		}
		yield return StartCoroutine (InstantiateEventPlayerPawnCoroutine ());
		// Reset after the pawn is ready, so a GotoNextScene call made before then is discarded and
		// the screen stays.
		m_nextScene = ENextScene.None;

		CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.OutGame_Menu, true);

		while ( m_nextScene == ENextScene.None ){
			yield return null;
		}
	}

	/// <summary>
	/// Looks for the RefreshPanel method of the CUIFundagePanel under the FundagePanel child of
	/// Main_Canvas and passes it as the after-sync callback. If the lookup chain does not reach the
	/// panel, cbSrvSync stays null and that null is passed on.
	/// </summary>
	protected virtual IEnumerator ServerSyncC ()
	{
		UnityAction cbSrvSync = null;
		GameObject.Find("Main_Canvas").CheckValidAction (delegate (GameObject cvs) {
			cvs.FindInChildren ("FundagePanel", true).CheckValidAction (delegate(GameObject fp) {
				fp.GetComponent<CUIFundagePanel> ().CheckValidAction (fpscript => {
					cbSrvSync = fpscript.RefreshPanel;
				});
			});
		});
		yield return StartCoroutine (CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_All (cbSrvSync));
	}
	
	public void GotoNextScene(ENextScene nextScene){
		m_nextScene = nextScene;
	}

	// シーン移動先の選択状態を保持する
	private ENextScene m_nextScene;
	/// <summary>
	/// Every value except None has a case that returns one scene name, and some names differ from
	/// the enum: Shop loads "ShopDev", Gacha loads "Gacha_Simple", Coop loads "MatchingScene" and
	/// Mission loads "Mission_d".
	/// </summary>
	protected override List<string> SetupNextLoadScene(){
		// 遷移先のシーンを取得
		switch(m_nextScene){
		case ENextScene.Clan:{
			var scenes = new List<string>( 1 );
			scenes.Add( "Clan" );
			return scenes;
		}
			
		case ENextScene.Shop:{
			var scenes = new List<string>( 1 );
			scenes.Add( "ShopDev" );
			return scenes;
		}
			
		case ENextScene.CharacterCustom:{
			var scenes = new List<string>( 1 );
			scenes.Add( "CharacterCustom" );
			return scenes;
		}
			
		case ENextScene.Gacha:{
			var scenes = new List<string>( 1 );
			scenes.Add( "Gacha_Simple" );
			return scenes;
		}
			
		case ENextScene.StorySelect:{
			var scenes = new List<string>( 1 );
			scenes.Add( "StorySelect" );
			return scenes;
		}
			
		case ENextScene.PartyList:{
			var scenes = new List<string>( 1 );
			scenes.Add( "PartyList" );
			return scenes;
		}
			
		case ENextScene.PlayerMatch:{
			var scenes = new List<string>( 1 );
			scenes.Add( "Matching" );
			return scenes;
		}

		case ENextScene.Coop:{
			var scenes = new List<string>( 1 );
			scenes.Add( "MatchingScene" );
			return scenes;
		}

		case ENextScene.CreateParty:{
			var scenes = new List<string>( 1 );
			scenes.Add( "Matching_CreateParty" );
			return scenes;
		}
			
		case ENextScene.MyPage:{
			var scenes = new List<string>( 1 );
			scenes.Add( "mypage" );
			return scenes;
		}
			
		case ENextScene.ItemBox:{
			var scenes = new List<string>( 1 );
			scenes.Add( "ItemBox" );
			return scenes;
		}
			
		case ENextScene.WeaponUpgrade:{
			var scenes = new List<string>( 1 );
			scenes.Add( "WeaponUpgrade" );
			return scenes;
		}
			
		case ENextScene.WeaponDecompose:{
			var scenes = new List<string>( 1 );
			scenes.Add( "WeaponDecompose" );
			return scenes;
		}

		case ENextScene.CharacterUpgrade:{
			var scenes = new List<string>( 1 );
			scenes.Add( "CharacterUpgrade" );
			return scenes;
		}

		case ENextScene.Option:{
			var scenes = new List<string>( 1 );
			scenes.Add( "Option" );
			return scenes;
		}

		case ENextScene.DataConvert:{
			var scenes = new List<string>( 1 );
			scenes.Add( "DataConvert" );
			return scenes;
		}
		case ENextScene.PurchaceHistory:{
			var scenes = new List<string>( 1 );
			scenes.Add( "Purchase_history" );
			return scenes;
		}
		case ENextScene.Treasure:{
			var scenes = new List<string>( 1 );
			scenes.Add( "TreasureBox" );
			return scenes;
		}
		case ENextScene.Mission:{
			var scenes = new List<string>( 1 );
			scenes.Add( "Mission_d" );
			return scenes;
		}
		case ENextScene.Cooperation:{
			var scenes = new List<string>( 1 );
			scenes.Add( "Cooperation" );
			return scenes;
		}
		case ENextScene.ReceivingBox:{
			var scenes = new List<string>( 1 );
			scenes.Add( "ReceivingBox" );
			return scenes;
		}
		case ENextScene.Prologue:{
			var scenes = new List<string>( 1 );
			scenes.Add( "Prologue" );
			return scenes;
		}
		case ENextScene.Home:{
			var scenes = new List<string>( 1 );
			scenes.Add( "home" );
			return scenes;
		}
		}
		// Reached only for None, because every other value returns above.
		return null;
	}

	// ホーム時にイベント用のプレイヤーを生成する
	private IEnumerator InstantiateEventPlayerPawnCoroutine(){

		// A live game-server connection is dropped before offline mode is set. The wait that
		// follows needs both IsConnected and IsInRoom to be true.
		if(NetMan.IsConnected(EServerSelect.GameServer)){
			NetMan.Disconnect(EServerSelect.GameServer);
		}

		NetMan.OfflineMode = true;

		// ローカルサーバーに接続するまで待機
		while(!NetMan.IsConnected(EServerSelect.GameServer)
		      || !NetMan.IsInRoom)
		{
			yield return null;
		}

		// The pawn is spawned only once a room exists.
		InstantiateEventPlayerPawn();

		// Falls back to a CUIHome on this object when none is assigned; InitEvent is then run
		// through ValidAction on whatever was found.
		if(m_Home == null){
			m_Home = gameObject.GetComponent<CUIHome>();
		}

		m_Home.ValidAction(hm => hm.InitEvent());

		var canvas = CMonoSingleton<CUIManager>.Instance.StaticCanvas;
	}

	/// <summary>
	/// Builds the home pawn from the user's PlayCharacterId. If there is no character data for that
	/// id, nothing is spawned.
	/// </summary>
	private void InstantiateEventPlayerPawn(){
		CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;

		// 操作しているキャラクターデータのIDを取得
		int charID = userData.PlayCharacterId;
		// IDを使ってキャラクターデータをユーザーデータから取得
		IUserCharacterData userChar = userData.GetCharacterData( charID );

		if(userChar != null){
			// A null type is passed, leaving the choice of pawn type to
			// InstantiateEventPlayerPawn.
			System.Type useEventPawnType = null;
			// イベント用のプレイヤーを生成
			CEventPlayerPawn eventPawn = CEventPlayerPawn.InstantiateEventPlayerPawn(
				false,  // 空を飛んでいるかどうか
				userChar,   // 使用するプレイヤーのデータ
				useEventPawnType,  // イベント用プレイヤーの型
				Vector3.zero,   // 位置
				Quaternion.identity,    // 方向
				true,   // アニメーションの更新
				false   // エフェクトの更新
			);

			if(eventPawn!=null){
				// This object is moved by the pawn's HomeOffset, and the pawn is later parented
				// here at local zero, so the offset decides where the pawn stands.
				this.transform.position = this.transform.position + eventPawn.HomeOffset;

				DistortionCursorController distortionCursor = eventPawn.GetOrAddComponent<DistortionCursorController>();
				distortionCursor.prefabs = distortionEffectPrefab;

                // GetOrAddComponent reuses a controller already present, while the two rotation
                // controllers below are always added with AddComponent.
                EventCharacterTapMotionController tapMotion = eventPawn.GetOrAddComponent<EventCharacterTapMotionController>();
                tapMotion.setPlayerPawn(eventPawn);

                // ホーム画面のキャラクターのディストーション・プレイ
                EventCharacterRotationController backgroundRotationController =
                    backgroundPannel.AddComponent<EventCharacterRotationController>();

                EventCharacterRotationController rotationController =
                    eventPawn.gameObject.AddComponent<EventCharacterRotationController>();

                // Both rotation controllers get this transform as target and the same speed, so
                // the background and the character turn with the same settings.
                backgroundRotationController.setRotationData(this.transform, characterRotationSpeed);
                rotationController.setRotationData(this.transform, characterRotationSpeed);

                eventPawn.setDefaultEyeLookAtTransform(this.characterLookAtTarget);
                eventPawn.eyesLookAtDefaultTransform();

                // The pawn is parented to this transform and aligned to its forward, then placed
                // at the local origin, so it sits where this object stands.
                eventPawn.transform.parent = this.transform;
				eventPawn.transform.forward = this.transform.forward;

				float centerOffset = eventPawn.HeadPosition.y - eventPawn.transform.position.y;

				eventPawn.transform.localPosition = Vector3.zero;

				// Range with int arguments excludes the maximum, so the result is 0, 1 or 2. Value
				// 2 takes the default branch (MenuIdle_03), giving each posture one chance in
				// three.
				int randomNumber = UnityEngine.Random.Range(0,3);

				// 表情をリセット
				eventPawn.ChangeExpressionWithMouth (CEventPlayerAnimator.EExpression.Normal);

				switch(randomNumber){
				case 0:
					eventPawn.PlayerAnimator.ChangePosture(CEventPlayerAnimator.EPosture.MenuIdle_01);
					break;

				case 1:
					eventPawn.PlayerAnimator.ChangePosture(CEventPlayerAnimator.EPosture.MenuIdle_02);
					break;

				default:
					eventPawn.PlayerAnimator.ChangePosture(CEventPlayerAnimator.EPosture.MenuIdle_03);
					break;
				}

				// The character definition is looked up by the same id, and the server is told the
				// character type only when that definition is valid.
				ICharacterDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(charID);
				if (CObjectExtension.CheckValid (def)) {
					CMonoSingleton<CWebSocketManager>.Instance.Send (new PBLastCharacter ((int)def.CharaType));
				}
				// 通常武器を装着する
				eventPawn.SetWeaponBySlot(0, true);
            }
		}
	}
}
