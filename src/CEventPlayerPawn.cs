/*
 * Drives a character pawn for event and home scenes: it spawns the pawn from serialized instance
 * data, dresses it with clothes and accessories, attaches weapons and animates its face.
 * InstantiateEventPlayerPawn packs a CPBEventPlayerPawnInstData into a one-element object array.
 * SetupByInstantiationData decodes that array, looks up the character definition and loads merged
 * user and preset clothes through LoadClothes. Mouth, blink and pupil state live in fields shared
 * by coroutines and Update: the lip-sync coroutine writes override mouth poses, the blink
 * coroutine writes eyelid blend shapes, and Update turns the look-at target into UV offsets on the
 * eye materials. Awake creates the MaterialPropertyBlocks that mouth and pupil writes need and
 * wires the animator event callbacks, so those writes have no effect before it runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Pb;

/// <summary>
/// Extends APawn with facial animation, clothing, weapon handling and IK for event and home scenes.
/// </summary>
public class CEventPlayerPawn : APawn
{
	/// <summary>
	/// One mouth shape on the face texture; vTexOffset is what SetMouthPoseTexture sends to the
	/// face shader as _u and _v.
	/// </summary>
	[System.Serializable]
	private class CMouthPose
	{
		//! 口の開き具合
		public bool			bOpen		= false;
		//! テクスチャ上の位置
		public Vector2		vTexOffset	= default(Vector2);
	};

	[System.Serializable]
	private class CMouthPosesDef
	{
		public CMouthPose	Normal		= new CMouthPose();
		public CMouthPose	Angry		= new CMouthPose();
		public CMouthPose	VeryAngry	= new CMouthPose();
		public CMouthPose	Painful		= new CMouthPose();
		public CMouthPose	Sad			= new CMouthPose();
		public CMouthPose	Disesteem	= new CMouthPose();
		public CMouthPose	Bashful		= new CMouthPose();
		public CMouthPose	Smile		= new CMouthPose();
		public CMouthPose	BigSmile	= new CMouthPose();
		public CMouthPose	Surprise	= new CMouthPose();
		public CMouthPose	A			= new CMouthPose();
		public CMouthPose	I			= new CMouthPose();
		public CMouthPose	U			= new CMouthPose();
		public CMouthPose	E			= new CMouthPose();
		public CMouthPose	O			= new CMouthPose();
		public CMouthPose	N			= new CMouthPose();
	};

	[System.Serializable]
	private class CLookAtSettings
	{
		public SkinnedMeshRenderer lEyeMeshRenderer;
		public SkinnedMeshRenderer rEyeMeshRenderer;
		[Range(0.0f, 1.0f)]
		public float lookAtEyeWeight;
		[Range(0.0f, 1.0f)]
		public float eyeOffsetULimit = 0.13f;
		[Range(0.0f, 1.0f)]
		public float eyeOffsetVLimit = 0.13f;
		[Range(0.0f, 1.0f)]
		public float lookAtWeight = 1.0f;
		[Range(0.0f, 1.0f)]
		public float lookAtBodyWeight = 0.2f;
		[Range(0.0f, 1.0f)]
		public float lookAtHeadWeight = 0.4f;
		[Range(0.0f, 1.0f)]
		public float lookAtClampWeight = 0.8f;
	}

	[Serializable]
	public class CLookAtParams
	{
		public bool bEnableLookAt;
		public Transform lookAtTarget;
		[Range(-1.0f, 1.0f)]
		public float lEyePosX;
		[Range(-1.0f, 1.0f)]
		public float lEyePosY;
		[Range(-1.0f, 1.0f)]
		public float rEyePosX;
		[Range(-1.0f, 1.0f)]
		public float rEyePosY;

		/// <summary>
		/// Writes the same vector to both eyes, so left and right pupils move together.
		/// </summary>
		public void setLookAt(Vector2 v)
		{
			this.lEyePosX = v.x;
			this.rEyePosX = v.x;
			this.lEyePosY = v.y;
			this.rEyePosY = v.y;
		}
	}

	public CLookAtParams LookAtParam { 
		get{
			return this.m_LookAtParams;
		}
	}


	//! 口の種類
	public enum EMouthPose
	{
		Normal = 0,
		Angry,
		VeryAngry,
		Painful,
		Sad,
		Disesteem,
		Bashful,
		Smile,
		BigSmile,
		Surprise,
		A,
		I,
		U,
		E,
		O,
		N,
		/// <summary>
		/// Sentinel, not a drawable pose: as an override it means "use MouthPose", and SetMouthPose
		/// and GetMouthTextureOffset throw ArgumentException for it.
		/// </summary>
		None,
	}

	[SerializeField]
	private ResultCharacterMotionDef resultMotionDef;

	[SerializeField]
	private HomeCharacterMotionDef homeMotionDef;

	/// <summary>
	/// Set when a tap starts an action motion; while it is true, changePoseOnTap ignores further
	/// taps.
	/// </summary>
	private bool isPlayingActionAnimation = false;

	public ResultCharacterMotionDef ResultMotionDef { 
		get {
			return this.resultMotionDef;
		}
	}
	private CClothesSet m_ClothesSet = new CClothesSet();
	public CClothesSet CurrentClotesSet
	{ 
		get{
			return m_ClothesSet;
		}
	}


	private CEventPlayerAnimator	m_PlayerAnimator	= null;
	public CEventPlayerAnimator PlayerAnimator { get { return m_PlayerAnimator; } }
	private ICharacterDef			m_CharacterDef		= null;
	public  ICharacterDef			CharacterDef		{ get { return m_CharacterDef; } }

	[SerializeField]
	[Tooltip("頭の位置")]
	private Transform	m_HeadTransform		= null;
	public Vector3 HeadPosition
	{
		get
		{
			// Falls back to the root position when no head transform is assigned in the inspector.
			if(m_HeadTransform != null){
				return m_HeadTransform.position;
			}
			return transform.position;
		}
	}

	private int			m_CharacterLevel		= 0;
	public  int			CharacterLevel			{ get { return m_CharacterLevel; } }

	//! 実世界用モデルを使用しているか
	private bool		m_bActualWorldModel		= false;

	//! 顔のメッシュ描画クラス(テクスチャを差し替えれるように)
	[SerializeField]
	private SkinnedMeshRenderer		m_FaceMeshRenderer					= null;
	[SerializeField]
	private SkinnedMeshRenderer		m_FaceMorphTargetMeshRenderer		= null;
	[SerializeField]
	private SkinnedMeshRenderer		m_BrowMeshRenderer					= null;
	[SerializeField]
	private GameObject[]			m_aLHandMeshList					= null;
	[SerializeField]
	private GameObject[]			m_aRHandMeshList					= null;
	[SerializeField]
	private SkinnedMeshRenderer		BottomMeshRenderer					= null;
	[SerializeField]
	private Transform				WeaponAttachRLpos					= null;
	[SerializeField]
	private Transform				weaponAttachRAttachL				= null;

	//! 口の種類
	[SerializeField]
	private CMouthPosesDef			m_MouthPoses			= new CMouthPosesDef();
	[SerializeField]
	private CLookAtSettings			m_LookAtSettings		= new CLookAtSettings();
	/// <summary>
	/// Base mouth pose set from expressions; it is shown only while m_eOverrideMouthPose is None.
	/// </summary>
	private EMouthPose				m_eMouthPose			= EMouthPose.Normal;
	/// <summary>
	/// Override pose written by lip sync; any value other than None takes precedence over
	/// m_eMouthPose on the face texture.
	/// </summary>
	private EMouthPose				m_eOverrideMouthPose	= EMouthPose.None;
	/// <summary>
	/// Created in Awake; until then mouth texture updates are skipped without error.
	/// </summary>
	private MaterialPropertyBlock	m_FaceMeshMatPropBlock	= null;

	//! リップシンク用のコルーチン
	private IEnumerator		m_LipSyncCoroutine		= null;
	//! リップシンクを行うか
	private bool			m_bLipSync				= false;

	//! リップシンクを行う間隔
	private float			m_LipSyncInterval		= 0.6f;

	//! まばたきのコルーチン
	private IEnumerator		m_EyeBlinkCoroutine		= null; 
	//! まばたきを行うか
	private bool			m_bEyeBlink				= false;

	/// <summary>
	/// Seconds EyeBlinkCoroutine waits before each blink roll, so blinks are at least this far
	/// apart.
	/// </summary>
	[SerializeField]
	//! まばたきの最小間隔
	private float			m_EyeBlinkMinInterval	= 4.0f;

	/// <summary>
	/// Chance per roll that a blink happens; 0 disables blinking, and values near 1 blink after
	/// nearly every wait.
	/// </summary>
	[SerializeField]
	//! 目をつむる確率
	private float			m_EyeBlinkProbability	= 0.5f;

	/// <summary>
	/// Eyelid ratio gained per second while closing: at 20 and 60 fps each frame adds about 0.33,
	/// so closing takes three frames.
	/// </summary>
	[SerializeField]
	//! まぶたが閉じる速度
	private float			m_EyeBlinkCloseSpeed	= 20.0f;
	/// <summary>
	/// Ratio lost per second while opening: at 10 and 60 fps about 0.17 per frame, roughly six
	/// frames to open.
	/// </summary>
	[SerializeField]
	//! まぶた速度
	private float			m_EyeBlinkOpenSpeed		= 10.0f;

	/// <summary>
	/// Shared by Update and OnAnimatorIK: updateEyesLookAt rewrites the four eye positions every
	/// frame, while bEnableLookAt and lookAtTarget persist until changed.
	/// </summary>
	[SerializeField]
	private CLookAtParams m_LookAtParams;

	
	/// <summary>
	/// One block per eye, so each pupil's _U_offset and _V_offset can differ without touching
	/// shared materials.
	/// </summary>
	private MaterialPropertyBlock	m_LEyeMeshMatPropBlock		= null;
	private MaterialPropertyBlock	m_REyeMeshMatPropBlock		= null;

	/// <summary>
	/// IsFaceMeshVisible reads the first entry and writes all entries.
	/// </summary>
	[SerializeField]
	private Renderer[]				m_aFaceMeshRendererList		= null;
	[SerializeField]
	private Transform				m_AccessoryHeadTransform	= null;
	[SerializeField]
	private Transform				m_AccessoryFaceTransform	= null;
	[SerializeField]
	[Tooltip("Home内での立ち位置調整用")]
	private Vector3					HomeSceneOffsetPosition		= Vector3.zero;

	//! 所持している武器
	protected AWeapon				m_Weapon					= null;

	/// <summary>
	/// Mirrors m_Weapon; SetWeapon updates it, and the async weapon callback assigns it again.
	/// </summary>
	public AWeapon CurrentWeapon{
		get;
		private set;
	}



	#region Fieldsに追加
	[SerializeField]
	private float expressionTransitionSpeed = 0.2f;
	
	//! 口の種類
	public EMouthPose MouthPose			{ get { return m_eMouthPose; } }
	//! 口の種類(上書き用。None以外はMouthPoseの設定を上書き)
	public EMouthPose OverrideMouthPose	{ get { return m_eOverrideMouthPose; } }
	//! リップシンクを行う間隔
	public float LipSyncInterval { get { return m_LipSyncInterval; } set{ m_LipSyncInterval = value; } }
	//! リップシンクを行っているか
	public bool IsDoingLipSync			{ get { return m_bLipSync; } }
	//! まばたきの最小間隔
	public float EyeBlinkMinInterval { get { return m_EyeBlinkMinInterval; } set{ m_EyeBlinkMinInterval = value; } }
	//! 目をつむる確率
	public float EyeBlinkProbability { get { return m_EyeBlinkProbability; } set { m_EyeBlinkProbability = value; } }
	//! まぶたが閉じる速度
	public float EyeBlinkCloseSpeed { get { return m_EyeBlinkCloseSpeed; } set { m_EyeBlinkCloseSpeed = value; } }
	//! まぶた速度
	public float EyeBlinkOpenSpeed { get { return m_EyeBlinkOpenSpeed; } set { m_EyeBlinkOpenSpeed = value; } }
	//! OverrideMouthPoseにA,U,E,N(母音)のどれかをランダムで返す
	public EMouthPose RandomVocalicMouthPose
	{
		// Draws until the result differs from the current override pose, so assigning the result
		// to the override always changes the mouth.
		get
		{
			// MouthPose.Normalだけじゃつまらないので.
			while(true)
			{
				EMouthPose ePose;
				switch(UnityEngine.Random.Range(0, 3))
				{
				case 0: ePose = EMouthPose.A; break;
				case 1: ePose = EMouthPose.U; break;
				case 2: ePose = EMouthPose.E; break;
				default: ePose = EMouthPose.N; break;
				}
				
				// 現在の口の種類と異なる場合はそれを返す.
				if(ePose != m_eOverrideMouthPose){
					return ePose;
				}
			}
		}
	}

	public bool IsFaceMeshVisible
	{
		get
		{
			// Visibility is judged from the first renderer only; an empty or missing list reads as
			// hidden.
			return (m_aFaceMeshRendererList != null && 0 < m_aFaceMeshRendererList.Length && m_aFaceMeshRendererList[0].enabled);
		}
		protected set
		{
			if(m_aFaceMeshRendererList != null){
				// Null entries are skipped, so a partially filled inspector list still works.
				foreach(var FaceMeshRenderer in m_aFaceMeshRendererList)
				{
					if(FaceMeshRenderer != null){
						FaceMeshRenderer.enabled = value;
					}
				}
			}
		}
	}

	// HomeSceneのキャラクターのみ使用.
	public Vector3 HomeOffset
	{
		get
		{
			return this.HomeSceneOffsetPosition;
		}
	}
	#endregion

	#region camera look-at-target

	/** カメラLookAtオフセット.[m] */
	private Vector3
		CameraLookAtOffset
	{
		get
		{
			// Re-exposes the inherited value under a private member of the same name;
			// GetCameraLookAtOffset blends it with AimCenterOffset.
			return base.CameraLookAtOffset;
		}
	}

	/** カメラLookAt位置.[m] */
	private Vector3
		CameraLookAtPosition
	{
		get
		{
			return base.CameraLookAtPosition;
		}
	}

	/** 標準的な構え中心のオフセット.[m] */
	private	Vector3
		AimCenterOffset
	{
		get
		{
			return base.AimCenterOffset;
		}
	}

	/** 標準的な構え中心位置.[m] */
	private	Vector3
		AimCenterPosition
	{
		get
		{
			return base.AimCenterPosition;
		}
	}
	#endregion

	//! イベント用ポーンを生成
	public static CEventPlayerPawn InstantiateEventPlayerPawn(
		bool						i_bSceneObj,
		CPBEventPlayerPawnInstData	i_InstData,
		Type						i_PawnControllerClass,
		Vector3						i_vPos,
		Quaternion					i_qRot,
		bool						i_bActualWorldModel,
		bool						i_bReplicate = false
	)
	{
		// Returns null without spawning anything when the data or its character definition is
		// missing.
		if(i_InstData == null){
			return null;
		}
		ICharacterDef CharaDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(i_InstData.charaId);
		if(CharaDef == null){
			return null;
		}

		// The instance data travels as serialized bytes in a one-element array;
		// SetupByInstantiationData rejects any array whose length is not one.
		object[] aData = new object[1];
		aData[0] = i_InstData.Serializer();
		string ResPath = GetCharaEvcModelResPath(CharaDef, i_bActualWorldModel);
		APawn Pawn = APawn.InstantiatePawn(i_bSceneObj, ResPath, i_PawnControllerClass, i_vPos, i_qRot, aData, i_bReplicate);
		CEventPlayerPawn EventPawn = Pawn as CEventPlayerPawn;
		// A prefab whose pawn component is not a CEventPlayerPawn is destroyed at once, so no
		// orphan object remains.
		if(EventPawn == null){
			if(Pawn != null){
				CMonoBehaviour.DestroyResource(Pawn.gameObject);
			}
			return null;
		}
		// Recorded on the spawned pawn so that LoadEventPlayerPawnSkinnedMesh picks the same model
		// variant when asked for clothes ID 0.
		EventPawn.m_bActualWorldModel = i_bActualWorldModel;
		return EventPawn;
	}

	//! ユーザーのキャラクターデータからイベント用ポーンを生成
	public static CEventPlayerPawn InstantiateEventPlayerPawn(
		bool						i_bSceneObj,
		IUserCharacterData			i_CharaData,
		Type						i_PawnControllerClass,
		Vector3						i_vPos,
		Quaternion					i_qRot,
		bool						i_bActualWorldModel,
		bool						i_bReplicate = false
	)
	{
		if(i_CharaData == null){
			return null;
		}
		ICharacterDef CharaDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(i_CharaData.CharacterId);
		if(CharaDef == null){
			return null;
		}

		var InstData = new CPBEventPlayerPawnInstData();
		InstData.charaId				= i_CharaData.CharacterId;
		// Level is derived from stored experience through the character definition, not copied.
		InstData.charaLevel				= CharaDef.CalcLevel(i_CharaData.Exp);
		InstData.clothesIdTops			= i_CharaData.ClothesIdTops;
		InstData.clothesIdBottoms		= i_CharaData.ClothesIdBottoms;
		// Head and face accessories map to the two accessory slots of the instance data.
		InstData.clothesIdAccessory0	= i_CharaData.ClothesIdHead;
		InstData.clothesIdAccessory1	= i_CharaData.ClothesIdFace;
		return InstantiateEventPlayerPawn(i_bSceneObj, InstData, i_PawnControllerClass, i_vPos, i_qRot, i_bActualWorldModel, i_bReplicate);
	}

	//! 服のメッシュを読み込む
	public static bool LoadEventPlayerPawnSkinnedMesh(CEventPlayerPawn i_Pawn, int i_ClothesId)
	{
		// Reads i_Pawn.CharacterDef before any null check, so i_Pawn must not be null here.
		return LoadEventPlayerPawnSkinnedMesh(i_Pawn, i_ClothesId, i_Pawn.CharacterDef);
	}

	//! 服のメッシュを読み込む(0の場合はキャラクターのモデル)
	public static bool LoadEventPlayerPawnSkinnedMesh(CEventPlayerPawn i_Pawn, int i_ClothesId, ICharacterDef i_CharaDef)
	{
		if(CObjectExtension.IsNull<CEventPlayerPawn>(i_Pawn) || CObjectExtension.IsNull<ICharacterDef>(i_CharaDef)){
			return false;
		}

		string ResPath;
		// Clothes ID 0 means the character's bare model, chosen by GetCharaEvcModelResPath with
		// the pawn's actual-world flag.
		if(i_ClothesId == 0){
			ResPath = GetCharaEvcModelResPath(i_CharaDef, i_Pawn.m_bActualWorldModel);
		}else{
			IClothesDef ClothesDef = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(i_ClothesId);
			if(ClothesDef == null){
				return false;
			}
			ResPath = ClothesDef.EventModelResPath;
		}
		// An unknown clothes ID or an empty path returns false without touching the mesh.
		if(string.IsNullOrEmpty(ResPath)){
			return false;
		}
		return APawn.LoadPawnSkinnedMesh(i_Pawn, ResPath);
	}

	//! キャラクターのイベント用モデルのパスを取得
	private static string GetCharaEvcModelResPath(ICharacterDef charaDef, bool i_bActualWorldModel)
	{
		// The actual-world path wins only when it is requested and configured; otherwise the plain
		// event model is used.
		if(i_bActualWorldModel && !string.IsNullOrEmpty(charaDef.EventActualWorldModelResPath)){
			return charaDef.EventActualWorldModelResPath;
		}
		return charaDef.EventModelResPath;
	}

	protected override void AddEssentialComponents()
	{
		m_PlayerAnimator = gameObject.AddComponent<CEventPlayerAnimator>();
	}

	//! カメラLookAtオフセットを取得.[m]
	public Vector3 GetCameraLookAtOffset(float i_DistRatio)
	{
		// Vector3.Lerp clamps the ratio to 0..1: 0 gives the camera look-at offset, 1 the aim
		// centre offset, 0.5 their midpoint.
		return Vector3.Lerp(CameraLookAtOffset, AimCenterOffset, i_DistRatio);
	}

	//! カメラLookAt位置を取得.[m]
	public Vector3 GetCameraLookAtPosition(float i_DistRatio)
	{
		// Adds the blended offset to BasePosition, so the result follows the pawn.
		return BasePosition + GetCameraLookAtOffset(i_DistRatio);
	}

    public void changePoseOnTap(bool playVoice = true)
	{
        // The current state of layer 0 decides whether the weapon idle action is already playing.
        AnimatorStateInfo animState = this.m_PlayerAnimator.AnimatorRef.GetCurrentAnimatorStateInfo(0);

		// Taps are ignored while the weapon idle action or a previous tap action is playing. The
		// flag is cleared when the home motion coroutine finishes, or on re-enable if that
		// coroutine was stopped by disabling the object.
		if (animState.IsName(GameDef.weaponIdleActionParameter) || this.isPlayingActionAnimation)
		{
            // アクションを再生中のときはハンドリングをスキップ
            return;
        }
            
		// Integer Random.Range excludes the upper bound, so the action index is 0, 1 or 2.
		var animSet = UnityEngine.Random.Range (0, 3);

        // アニメーションを再生
        this.m_PlayerAnimator.AnimatorRef.SetInteger(GameDef.ActionIndexParamName, animSet);
        this.m_PlayerAnimator.forcePlayIDleAction();
        this.isPlayingActionAnimation = true;
        // Hands the same index to homeTapEmotionCoroutine, so the home motion definition plays the
        // matching set.
        this.StartCoroutine(this.homeTapEmotionCoroutine (animSet, true));
    }

    private IEnumerator homeTapEmotionCoroutine(int setIndex, bool playVoice = true)
    {
        // Waits for the whole motion coroutine; only then is the tap guard released.
        yield return this.homeMotionDef.ApplyMotionCoroutine(this, setIndex, playVoice);
        this.isPlayingActionAnimation = false;
        yield break;
    }

    //! 表情を変更実行
    public void ChangeExpressionWithMouth(CEventPlayerAnimator.EExpression i_eExpression, float i_TransitionDuration)
	{
        // The animator expression changes first. The switch then sets the mouth pose of the same
        // name, and expressions with no matching case leave the mouth as it was.
        m_PlayerAnimator.ChangeExpression(i_eExpression, i_TransitionDuration);
        
        switch (i_eExpression)
        {
            case CEventPlayerAnimator.EExpression.Normal:
                SetMouthPose(EMouthPose.Normal);
                break;
            case CEventPlayerAnimator.EExpression.Angry:
                SetMouthPose(EMouthPose.Angry);
                break;
            case CEventPlayerAnimator.EExpression.VeryAngry:
                SetMouthPose(EMouthPose.VeryAngry);
                break;
            case CEventPlayerAnimator.EExpression.Painful:
                SetMouthPose(EMouthPose.Painful);
                break;
            case CEventPlayerAnimator.EExpression.Sad:
                SetMouthPose(EMouthPose.Sad);
                break;
            case CEventPlayerAnimator.EExpression.Disesteem:
                SetMouthPose(EMouthPose.Disesteem);
                break;
            case CEventPlayerAnimator.EExpression.Bashful:
                SetMouthPose(EMouthPose.Bashful);
                break;
            case CEventPlayerAnimator.EExpression.Smile:
                SetMouthPose(EMouthPose.Smile);
                break;
            case CEventPlayerAnimator.EExpression.BigSmile:
                SetMouthPose(EMouthPose.BigSmile);
                break;
            case CEventPlayerAnimator.EExpression.Surprise:
                SetMouthPose(EMouthPose.Surprise);
                break;
        }
	}
	//! 表情を変更実行
	public void ChangeExpressionWithMouth(CEventPlayerAnimator.EExpression i_eExpression, bool i_bCrossFade = true)
	{
		// Cross-fading uses a fixed 0.2 second transition; false switches instantly.
		ChangeExpressionWithMouth(i_eExpression, (i_bCrossFade)? 0.2f : 0.0f);
	}
	//! 口の種類
	private CMouthPose GetMouthPoseData(EMouthPose i_ePose)
	{
		// Returns null for None or for any value without a case, which GetMouthTextureOffset turns
		// into a zero offset.
		switch(i_ePose)
		{
		case EMouthPose.Normal:		return m_MouthPoses.Normal;
		case EMouthPose.Angry:		return m_MouthPoses.Angry;
		case EMouthPose.VeryAngry:	return m_MouthPoses.VeryAngry;
		case EMouthPose.Painful:	return m_MouthPoses.Painful;
		case EMouthPose.Sad:		return m_MouthPoses.Sad;
		case EMouthPose.Disesteem:	return m_MouthPoses.Disesteem;
		case EMouthPose.Bashful:	return m_MouthPoses.Bashful;
		case EMouthPose.Smile:		return m_MouthPoses.Smile;
		case EMouthPose.BigSmile:	return m_MouthPoses.BigSmile;
		case EMouthPose.Surprise:	return m_MouthPoses.Surprise;
		case EMouthPose.A:			return m_MouthPoses.A;
		case EMouthPose.I:			return m_MouthPoses.I;
		case EMouthPose.U:			return m_MouthPoses.U;
		case EMouthPose.E:			return m_MouthPoses.E;
		case EMouthPose.O:			return m_MouthPoses.O;
		case EMouthPose.N:			return m_MouthPoses.N;
		}
		return null;
	}

	/// <summary>
	/// スタートポーズから再スタートする
	/// </summary>
	public void RestartMotion()
	{
		// Posture is reset first. The current expression is then reapplied without a cross-fade,
		// and the blink state is reapplied, which restarts the blink coroutine when blinking is
		// on.
		PlayerAnimator.RestartPosture();
		// 演出的な表情
		ChangeExpressionWithMouth(PlayerAnimator.Expression, false);
		setEyesBlink(m_bEyeBlink);
	}

	//! 口のテクスチャ上の位置を取得
	private Vector2 GetMouthTextureOffset(EMouthPose i_ePose)
	{
		// None cannot be looked up; callers must resolve the override before asking for an offset.
		if(i_ePose == EMouthPose.None){
			throw new System.ArgumentException();
		}
		var MouthPose = GetMouthPoseData(i_ePose);
		if(MouthPose != null){
			return MouthPose.vTexOffset;
		}
		
		return new Vector2(0.0f, 0.0f);
	}

	//! 口登録テクスチャを取得と設定
	private void SetMouthPoseTexture(EMouthPose i_ePose)
	{
		// Both the renderer and the block are required; before Awake the block is null and the
		// call does nothing.
		if(m_FaceMeshRenderer == null || m_FaceMeshMatPropBlock == null){
			return;
		}

		// テクスチャ上の位置を取得
		var vOffset  = GetMouthTextureOffset(i_ePose);

		// MaterialPropertyBlockを更新
		m_FaceMeshMatPropBlock.SetFloat("_u", vOffset.x);
		// The offsets go into a per-renderer property block, so other renderers sharing the face
		// material keep their own mouth.
		m_FaceMeshMatPropBlock.SetFloat("_v", vOffset.y);
		
		//Face_Default_Shaderに対応
		m_FaceMeshRenderer.SetPropertyBlock(m_FaceMeshMatPropBlock);
	}

	//! 口の数値をセット
	public void SetMouthPose(EMouthPose i_ePose)
	{
		// Rejects None because None only has meaning as an override.
		if(i_ePose == EMouthPose.None){
			throw new System.ArgumentException();
		}
		
		// 口の数値を設定する
		m_eMouthPose = i_ePose;
		
		// テクスチャに反映.
		if(m_eOverrideMouthPose == EMouthPose.None){
			// 上書きの反映がない場合は投稿口を適用.
			SetMouthPoseTexture(m_eMouthPose);
		}else{
			// 上書きがかかっている場合は上書き口を適用.
			SetMouthPoseTexture(m_eOverrideMouthPose);
		}
	}

	//! 口の数値を上書きする
	public void SetOverrideMouthPose(EMouthPose i_ePose)
	{
		// 上書き対象の設定.
		m_eOverrideMouthPose = i_ePose;
		
		// テクスチャに反映.
		if(m_eOverrideMouthPose == EMouthPose.None){
			// 上書きの反映がない場合は投稿口を適用.
			SetMouthPoseTexture(m_eMouthPose);
		}else{
			// 上書きがかかっている場合は上書き口を適用.
			SetMouthPoseTexture(m_eOverrideMouthPose);
		}
	}

	//! リップシンクを開始する
	//@param	i_bReset	オーバーライド口のリセットをしてからリップシンクを開始する場合はtrueを設定
	public void StartLipSync(bool i_bReset = false)
	{
		// With a reset, any running coroutine is stopped and discarded so a fresh one starts.
		// Without a reset, a coroutine that is still winding down is reused and kept going by the
		// flag.
		if(i_bReset){
			if(m_LipSyncCoroutine != null){
				// コールーチンを止める
				StopCoroutine(m_LipSyncCoroutine);
			}
			// 現在のリップシンクコルーチンを初期化
			m_LipSyncCoroutine		= null;
		}
		
		// The flag is set before the coroutine is created, so the coroutine's first "previous
		// pass" value is true.
		m_bLipSync = true;
		// 現在のリップシンクコルーチンを開始していない場合は開始する
		if(m_LipSyncCoroutine == null){
			m_LipSyncCoroutine = LipSyncCoroutine();
			StartCoroutine(m_LipSyncCoroutine);
		}
	}

	//! リップシンクを終了する
	//@param	i_bForce	強制終了の場合はtrueを設定
	public void StopLipSync(bool i_bForce = false)
	{
		// 強制終了の場合はコルーチンを止める
		if(i_bForce && m_LipSyncCoroutine != null){
			// コールーチンを止める
			StopCoroutine(m_LipSyncCoroutine);
			
			// 現在のリップシンクコルーチンを初期化
			m_LipSyncCoroutine		= null;
		}
		
		// ここでは終了の指定までしか行わない.
		m_bLipSync = false;
	}

	//! リップシンクのコルーチン
	private IEnumerator LipSyncCoroutine()
	{
		//! 前フレームでのリップシンク判定
		bool			bLipSync = m_bLipSync;
		//! 終了判定
		bool			bLipSyncEnd = false;
		int				lipId = 0;
		
		// Each pass picks one random open-mouth pose and waits; stopping is detected as a change
		// of m_bLipSync from true to false between passes.
		while(true){
			// A non-forced StopLipSync only clears the flag; the coroutine notices here, marks the
			// end, and still shows one more pose before finishing.
			if(!m_bLipSync){
				if(bLipSync){
					bLipSyncEnd = true;
				}
			}else{
				// Restarting lip sync during that last pose cancels the pending end.
				bLipSyncEnd		= false;
			}
			
			// 次のために判定を取っておく
			bLipSync = m_bLipSync;
			// リップシンクスタート
			{
				// ランダム抽選
				int rnd = UnityEngine.Random.Range(0, 100);
				// 0..99 modulo 4 yields 0..3 with 25 values each, so A, U, E and N are equally
				// likely.
				rnd %= 4;
				
				// 口を開く
				EMouthPose eMouthPose;
				switch(rnd)
				{
				case 0:
					eMouthPose = EMouthPose.A;
					break;
					
				case 1:
					eMouthPose = EMouthPose.U;
					break;
					
				case 2:
					eMouthPose = EMouthPose.E;
					break;
					
				default:
					eMouthPose = EMouthPose.N;
					break;
				}
				
				SetOverrideMouthPose(eMouthPose);
				
				// interval秒待つ
				if(0.0f < m_LipSyncInterval){
					// Each pose is held for a sixth of the interval: the default 0.6 gives 0.1
					// seconds per mouth change. A non-positive interval changes the pose every
					// frame.
					yield return new WaitForSeconds(m_LipSyncInterval / 6.0f);
				}else{
					yield return null;
				}
			}

			// 今回でリップシンクを終了する指示が出ている.
			if(bLipSyncEnd)
			{
				// Ends only if the flag is still false after the wait; the None override set after
				// the loop then shows m_eMouthPose again.
				bool bFinish = !m_bLipSync;
				if(bFinish){
					// リップシンクを終了.
					break;
				}
			}
			
			if(LipSyncTable.Length <= lipId)
			{
				lipId = 0;
			}
		}
		
		// Clearing the override and the field lets StartLipSync create a new coroutine next time.
		SetOverrideMouthPose(EMouthPose.None);
		m_LipSyncCoroutine = null;
	}

	//! 閉じている程度を指定する
	private void SetEyeCloseRatio(float i_Ratio)
	{
		// 0 <= i_Ratio <= 1に収める
		i_Ratio = Mathf.Clamp01(i_Ratio);

		// まぶたの閉じ具合をモーフィング値に反映する
		if(m_FaceMorphTargetMeshRenderer != null){
			// Blend shape 8 on the face and on the brow is driven together; a ratio of 0.5 becomes
			// weight 50.
			m_FaceMorphTargetMeshRenderer.SetBlendShapeWeight(8, i_Ratio * 100.0f);
		}
		// 眉の動きをモーフィング値に反映させる
		if(m_BrowMeshRenderer != null){
			m_BrowMeshRenderer.SetBlendShapeWeight(8, i_Ratio * 100.0f);
		}
	}

	//! まばたきをするコルーチン
	private IEnumerator EyeBlinkCoroutine()
	{
		// Runs until stopped; when blinking is off it polls every 0.1 seconds instead of exiting.
		while(true){
			// まばたき対象になっていない場合は次のフレームへ
			if(!m_bEyeBlink){
				yield return new WaitForSeconds(0.1f);
				continue;
			}

			// 最小間隔を待つ
			yield return new WaitForSeconds(m_EyeBlinkMinInterval);
			
			// まばたきを行うか判定
			if(m_EyeBlinkProbability <= UnityEngine.Random.value){
				// Random.value lies in 0..1, so with probability 0.5 about half the rolls skip the
				// blink and wait the minimum interval again.
				continue;
			}
			
			// 目を閉じる
			{
				float eyeCloseRatio = 0.0f;
				while(true)
				{
					// 閉じ速度に基づいて閉じ具合を増加させる
					// 停止条件として1.0を超えたらブレイクする
					eyeCloseRatio += m_EyeBlinkCloseSpeed * Time.deltaTime;
					// The overshooting value is never shown. At 20 per second and deltaTime 0.0167
					// the ratio goes 0.33, 0.67, then 1.0 and exits, and the ratio is then pinned
					// to exactly 1.
					if(1.0f <= eyeCloseRatio){
						break;
					}
					
					// モーフィングに反映
					SetEyeCloseRatio(eyeCloseRatio);
					
					// 一時停止して次のフレームへ
					yield return null;
				}
				
				// 最大値で閉じるようにfix
				SetEyeCloseRatio(1.0f);
				
				// 一時停止して次のフレームへ
				yield return null;
			}
			
			// 目を開ける
			{
				float eyeCloseRatio = 1.0f;
				while(true)
				{
					// 開き速度に基づいて閉じ具合を減少させる
					// 停止条件として0.0を下回ったらブレイクする
					eyeCloseRatio -= m_EyeBlinkOpenSpeed * Time.deltaTime;
					// Mirrors the closing loop; the final SetEyeCloseRatio(0) makes sure the lid
					// ends fully open.
					if(eyeCloseRatio <= 0.0f){
						break;
					}
					
					// モーフィングに反映
					SetEyeCloseRatio(eyeCloseRatio);
					
					// 一時停止して次のフレームへ
					yield return null;
				}
				
				// 最小値で開くようにfix
				SetEyeCloseRatio(0.0f);
			}
		}
	}

	/// <summary>
	/// 目をつむるコルーチン開始
	/// </summary>
	public void StartEyeBlink()
	{
		// Stops any previous blink coroutine first, so two never run and fight over the eyelid
		// weight.
		StopEyeBlink();
		m_EyeBlinkCoroutine = EyeBlinkCoroutine();
		StartCoroutine(m_EyeBlinkCoroutine);
	}

	/// <summary>
	/// 目をつむるコルーチン終了
	/// </summary>
	public void StopEyeBlink()
	{
		if(m_EyeBlinkCoroutine == null){
			return;
		}
		StopCoroutine(m_EyeBlinkCoroutine);
		m_EyeBlinkCoroutine = null;
	}

	//! 左手の持ち物メッシュの選択
	public void SetLeftHandMesh(int i_Index)
	{
		if(m_aLHandMeshList == null){
			return;
		}
		for(int Index = 0; Index < m_aLHandMeshList.Length; Index++)
		{
			if(m_aLHandMeshList[Index] == null){
				continue;
			}
			// Exactly the entry at i_Index is activated and all others are hidden; an index
			// outside the array, such as -1, hides every hand mesh.
			m_aLHandMeshList[Index].SetActive(Index == i_Index);
		}
	}

	//! 右手の持ち物メッシュの選択
	public void SetRightHandMesh(int i_Index)
	{
		if(m_aRHandMeshList == null){
			return;
		}
		for(int Index = 0; Index < m_aRHandMeshList.Length; Index++)
		{
			if(m_aRHandMeshList[Index] == null){
				continue;
			}
			// Same rule as SetLeftHandMesh, applied to the right-hand list.
			m_aRHandMeshList[Index].SetActive(Index == i_Index);
		}
	}

	/// <summary>
	/// Clamps the normalised eye position to -1..1 and scales it by the UV limits: x = 1.5 with a
	/// 0.13 limit becomes u = 0.13.
	/// </summary>
	private static void SetEyePosition(
		float					i_PosX,
		float					i_PosY,
		float					i_OffsetULimit,
		float					i_OffsetVLimit,
		SkinnedMeshRenderer		i_EyeMeshRenderer,
		MaterialPropertyBlock	i_EyeMeshMatPropBlock
	)
	{
		// A missing renderer or block leaves the eye untouched; the blocks exist only after Awake.
		if(i_EyeMeshRenderer == null || i_EyeMeshMatPropBlock == null){
			return;
		}
		if(i_PosX < -1.0f){
			i_PosX = -1.0f;
		}else if(1.0f < i_PosX){
			i_PosX = 1.0f;
		}
		if(i_PosY < -1.0f){
			i_PosY = -1.0f;
		}else if(1.0f < i_PosY){
			i_PosY = 1.0f;
		}

		// 画像のuv座標系を設定
		float u = i_OffsetULimit * i_PosX;
		float v = i_OffsetVLimit * i_PosY;

		// MaterialPropertyBlockを更新
		i_EyeMeshMatPropBlock.SetFloat("_U_offset", u);
		i_EyeMeshMatPropBlock.SetFloat("_V_offset", v);
		
		//Eye_Default_Shaderに対応
		i_EyeMeshRenderer.SetPropertyBlock(i_EyeMeshMatPropBlock);
	}

	// @Animユーティリティ
	public void AnimEvent_SetEyeBlinkState(int i_State)
	{
		// Ignored when the pawn has no animation controller; any non-zero state enables blinking.
		if(m_AnimController == null){
			return;
		}
		
		bool bEnableEyeBlink = (i_State != 0);
		
		// 目をつむるようにしたり、つむらなくしたりする
		setEyesBlink(bEnableEyeBlink);
	}

    /// <summary>
    /// Resets the eyelid to open before switching, so a blink interrupted midway does not leave the
    /// eye half closed.
    /// </summary>
    private void setEyesBlink(bool eyeBlink)
    {
        // まばたきを行うかのメンバをセット
        this.m_bEyeBlink = eyeBlink;
        // 初期化
        this.SetEyeCloseRatio(0.0f);

        // 目をつむらせないEnableの場合はここで終わり
        if (!eyeBlink)
        {
            // 現在のEyeBlinkのCoroutineを終了
            this.StopEyeBlink();
            return;
        }
        // 目をつむるCoroutineを開始
        this.StartEyeBlink();
    }
    //! キャラクターにレイがヒットしたかどうか
    public static CEventPlayerPawn CheckEventPlayerPawnHitByScreenPos(
		Camera i_Camera,
		Vector2 i_vScreenPos,
		out EDamageAttr o_eDamageAttrs
	)
	{
		// Falls back to Camera.main when no camera is passed.
		Camera CheckCamera = (i_Camera != null)? i_Camera : Camera.main;
		if(CheckCamera == null){
			Debug.Log("Camera is null.");
			o_eDamageAttrs = EDamageAttr.None;
			return null;
		}
		Ray ray = CheckCamera.ScreenPointToRay(new Vector3(i_vScreenPos.x, i_vScreenPos.y, 0.0f));

		// Only colliders on the character layers are tested, at unlimited distance.
		int	LayerMask = GameDef.LayerMask_Character;
		
		//! レイが当たった情報を格納するための構造体
		RaycastHit hit;
		
		//! 計算式
		//! physics.RayCast(レイ本体、ヒットエフェクト、レイの命長、レイの有効レイヤー)
		bool bHit = Physics.Raycast(ray, out hit, float.MaxValue, LayerMask);
		
		//! 結果の判定フラグによって判定
		if(!bHit)
		{
			o_eDamageAttrs = EDamageAttr.None;
			return null;
		}

		float					i_fDamageRatio;
		// The hit transform is resolved to a damageable object and the damage ratio is discarded.
		// If that object is not an event pawn the method returns null, although o_eDamageAttrs was
		// already filled.
		ITakeDamageObject TakeDamageObject = AWeapon.FindTakeDamageObject(hit.transform, out i_fDamageRatio, out o_eDamageAttrs);
		
		return TakeDamageObject as CEventPlayerPawn;
	}

	//! 武器セット
	public void SetWeaponAsync(int i_WeaponId, bool i_bPlayWeaponIdleAnim = true, Action<AWeapon> i_Callback = null, bool i_bReplicate = true)
	{
		// AWeapon生成
		var instData = new CWeaponInstData ();
		// The weapon is tagged with this pawn's network ID as its owner.
		instData.ownerNetworkId = NetworkID;
		instData.weaponId = i_WeaponId;
		AWeapon.InstantiateWeaponAsync(
			false,
			instData,
			Vector3.zero,
			Quaternion.identity,
			i_bReplicate,
			(AWeapon newWeapon) => {
				// The previous weapon returned by SetWeapon is destroyed here, after the new one
				// is already parented.
				var oldWeapon = SetWeapon(newWeapon, i_bPlayWeaponIdleAnim);
				if(oldWeapon != null){
					CMonoBehaviour.DestroyResource(oldWeapon.gameObject);
				}
				if(i_Callback != null){
					i_Callback(newWeapon);
				}
                this.CurrentWeapon = newWeapon;
            });
	}

	//! 指定スロットに入っている武器をセット
	public void SetWeaponBySlot(int i_SlotNo = 0, bool i_bPlayWeaponIdleAnim = true, Action<AWeapon> asyncCallback = null, bool i_bReplicate = true)
	{
		// Looks up the save data for this character, then the weapon stored in the slot.
		var charaData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(CharacterDef.Id);
		var weaponBelongingId = charaData.GetWeaponBelongingId (i_SlotNo);
		
		var weaponData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetWeaponData(weaponBelongingId);

		// A weapon with a positive ID loads asynchronously, and missing weapon data calls the
		// callback with null at once. Data with a non-positive ID does nothing, and the callback
		// is not called.
		if(weaponData != null && weaponData.WeaponId > 0){
			SetWeaponAsync(weaponData.WeaponId, i_bPlayWeaponIdleAnim, asyncCallback, i_bReplicate);
		}else if(weaponData == null && asyncCallback != null){
			asyncCallback(null);
		}
	}

	//! 武器セット
	public AWeapon SetWeapon(AWeapon i_Weapon, bool i_bPlayWeaponIdleAnim = true)
	{
		// Returns the previous weapon without destroying it; the caller decides what happens to
		// it, as SetWeaponAsync does.
		AWeapon oldWeapon = m_Weapon;
		m_Weapon = i_Weapon;

		if(m_Weapon != null)
		{
			Transform RHandAttachedTransform = m_WeaponAttachRTransform;
			// Without the right-hand attach point, the weapon is parented to the pawn root and an
			// error is logged.
			if(RHandAttachedTransform == null){
				Debug.LogError("WeaponAttachRTransform not assign.");
				RHandAttachedTransform = transform;
			}
			
			// SetParent keeps the world transform by default, which would rewrite localScale under
			// a scaled bone. Saving and restoring the local scale keeps the weapon's own size.
			var localScale = m_Weapon.transform.localScale;
			m_Weapon.transform.SetParent(RHandAttachedTransform);
			m_Weapon.transform.localScale = localScale;
			m_Weapon.transform.localPosition = Vector3.zero;
			m_Weapon.transform.localRotation = Quaternion.identity;
		}
		
		// The idle posture is set even when the new weapon is null.
		if(i_bPlayWeaponIdleAnim){
			m_PlayerAnimator.SetWeaponIdlePosture(m_Weapon);
		}
		
		// まずは左ハンドの位置を武器にあわせる
		AGun		pGun		= m_Weapon as AGun;
		if(pGun != null){
			// For guns, the WeaponAttachRLpos anchor is moved onto the fore grip centre; during
			// IK, updateWeaponPos steers the left hand toward weaponAttachRAttachL.
			bool		bAttachLHand	= pGun.ForeGripCenterTransform != null && this.WeaponAttachRLpos != null;
			if(bAttachLHand){
				WeaponAttachRLpos.position		= pGun.ForeGripCenterTransform.position;
				WeaponAttachRLpos.rotation		= pGun.ForeGripCenterTransform.rotation;
			}
		}
        this.CurrentWeapon = m_Weapon;
        return oldWeapon;
	}

	//! 武器を外す
	public void RemoveWeapon()
	{
		// Destroys the held weapon's GameObject if there is one.
		if(m_Weapon != null){
			CMonoBehaviour.DestroyResource(m_Weapon.gameObject);
		}
        //ここでPlayerAnimatorのスタートポーズへポーズを変更しないと
        //物さしの持ち手がずれたことがある
        PlayerAnimator.ChangePosture(CEventPlayerAnimator.EPosture._ScenarioBegin, false);
	}

	//! 装飾物を削除
	private bool DestroyAccessory(EClothesPosition i_ePos)
	{
		Transform AttachToTransform = null;
		// Only the head and face slots have attach transforms; any other position returns false.
		switch(i_ePos){
		case EClothesPosition.AccessoryHead:	AttachToTransform = m_AccessoryHeadTransform;	break;
		case EClothesPosition.AccessoryFace:	AttachToTransform = m_AccessoryFaceTransform;	break;
		}
		
		if(AttachToTransform == null){
			return false;
		}
		
		int	iChildCount = 0;
		// Every child of the attach point is destroyed, and the result reports whether there was
		// at least one.
		for(int iChild = 0, iChildNum = AttachToTransform.childCount; iChild < iChildNum; ++iChild)
		{
			CMonoBehaviour.DestroyResource(AttachToTransform.GetChild(iChild).gameObject);
			iChildCount++;
		}
		
		return (0 < iChildCount);
	}

	/// <summary>
	/// 服をはずす
	/// </summary>
	/// <returns><c>true</c>, if clothes was removed, <c>false</c> otherwise.</returns>
	public bool RemoveClothes(EClothesPosition i_ePos)
	{
		//重ね着対象の物体を削除
		if( i_ePos == EClothesPosition.AccessoryHead && !CObjectExtension.IsNull<IClothesDef>(m_ClothesSet.DefAccessoryHead)) {
			// Accessory objects are destroyed only when the clothes set has a definition in that
			// slot; the set entry itself is removed below for any position.
			DestroyAccessory(EClothesPosition.AccessoryHead);
		}
		
		if( i_ePos == EClothesPosition.AccessoryFace && !CObjectExtension.IsNull<IClothesDef>(m_ClothesSet.DefAccessoryFace)) {
			DestroyAccessory(EClothesPosition.AccessoryFace);
		}
		
		// ClothesSetから削除
		return m_ClothesSet.Remove(i_ePos);
	}

	/// <summary>
	/// アクセサリのくっつける場所を取得
	/// </summary>
	/// <returns><c>Transform</c>, if found accessory attach-to transform, <c>null</c> otherwise.</returns>
	private Transform GetAccessoryAttachToTransform(EClothesPosition i_ePos)
	{
		// Head is tested first, so a value carrying both accessory flags resolves to the head
		// transform.
		if(CEnumExtension.HasFlag(i_ePos, EClothesPosition.AccessoryHead)){
			return m_AccessoryHeadTransform;
			
		}else if(CEnumExtension.HasFlag(i_ePos, EClothesPosition.AccessoryFace)){
			return m_AccessoryFaceTransform;
		}
		return null;
	}

	/// <summary>
	/// 服をイベント用ポーンにのみ読み込み(服をつける)
	/// </summary>
	public bool LoadClothes(int i_ClothesId)
	{
		// An unknown ID yields a null definition, which the overload rejects with false.
		IClothesDef ClothesDef = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(i_ClothesId);
		return LoadClothes(ClothesDef);
	}

	public bool LoadClothes(IClothesDef i_ClothesDef)
	{
		// 設定が空なら何もしない
		if(CObjectExtension.IsNull<IClothesDef>(i_ClothesDef) || i_ClothesDef.ClothesPosition == EClothesPosition.None){
			return false;
		}
		if(string.IsNullOrEmpty(i_ClothesDef.EventModelResPath)){
			return false;
		}
		// 着ている服を脱ぐ
		RemoveClothes(i_ClothesDef.ClothesPosition);

		// Full outfits and anything without accessory bits load as skinned meshes: a tops item is
		// skinned, while a face accessory is instantiated under its attach point.
		bool bLoadAsSkinnedMesh = (i_ClothesDef.ClothesPosition == EClothesPosition.All || (i_ClothesDef.ClothesPosition & EClothesPosition.AccessoryAll) == 0);
		if(!bLoadAsSkinnedMesh)
		{
			// SkinnedMeshではない場合(アクセサリなど)
			
			var attachToTransform = GetAccessoryAttachToTransform(i_ClothesDef.ClothesPosition);
			// Fails before loading when no attach point matches the position.
			if(attachToTransform == null){
				Debug.LogError("Can't find Accessory-attach-to transform. Position=" + i_ClothesDef.ClothesPosition);
				return false;
			}
			
			// 装飾物を生成
			CMonoSingleton<CResourceManager>.Instance.LoadAsync<GameObject>(i_ClothesDef.EventModelResPath, (GameObject prefab) => {
				// The prefab arrives asynchronously, so LoadClothes has already returned true and
				// recorded the clothes before the object exists.
				if(prefab == null){
					Debug.LogError("Can't load ClothesID:"+i_ClothesDef.Id+" "+i_ClothesDef.Name);
					return;
				}
				GameObject pChild = (GameObject)GameObject.Instantiate(prefab);
				pChild.transform.SetParent(attachToTransform);
				// The accessory is snapped to the attach point with identity rotation and unit
				// local scale.
				pChild.transform.localPosition		= Vector3.zero;
				pChild.transform.localRotation		= Quaternion.identity;
				pChild.transform.localScale	    	= Vector3.one;
			});
		}
		else
		{
			// 服の場合
			APawn.LoadPawnSkinnedMesh(this, i_ClothesDef.EventModelResPath);
		}

		// ボトムス判定
		if(BottomMeshRenderer != null && bLoadAsSkinnedMesh)
		{
			// ボトムス用メッシュをペアワンピースの場合非表示にする
			BottomMeshRenderer.gameObject.SetActive(i_ClothesDef.ClothesPosition != EClothesPosition.TopsAndBottoms);
			// A one-piece item covering tops and bottoms hides the separate bottom mesh and drops
			// the bottoms entry from the set; any other skinned item shows the bottom mesh again.
			if(i_ClothesDef.ClothesPosition == EClothesPosition.TopsAndBottoms){
				CurrentClotesSet.SetBottomNull();
			}
		}
		
		// ClothesSetへ情報をセット
		m_ClothesSet.SetDef(i_ClothesDef);

		// 表情を隠すフラグが立てられているか判別
		bool bHitHideFaceMesh = false;
		// Face visibility is recomputed from every item worn, so removing the last face-hiding
		// item shows the face again.
		foreach(var ClothesDef in m_ClothesSet)
		{
			if(ClothesDef.HideFaceMesh){
				bHitHideFaceMesh = true;
				break;
			}
		}
		// 上記フラグより表情表示を逆にしたものを割り当てる
		IsFaceMeshVisible = !bHitHideFaceMesh;

		return true;
	}

	//! インスタンス化時のパラメータをセット
	protected override void SetupByInstantiationData(object[] i_aData)
	{
		// Expects exactly the one-element byte array built by InstantiateEventPlayerPawn; anything
		// else leaves the pawn undressed.
		if(i_aData == null || i_aData.Length != 1){
			return;
		}
		
		var pData =
			new CPBEventPlayerPawnInstData().Deserializer((byte[])i_aData[0])
				as CPBEventPlayerPawnInstData;
		if(pData == null){
			return;
		}

		CDataBase		DB					= CMonoSingleton<CResourceManager>.Instance.DB;
		m_CharacterDef			= DB.GetCharacterDef(pData.charaId);
		m_CharacterLevel		= pData.charaLevel;

		// 服をつけていく
		CClothesSet		UserClothesSet		= DB.CreateClothesSetByIdList(pData.CreateClothesIdList());
		CClothesSet		PresetClothesSet	= DB.CreateClothesSetByIdList(m_CharacterDef.CreatePresetClothesIdList());
		// Merges the user's choices with the character's preset clothes; the third argument is
		// true for one specific character type only.
		CClothesSet		MergeClothesSet		= CClothesSet.Merge(UserClothesSet, PresetClothesSet, m_CharacterDef.CharaType == ECharacter.PC_Toshiaki);
		// Each merged item goes through LoadClothes, which first removes whatever occupied its
		// slot.
		foreach(var ClothesDef in MergeClothesSet){
			LoadClothes(ClothesDef);
		}
	}

	public void SetCharacterDef(CCharacterDef charaDef)
	{
		m_CharacterDef			= charaDef;
	}

	public override bool ReplaceMesh(GameObject i_Prefab)
	{
		// Skin texture swapping runs only after the base mesh replacement succeeds.
		if(!base.ReplaceMesh(i_Prefab))
		{
			return false;
		}
		
		var MatName		= CharacterDef.EventModelSkinReplaceMaterialName;
		var TexName		= CharacterDef.EventModelSkinReplaceTextureName;
		var ResPath		= CharacterDef.EventModelSkinReplaceResPath;
		// Missing configuration means there is nothing to swap, which counts as success. A texture
		// that fails to load returns false, although the mesh was already replaced.
		if(string.IsNullOrEmpty(ResPath) || string.IsNullOrEmpty(MatName) || string.IsNullOrEmpty(TexName)){
			return true;
		}
		
		var Tex = CMonoSingleton<CResourceManager>.Instance.Load<Texture2D>(ResPath);
		if(Tex == null){
			return false;
		}

		SkinnedMeshRenderer[] SkinnedMeshRendererList = base.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(var SkinnedMeshRenderer in SkinnedMeshRendererList){
			for(int Index = 0; Index < SkinnedMeshRenderer.materials.Length; ++Index)
			{
				// Materials are matched by name prefix because instanced materials carry a suffix;
				// reading Renderer.materials yields per-renderer instances, so shared material
				// assets stay unchanged.
				if(SkinnedMeshRenderer.materials[Index].name.StartsWith(MatName)){
					SkinnedMeshRenderer.materials[Index].SetTexture(TexName, Tex);
				}
			}
		}
		return true;
	}

	protected override void Awake()
	{
		base.Awake();

		// Only warns, since the definition can still arrive through SetupByInstantiationData or
		// SetCharacterDef.
		if(m_CharacterDef == null){
			Debug.LogWarning("CharacterDef is null. : " + name);
		}

		// 口テクスチャ用のMaterialPropertyBlockを生成
		m_FaceMeshMatPropBlock	= new MaterialPropertyBlock();

		// 瞳位置用のMaterialPropertyBlockを生成
		m_LEyeMeshMatPropBlock	= new MaterialPropertyBlock();
		m_REyeMeshMatPropBlock	= new MaterialPropertyBlock();

		// 持ち物イベント用のハンドラーを登録
		m_PlayerAnimator.AnimEventCallback_HandMesh
			= (int index, bool bL, bool bR) => {
				if(bL){SetLeftHandMesh(index);}
				if(bR){SetRightHandMesh(index);}
			};

		// 表情を変えるイベントを受け取る為のコールバックを登録
		m_PlayerAnimator.AnimEventCallback_Expression
			= (CEventPlayerAnimator.EExpression eExpression, float transitionDuration) => {
				// Expression events from clips update both the face and the mouth.
				this.ChangeExpressionWithMouth(eExpression, transitionDuration);
			};

		// 初期持ち物を設定.
		SetLeftHandMesh(0);
		SetRightHandMesh(0);

		// 初期化時点のトランスフォーム取得.
		trans = transform;
        //setup yure-bone strength
        Yuremono.YureBone[] getYureBone = this.gameObject.GetComponentsInChildren<Yuremono.YureBone>();
        // Stiffness values are cached in the same order as yureBone, so ResetYureStrength can
        // restore each bone by index.
        yureBone.AddRange(getYureBone);
        for (int i = 0; i < getYureBone.Length; ++i)
        {
            cachedYureWeight.Add(getYureBone[i].stiffnessForce);
        }
    }

	protected override void Start()
	{
		// After base start-up, the blink coroutine starts; it only polls until blinking is
		// enabled, because m_bEyeBlink starts false.
		base.Start();

		// 瞬きコルーチン開始.
		StartEyeBlink();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	protected override void Update()
	{
		// Look-at is recomputed first, so both SetEyePosition calls use this frame's pupil
		// positions.
		base.Update();

		// LookAtの計算を行う
		updateEyesLookAt();
		
		// 視線方向に瞳の位置を移動
		SetEyePosition(
			m_LookAtParams.lEyePosX,
			m_LookAtParams.lEyePosY,
			m_LookAtSettings.eyeOffsetULimit,
			m_LookAtSettings.eyeOffsetVLimit,
			m_LookAtSettings.lEyeMeshRenderer,
			m_LEyeMeshMatPropBlock
		);
		SetEyePosition(
			m_LookAtParams.rEyePosX,
			m_LookAtParams.rEyePosY,
			m_LookAtSettings.eyeOffsetULimit,
			m_LookAtSettings.eyeOffsetVLimit,
			m_LookAtSettings.rEyeMeshRenderer,
			m_REyeMeshMatPropBlock
		);
	}

	private Transform eyesLookAtTarget;
	private Transform defaultLookAtTarget;

	private void updateEyesLookAt()
	{
		// With no target, both pupils are centred.
		if(eyesLookAtTarget == null){
			m_LookAtParams.setLookAt(Vector2.zero);
			return;
		}

		// LocalDirectionに変換する
		Vector3 direction = eyesLookAtTarget.position - trans.position;
		direction = direction.normalized;
		// h grows as the target leaves the forward direction: 0 straight ahead, 1 at the side, up
		// to 2 straight behind.
		float h = 1.0f - Vector3.Dot(direction, trans.forward);
		
		// 左右を判定
		Vector3 n = Vector3.Cross(direction, trans.forward);
		// The sign of the cross product's y picks the side. A target straight to the right gives
		// Cross((1,0,0),(0,0,1)).y = -1, so h = 1 * 1 = 1; straight left gives -1. Diagonally
		// back-right (0.707,0,-0.707) gives 1.707 * 0.707 ≈ 1.21, which SetEyePosition clamps to
		// 1; straight behind gives 0.
		h = h * -n.y;

		// まぶたへ値を反映
		m_LookAtParams.setLookAt(new Vector2(h, 0.0f));
	}

	public void setDefaultEyeLookAtTransform(Transform transf)
	{
		defaultLookAtTarget = transf;
	}

	public void eyesLookAtDefaultTransform()
	{
		// Switches the pupils to the stored default target; it stays null until
		// setDefaultEyeLookAtTransform is called, which centres the eyes.
		eyesLookAtTarget = defaultLookAtTarget;
	}

	public void eyesLookAtLeftHandGrib()
	{
		// Null when no gun is held, which centres the eyes.
		eyesLookAtTarget = getLeftHandGriPTransform();
	}

	public void eyesLookAtNothing()
	{
		eyesLookAtTarget = null;
	}

	public Transform getLeftHandGriPTransform()
	{
		AGun aGun = m_Weapon as AGun;
		if(aGun == null){
			return null;
		}
		return aGun.ForeGripLHandTransform;
	}

	protected void OnAnimatorIK(int i_LayerIndex)
	{
		// Unity calls this for each IK-enabled animator layer; head and body look-at apply only
		// while enabled and with a target.
		Animator animator = m_PlayerAnimator.AnimatorRef;

		// Animatorに新しくセットしたPositionは記録される
		if(m_LookAtParams.bEnableLookAt && m_LookAtParams.lookAtTarget != null)
		{
			animator.SetLookAtPosition(m_LookAtParams.lookAtTarget.position);
			animator.SetLookAtWeight(
				m_LookAtSettings.lookAtWeight,
				m_LookAtSettings.lookAtBodyWeight,
				m_LookAtSettings.lookAtHeadWeight,
				m_LookAtSettings.lookAtEyeWeight,
				m_LookAtSettings.lookAtClampWeight);
		}

		// 銃
		AGun		pGun		= m_Weapon as AGun;
		// Guns with a left-hand grip get left-hand IK placement; otherwise both hands' IK weights
		// are set to zero.
		if(pGun != null && pGun.ForeGripLHandTransform != null){
			updateWeaponPos(pGun);
		}else{
			// 左手にSetIKすると何故か背筋がへし折れるので一度ゼロに.
			animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0.0f);
			animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0.0f);
			animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0.0f);
			animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0.0f);
		}

	}

	/// <summary>
	/// Keyed store of IK weights per goal; goals not present read as 0.
	/// </summary>
	public Dictionary<AvatarIKGoal, float> CurrentWeightMap = new Dictionary<AvatarIKGoal, float>();

	public float GetCurrentIKWeight(AvatarIKGoal goal)
	{
		if(!CurrentWeightMap.ContainsKey(goal)){
			return 0.0f;
		}
		return CurrentWeightMap[goal];
	}

	public void SetCurrentIKWeight(AvatarIKGoal goal, float weight)
	{
		if(CurrentWeightMap.ContainsKey(goal)){
			CurrentWeightMap[goal] = weight;
		}else{
			CurrentWeightMap.Add(goal, weight);
		}
	}

	private void updateWeaponPos(AGun gun)
	{
		//左手をIKにて追尾させて持ち手位置を調整
		var animator = m_PlayerAnimator.AnimatorRef;

		// 左手持ち手位置計算
		bool bForeGripIK	= (
			WeaponAttachRLpos != null && 
				weaponAttachRAttachL != null && 
				gun.ForeGripCenterTransform != null && 
				weaponAttachRAttachL != null
			);
		// Without the anchor pair or the gun's fore grip centre, the left hand goes straight to
		// the gun's left-hand grip transform.
		if(!bForeGripIK){
			// 指定がないのでそのままグリップ
			animator.SetIKPosition(AvatarIKGoal.LeftHand, gun.ForeGripLHandTransform.position);
			animator.SetIKRotation(AvatarIKGoal.LeftHand, gun.ForeGripLHandTransform.rotation);
			return;
		}
		// Otherwise the left hand follows weaponAttachRAttachL; SetWeapon placed WeaponAttachRLpos
		// on the fore grip centre.
		animator.SetIKPosition(AvatarIKGoal.LeftHand, weaponAttachRAttachL.position);
		animator.SetIKRotation(AvatarIKGoal.LeftHand, weaponAttachRAttachL.rotation);
	}

	public void SetLookAtParam(bool isLookAt, Transform target, float leftEyeX, float leftEyeY, float rightEyeX, float rightEyeY)
	{
		// The eye values set here are replaced on the next Update by updateEyesLookAt; the enable
		// flag and the target persist.
		m_LookAtParams.bEnableLookAt = isLookAt;
		m_LookAtParams.lookAtTarget = target;
		
		m_LookAtParams.lEyePosX = leftEyeX;
		m_LookAtParams.lEyePosY = leftEyeY;
		m_LookAtParams.rEyePosX = rightEyeX;
		m_LookAtParams.rEyePosY = rightEyeY;
	}

	public void ChangeEnableLookAt(bool isLookAt){
		m_LookAtParams.bEnableLookAt = isLookAt;
	}

	private bool playIdleAnimationOnEnable = false;

	public void setPlayIdleAnimationOnEnable(bool play)
	{
		playIdleAnimationOnEnable = play;
	}

	private void OnEnable()
	{
		// Runs on every enable, including the first; the idle posture and the blink restart only
		// happen when a caller opted in through setPlayIdleAnimationOnEnable.
		this.isPlayingActionAnimation = false;
		if(!playIdleAnimationOnEnable){
			return;
		}
		if(m_PlayerAnimator == null){
			return;
		}
		m_PlayerAnimator.SetWeaponIdlePosture(m_Weapon);
		StartEyeBlink();
	}

	#region yure-bone

	//タイムスケール連動用
	private List<Yuremono.YureBone> yureBone = new List<Yuremono.YureBone>();
	private List<float> cachedYureWeight = new List<float>();

	//falseでぴくぴくしなくする
	private bool allowChangeBust = true;

	public void SetActiveBust(bool active)
	{
		if(yureBone == null){
			return;
		}
		// While changes are disallowed, the bones keep their current enabled state.
		if(!allowChangeBust){
			return;
		}
		for(int i = 0; i < yureBone.Count; ++i){
			yureBone[i].enabled = active;
		}
	}

	public void SetAllowChangeBust(bool allow)
	{
		allowChangeBust = allow;
	}

	public void ResetYureStrength()
	{
		// Relies on cachedYureWeight being index-aligned with yureBone, as Awake fills both lists
		// in the same order.
		for(int i = 0; i < yureBone.Count; ++i){
			yureBone[i].stiffnessForce = cachedYureWeight[i];
		}
	}

	public void SetYureStrength(float strength)
	{
		if(yureBone == null){
			return;
		}
		// Overrides every bone with one stiffness; ResetYureStrength restores the cached per-bone
		// values.
		for(int i = 0; i < yureBone.Count; ++i){
			yureBone[i].stiffnessForce = strength;
		}
	}
	#endregion

	private readonly EMouthPose[] LipSyncTable = new EMouthPose[]
	{
		EMouthPose.N,
		EMouthPose.E,
		EMouthPose.A,
		EMouthPose.O,
		EMouthPose.E,
		EMouthPose.U,
		EMouthPose.N,
		EMouthPose.U,
		EMouthPose.A,
		EMouthPose.E,
		EMouthPose.N,
		EMouthPose.E,
		EMouthPose.N,
		EMouthPose.O,
		EMouthPose.E,
		EMouthPose.O,
		EMouthPose.U,
		EMouthPose.A,
		EMouthPose.E,
	};
}
