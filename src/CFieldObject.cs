/*
 * Places a pawn on a cell-based battlefield and derives its grid geometry from its own CFieldGrid
 * size, its grid origin and one of four quarter-turn rotations. AnalyzeLocationRange fills the
 * inclusive footprint range. The cover scan, the area-effect range, the reach and overlap tests
 * and the nearest-location queries all read that range, so they must run after it. Health is
 * mapped to a destroy level that swaps child models and is spread by RPC. Team colour, power
 * switch and a pulsing rim light are written into one MaterialPropertyBlock that Update pushes to
 * every child renderer each frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// フィールドグリッド上に配置されるオブジェクトのクラス
/// </summary>
[RequireComponent(typeof(CFieldGrid))]
public class CFieldObject : APawn, ICategorizedObject
{
	private static readonly string[] FIELDOBJ_ROOTGO = new string[]{ "MapObjTeam0", "MapObjTeam1" };

	/// <summary>
	/// Cue key looked up through AudioController.GetCueId in OnDie and played on slot 0.
	/// </summary>
	public static readonly string AudioClipHash_Broken = "Broken";

	//------ Serialize ------//

	[SerializeField] private SIVectorXYZ m_GridXYZ;
	/// <summary>
	/// Quarter-turn rotation about Y that every footprint, offset and centre calculation switches
	/// on. Awake derives it from the transform, and SetRotation sets it together with the
	/// transform.
	/// </summary>
	[SerializeField] private EFieldRotation m_eRotation;
	/// <summary>
	/// Selects which range calculation AnalyzeAreaEffectRange runs and which test
	/// IsAffectedLocation uses; Invalid gives no range and no affected cells.
	/// </summary>
	[SerializeField] private EAreaEffectType m_eAreaEffectType;
	/// <summary>
	/// Fallback effect size, used only when there are no perf params. GridRect reads x and z as
	/// cell counts, while GridCircle reads only x, as a radius.
	/// </summary>
	[SerializeField] private Vector3 m_AreaEffectSize;
	/// <summary>
	/// One model per destroy level, indexed by level, so the count is MaxDestroyLevel;
	/// updateLevelModel activates only the entry for the current level.
	/// </summary>
	[SerializeField] protected List<GameObject> m_DestroyLevelModels;
	/// <summary>
	/// When true, SetHealth_Impl recomputes the destroy level from the new health and applies it
	/// locally.
	/// </summary>
	[SerializeField] private bool m_bAutoChangeDestroyLevel;
	/// <summary>
	/// World offset added to BasePosition (the centre at the transform's height) to give
	/// HudObjectInfoPosition.
	/// </summary>
	[SerializeField] private Vector3 m_vHudObjectInfoCenterOffset;

	/// <summary>
	/// Entry i is parented under m_DestroyLevelModels[i + 1] in setupExplorsionEffect, so the model
	/// list needs at least one more entry than this list.
	/// </summary>
	[SerializeField] public List<GameObject> explorsionEffectPrefab;

	/// <summary>
	/// Current destroy level; 0 is the first model. Only ChangeDestroyLevel writes it, and it stays
	/// in 0..MaxDestroyLevel-1.
	/// </summary>
	protected int m_DestroyLevel;

	/// <summary>
	/// Set from the resource database by object id in SetData or SetupByInstantiationData. While it
	/// is null, ObjectAttr, ObjectType, SountType, DisplayName and MaxHealth fall back to their
	/// defaults.
	/// </summary>
	[SerializeField] private CFieldObjectDef m_FieldObjectDef;
	/// <summary>
	/// Index passed to GetPerfParams, so it selects which parameter set MaxHealth, visibility,
	/// rotate speed and effect size read.
	/// </summary>
	private int m_Level;

	//------ Cache ------//

	[SerializeField, HideInInspector] private CFieldGrid m_FieldGrid;
	/// <summary>
	/// Taken from a child in Awake; if there is none, it is added to the first child renderer's
	/// object, and it stays null when no renderer exists.
	/// </summary>
	private CInViewportCheck m_InViewPortCheck;

	/// <summary>
	/// All child renderers, inactive ones included, so hidden destroy-level models also receive the
	/// property block.
	/// </summary>
	private Renderer[] m_aRenderers;
	/// <summary>
	/// Shared block that every SetMaterial call and the colour mode write into. Values take effect
	/// only when Update copies the block to the renderers.
	/// </summary>
	private MaterialPropertyBlock m_MaterialPropertyBlock;

	/// <summary>
	/// These ids are filled lazily by InitializeSaticField on the first read of any ShaderPropId
	/// property.
	/// </summary>
	private static int _ShaderPropId_TeamColor;
	private static int _ShaderPropId_PowerSwitch;
	private static int _ShaderPropId_PowerOffColor;
	private static int _ShaderPropId_RimLightPower;
	private static int _ShaderPropId_Color;

	//------ Work ------//

	private SIVectorXZ m_LocationRangeMin = SIVectorXZ.Invalid;
	/// <summary>
	/// Inclusive corner cells of the footprint in field coordinates. Both corners stay Invalid
	/// until AnalyzeLocationRange runs with a field grid present.
	/// </summary>
	private SIVectorXZ m_LocationRangeMax = SIVectorXZ.Invalid;

	/// <summary>
	/// Inclusive cell rectangle touched by the area effect, filled by AnalyzeAreaEffectRange;
	/// GridCircle uses it only as a bounding box.
	/// </summary>
	private SIVectorXZ m_AreaEffectRangeMin = SIVectorXZ.Invalid;
	private SIVectorXZ m_AreaEffectRangeMax = SIVectorXZ.Invalid;

	private static bool _StaticFieldIniitalized = false;
	
	/// <summary>
	/// Shader values for powered and unpowered states, passed to SetMaterialPowerSwitchValue; Start
	/// writes 0.
	/// </summary>
	public static float PowerOnSwitchValue = 1f;
	public static float PowerOffSwitchValue = 0f;

	//-----------------------//

	[Serializable]
	private class CCoverPointInfo
	{
		/// <summary>
		/// Cell on the near side of the first cover gap found while scanning in from one edge of
		/// the footprint.
		/// </summary>
		public SIVectorXZ location;
		/// <summary>
		/// Number unique across all four sides, assigned by interleaving in AnalyzeCoverLocations.
		/// </summary>
		public int id;
		/// <summary>
		/// Order within one side: 0 is the middle point, and the count alternates outward to the
		/// right and then the left.
		/// </summary>
		public int idInDir;

		/// <summary>
		/// Builds a fresh instance on each read, so callers can change the result without affecting
		/// others.
		/// </summary>
		public static CCoverPointInfo InvalidValue
		{
			get
			{
				CCoverPointInfo coverPointInfo = new CCoverPointInfo();
				coverPointInfo.location = SIVectorXZ.Invalid;
				coverPointInfo.id = -1;
				coverPointInfo.idInDir = -1;
				return coverPointInfo;
			}
		}
	}

	/// <summary>
	/// Per-side cover points. MZ and PZ come from scanning each column in from the minus-Z and
	/// plus-Z edge, MX and PX from scanning each row in from the minus-X and plus-X edge.
	/// GetCoverPointsFromTeamID maps Team1 to Team4 onto MZ, PZ, MX and PX.
	/// </summary>
	private CCoverPointInfo[] m_aCoverPointInfosPZ;
	private CCoverPointInfo[] m_aCoverPointInfosMZ;
	private CCoverPointInfo[] m_aCoverPointInfosPX;
	private CCoverPointInfo[] m_aCoverPointInfosMX;

	private EColorMode m_eColorMode;
	/// <summary>
	/// Pulse phase in seconds, wrapped back into the range 0 to 1 by UpdateColorMode and reset by
	/// ChangeColorMode.
	/// </summary>
	private float m_ColorModeAnimTime;
	
	/// <summary>
	/// Shape used to compute the area-effect range and test cells against it.
	/// </summary>
	public enum EAreaEffectType
	{
		Invalid = 0,
		GridRect,
		GridCircle,
	}

	public enum EColorMode
	{
		Default = 0,
		AimTarget,
	}

	public EColorMode CurrentColorMode
	{
		get
		{
			return m_eColorMode;
		}
	}

	//---------------------------------------------------------------------
	// Property
	//---------------------------------------------------------------------

	public override Vector3 CenterPosition
	{
		get
		{
			// Centred vertically: the y is midway between the transform's y and that y plus the
			// grid's CheckMaxHeight.
			return GetCenterPosition(true);
		}
	}

	public CGameInfoBase GameInfoBase
	{
		get
		{
			// Null when the current game info is not a CGameInfoBase, and BattleFieldGrid then
			// returns null too.
			return AGameInfo.Current as CGameInfoBase;
		}
	}
	public CFieldGrid BattleFieldGrid
	{
		get
		{
			CGameInfoBase gameInfoBase = this.GameInfoBase;
			if( gameInfoBase != null )
			{
				return gameInfoBase.FieldGrid;
			}
			return null;
		}
	}

	public SIVectorXYZ GridXYZ
	{
		get { return m_GridXYZ; }
		set { m_GridXYZ = value; }
	}
	public SIVectorXZ GridXZ
	{
		// Drops y when reading; the setter changes only x and z, so y is kept.
		get { return (SIVectorXZ) m_GridXYZ; }
		set
		{
			m_GridXYZ.x = value.x;
			m_GridXYZ.z = value.z;
		}
	}

	public EFieldRotation Rotation
	{
		get { return m_eRotation; }
		set { m_eRotation = value; }
	}

	public virtual EObjectAttr ObjectAttr
	{
		get { return m_FieldObjectDef == null ? EObjectAttr.None : m_FieldObjectDef.ObjAttr; }
	}

	public virtual EObjectCategory ObjectCategory
	{
		get { return EObjectCategory.Material; }
	}

	public CFieldGrid FieldGrid
	{
		get { return m_FieldGrid; }
	}

	public EFieldObjectType ObjectType
	{
		get { return m_FieldObjectDef == null ? EFieldObjectType.Unknown : m_FieldObjectDef.FieldObjType; }
	}

	public EFieldObjectSoundType SountType
	{
		get { return m_FieldObjectDef == null ? EFieldObjectSoundType.None : m_FieldObjectDef.SoundType; }
	}

	public EAreaEffectType AreaEffectType
	{
		get { return m_eAreaEffectType; }
	}

	public Vector3 AreaEffectSizeParam
	{
		get
		{
			IFieldObjectPerfParams perfParams = this.CurrentPerfParams;
			// Perf params of the current level take precedence over the serialized
			// m_AreaEffectSize.
			return (perfParams == null) ? m_AreaEffectSize : perfParams.EffectSizeParam;
		}
	}

	public SIVectorXZ AreaEffectRangeMin
	{
		get { return m_AreaEffectRangeMin; }
	}
	public SIVectorXZ AreaEffectRangeMax
	{
		get { return m_AreaEffectRangeMax; }
	}

	public int MaxDestroyLevel
	{
		// Equals the model count, so a list with 4 models allows destroy levels 0 to 3.
		get { return m_DestroyLevelModels == null ? 0 : m_DestroyLevelModels.Count; }
	}
	public int DestroyLevel
	{
		get { return m_DestroyLevel; }
	}
	public bool IsAutoChangeDestroyLevel
	{
		get { return m_bAutoChangeDestroyLevel; }
		set { m_bAutoChangeDestroyLevel = value; }
	}

	public CInViewportCheck InViewPortCheck
	{
		get { return m_InViewPortCheck; }
	}

	public int CoverPointCount
	{
		// Reads Length from all four arrays, so AnalyzeCoverLocations must have filled them first.
		get { return m_aCoverPointInfosPZ.Length + m_aCoverPointInfosMZ.Length + m_aCoverPointInfosMX.Length + m_aCoverPointInfosPX.Length; }
	}

	protected SIVectorXZ LocationRangeMin
	{
		get { return m_LocationRangeMin; }
	}
	protected SIVectorXZ LocationRangeMax
	{
		get { return m_LocationRangeMax; }
	}

	public IFieldObjectDef FieldObjectDef
	{
		get { return m_FieldObjectDef; }
	}

	public int Level
	{
		get { return m_Level; }
	}

	public IFieldObjectPerfParams CurrentPerfParams
	{
		get { return m_FieldObjectDef == null ? null : m_FieldObjectDef.GetPerfParams(m_Level); }
	}

	public override float MaxHealth
	{
		get
		{
			IFieldObjectPerfParams perfParams = this.CurrentPerfParams;
			// A negative result makes SetHealth_Impl ignore every health change.
			return (perfParams == null) ? base.MaxHealth : perfParams.MaxHealth;
		}
	}

	public override string DisplayName
	{
		// Falls back to the GameObject's name when there is no definition.
		get { return FieldObjectDef == null ? this.name : FieldObjectDef.Name; }
	}

	public override Vector3 BasePosition
	{
		get { return GetCenterPosition(false); }
	}

	public override Vector3 BaseStandHeadPosition
	{
		// Standing and cover head positions are both the vertically centred footprint centre.
		get { return CenterPosition; }
	}
	public override Vector3 BaseCoverHeadPosition
	{
		get { return CenterPosition; }
	}

	public Vector3 HudObjectInfoPosition
	{
		get { return BasePosition + m_vHudObjectInfoCenterOffset; }
	}

	public override float VisibilityRange
	{
		// Unlike MaxHealth, these three have no fallback, so they need a definition with perf
		// params for the current level.
		get { return CurrentPerfParams.VisibilityRange; }
	}
	public override float VisibilityAngle
	{
		get { return CurrentPerfParams.VisibilityAngle; }
	}

	public virtual float RotateSpeed
	{
		get { return CurrentPerfParams.RotateSpeed; }
	}
	//---------------------------------------------------------------------
	// Static Properties & Methods
	//---------------------------------------------------------------------

	private static int ShaderPropId_TeamColor
	{
		get
		{
			// Each id getter runs the one-time initialisation on first use, so the ids are valid
			// whatever order the getters are read in.
			if( !_StaticFieldIniitalized )
				InitializeSaticField();
			return _ShaderPropId_TeamColor;
		}
	}
	private static int ShaderPropId_PowerSwitch
	{
		get
		{
			if( !_StaticFieldIniitalized )
				InitializeSaticField();
			return _ShaderPropId_PowerSwitch;
		}
	}
	private static int ShaderPropId_PowerOffColor
	{
		get
		{
			if( !_StaticFieldIniitalized )
				InitializeSaticField();
			return _ShaderPropId_PowerOffColor;
		}
	}
	private static int ShaderPropId_RimLightPower
	{
		get
		{
			if( !_StaticFieldIniitalized )
				InitializeSaticField();
			return _ShaderPropId_RimLightPower;
		}
	}
	private static int ShaderPropId_Color
	{
		get
		{
			if( !_StaticFieldIniitalized )
				InitializeSaticField();
			return _ShaderPropId_Color;
		}
	}
	/// <summary>
	/// Sets the flag first and resolves all five shader property names to ids in one pass.
	/// </summary>
	private static void InitializeSaticField()
	{
		_StaticFieldIniitalized = true;
		_ShaderPropId_TeamColor = Shader.PropertyToID("_Teamcolor");
		_ShaderPropId_PowerSwitch = Shader.PropertyToID("_powerSwitch");
		_ShaderPropId_PowerOffColor = Shader.PropertyToID("_PowerOffColor");
		_ShaderPropId_RimLightPower = Shader.PropertyToID("_mov");
		_ShaderPropId_Color = Shader.PropertyToID("_Color");
	}

	//--------------------------------------
	// Static Method
	//--------------------------------------

	/// <summary>
	/// 指定されたフィールドオブジェクトの実体をリソースから非同期で生成。
	/// </summary>
	public static void InstantiateFieldObjectAsync(bool i_bSceneObject,
		int i_ObjectId, int i_TeamId,
		Vector3 i_vPos, Quaternion i_qRot, System.Action<CFieldObject> callback)
	{
		// An unknown object id reports null to the callback without loading anything.
		IFieldObjectDef defObj = CMonoSingleton<CResourceManager>.Instance.DB.GetFieldObjectDef(i_ObjectId);
		if( defObj == null )
		{
			if( callback != null ) callback(null);
			return;
		}

		// Passes the object id and team id as a two-element array, the shape
		// SetupByInstantiationData reads.
		CResourceManager.InstantiateResourceAsync(i_bSceneObject, defObj.ModelResPath, i_vPos, i_qRot,
			new object[]{ i_ObjectId, i_TeamId }, true,
			(obj) =>
			{
				CFieldObject fieldObj = (obj != null) ? obj.GetComponent<CFieldObject>() : null;
				// A loaded object without a CFieldObject component is destroyed, and null is
				// reported.
				if( fieldObj == null )
				{
					CMonoBehaviour.DestroyResource(obj);
					if( callback != null ) callback(null);
					return;
				}

				if( callback != null ) callback(fieldObj);
			});
	}

	/// <summary>
	/// 指定されたフィールドオブジェクトの実体をリソースから生成。
	/// </summary>
	public static CFieldObject InstantiateFieldObject(bool i_bSceneObject,
		int i_ObjectId, int i_TeamId,
		Vector3 i_vPos, Quaternion i_qRot)
	{
		// Synchronous form of the same lookup: null for an unknown id, and the instance is
		// destroyed when the prefab lacks the component.
		IFieldObjectDef defObj = CMonoSingleton<CResourceManager>.Instance.DB.GetFieldObjectDef(i_ObjectId);
		if( defObj == null )
		{
			return null;
		}

		GameObject obj = CResourceManager.InstantiateResource(i_bSceneObject, defObj.ModelResPath, i_vPos, i_qRot,
			new object[]{ i_ObjectId, i_TeamId }, true);
		CFieldObject fieldObj = (obj != null) ? obj.GetComponent<CFieldObject>() : null;
		if( fieldObj == null )
		{
			CMonoBehaviour.DestroyResource(obj);
			return null;
		}

		return fieldObj;
	}

	/// <summary>
	/// Transform から CFieldObject を探す。
	/// </summary>
	public static CFieldObject FindFieldObject(Transform i_Transform)
	{
		if( i_Transform == null )
		{
			return null;
		}

		// Checks the transform itself, then only its direct parent, and the parent only when both
		// are on the same layer. A child collider on the object's layer therefore resolves to its
		// parent, while one on another layer does not.
		CFieldObject current = i_Transform.GetComponent<CFieldObject>();
		if( current == null
			&& (i_Transform.parent != null)
			&& (i_Transform.parent.gameObject.layer == i_Transform.gameObject.layer) )
		{
			current = i_Transform.parent.GetComponent<CFieldObject>();
		}

		return current;
	}

	//---------------------------------------------------------------------
	// Method
	//---------------------------------------------------------------------

	/// <summary>
	/// 指定されたオブジェクトのタイプかどうかを判定
	/// </summary>
	public bool IsA(EFieldObjectType i_Type)
	{
		return this.ObjectType == i_Type;
	}

	//---

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		// Write and read orders must match exactly: position, rotation, rotation enum, grid x,
		// grid z, team id. Grid y is not sent.
		if( stream.isWriting )
		{
			stream.SendNext(this.transform.position);
			stream.SendNext(this.transform.rotation);
			stream.SendNext(m_eRotation);
			stream.SendNext(m_GridXYZ.x);
			stream.SendNext(m_GridXYZ.z);
			stream.SendNext(m_TeamId);
		}
		else
		{
			this.transform.position = (Vector3)stream.ReceiveNext();
			this.transform.rotation = (Quaternion)stream.ReceiveNext();
			m_eRotation = (EFieldRotation)stream.ReceiveNext();
			m_GridXYZ.x = (int)stream.ReceiveNext();
			m_GridXYZ.z = (int)stream.ReceiveNext();
			m_TeamId = (int)stream.ReceiveNext();
		}
	}

	/// <summary>
	/// Margin added to the footprint for placement blocking: 2 cells on each axis, raised to 4
	/// along the facing axis for cover objects, and 0 for HighCover. For example, a cover object at
	/// rotation None gives (2, 4).
	/// </summary>
	protected virtual SIVectorXZ GetNonPlaceableAreaExtent()
	{
		// 外周をわずかに伸ばす
		SIVectorXZ vExtent = new SIVectorXZ(2, 2);

		if( CUserMapInfo.IsCoverFieldObject(this) )
		{
			// カバーオブジェクトの場合、正面の延長をさらに伸ばす
			switch( m_eRotation )
			{
				case EFieldRotation.None:
				case EFieldRotation.Clockwise180:
					vExtent.z = 4;
					break;
				case EFieldRotation.Clockwise90:
				case EFieldRotation.Clockwise270:
					vExtent.x = 4;
					break;
			}
		}

		// 通行禁止オブジェクトの場合は追加不要。
		if( ObjectType == EFieldObjectType.HighCover )
		{
			vExtent.x = 0;
			vExtent.z = 0;
		}

		return vExtent;
	}

	/// <summary>
	/// Footprint size after rotation: AreaSize (3, 1) stays (3, 1) at None or 180 and becomes (1,
	/// 3) at 90 or 270. It reads m_FieldGrid without a null check, so callers must test it first.
	/// </summary>
	protected virtual SIVectorXZ GetAreaSize()
	{
		// エリアのサイズを AreaSize に加え、回転に合わせて計算してサイズを得る
		switch( m_eRotation )
		{
			case EFieldRotation.None:
			case EFieldRotation.Clockwise180:
				return m_FieldGrid.AreaSize;
			case EFieldRotation.Clockwise90:
			case EFieldRotation.Clockwise270:
				return new SIVectorXZ(m_FieldGrid.AreaSize.z, m_FieldGrid.AreaSize.x);
			default:
				return SIVectorXZ.Zero;
		}
	}

	//--

	public SIVectorXZ GetNonPlaceableAreaSize()
	{
		SIVectorXZ vSize = SIVectorXZ.Zero;

		if( m_FieldGrid == null )
		{
			return vSize;
		}

		// Sums size and margin per axis, so an AreaSize of (3, 1) at None with a cover margin of
		// (2, 4) gives (5, 5).
		return this.GetAreaSize() + this.GetNonPlaceableAreaExtent();
	}

	/// <summary>
	/// Shifts the blocked area by half the margin (integer division) against the direction the
	/// footprint grows from its origin in AnalyzeLocationRange. With a margin of (2, 4), None gives
	/// (-1, -2), 180 gives (1, 2), 90 gives (-1, 2) and 270 gives (1, -2).
	/// </summary>
	public SIVectorXZ GetNonPlaceableAreaOffset()
	{
		SIVectorXZ vOffset = SIVectorXZ.Zero;
		SIVectorXZ vExtent = this.GetNonPlaceableAreaExtent();

		// 拡張部分の分オフセット
		switch( m_eRotation )
		{
			case EFieldRotation.None:
				vOffset = vExtent / -2;
				break;
			case EFieldRotation.Clockwise90:
				vOffset.x = (vExtent.x / -2);
				vOffset.z = (vExtent.z / 2);
				break;
			case EFieldRotation.Clockwise180:
				vOffset = vExtent / 2;
				break;
			case EFieldRotation.Clockwise270:
				vOffset.x = (vExtent.x / 2);
				vOffset.z = (vExtent.z / -2);
				break;
		}

		return vOffset;
	}

	//--

	public void SetRotation(EFieldRotation i_eRot)
	{
		// Sets the enum and the world rotation only; the cached location, area-effect and cover
		// ranges keep their old values until they are analysed again.
		m_eRotation = i_eRot;

		switch( i_eRot )
		{
			case EFieldRotation.None:
				transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
				break;
			case EFieldRotation.Clockwise90:
				transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
				break;
			case EFieldRotation.Clockwise180:
				transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
				break;
			case EFieldRotation.Clockwise270:
				transform.rotation = Quaternion.AngleAxis(270, Vector3.up);
				break;
		}
	}

	protected override void AddEssentialComponents()
	{
		// 特になし
	}

	/// <summary>
	/// Grows the footprint from GridXYZ in the direction set by the rotation, with X and Z counts
	/// swapped at 90 and 270. For an origin at (10, 5) with 3 X cells and 2 Z cells, None gives
	/// (10, 5)-(12, 6), 90 gives (10, 3)-(11, 5), 180 gives (8, 4)-(10, 5), and 270 gives (9,
	/// 5)-(10, 7).
	/// </summary>
	public void AnalyzeLocationRange()
	{

		if( m_FieldGrid == null )
		{
			m_LocationRangeMin = SIVectorXZ.Invalid;
			m_LocationRangeMax = SIVectorXZ.Invalid;
			return;
		}

		switch( m_eRotation )
		{
			case EFieldRotation.None:
				m_LocationRangeMin.x = m_GridXYZ.x;
				m_LocationRangeMin.z = m_GridXYZ.z;
				m_LocationRangeMax.x = m_GridXYZ.x + (m_FieldGrid.GridXCount - 1);
				m_LocationRangeMax.z = m_GridXYZ.z + (m_FieldGrid.GridZCount - 1);
				break;

			case EFieldRotation.Clockwise90:
				m_LocationRangeMin.x = m_GridXYZ.x;
				m_LocationRangeMin.z = m_GridXYZ.z - (m_FieldGrid.GridXCount - 1);
				m_LocationRangeMax.x = m_GridXYZ.x + (m_FieldGrid.GridZCount - 1);
				m_LocationRangeMax.z = m_GridXYZ.z;
				break;

			case EFieldRotation.Clockwise180:
				m_LocationRangeMin.x = m_GridXYZ.x - (m_FieldGrid.GridXCount - 1);
				m_LocationRangeMin.z = m_GridXYZ.z - (m_FieldGrid.GridZCount - 1);
				m_LocationRangeMax.x = m_GridXYZ.x;
				m_LocationRangeMax.z = m_GridXYZ.z;
				break;

			case EFieldRotation.Clockwise270:
				m_LocationRangeMin.x = m_GridXYZ.x - (m_FieldGrid.GridZCount - 1);
				m_LocationRangeMin.z = m_GridXYZ.z;
				m_LocationRangeMax.x = m_GridXYZ.x;
				m_LocationRangeMax.z = m_GridXYZ.z + (m_FieldGrid.GridXCount - 1);
				break;

			default:
				m_LocationRangeMin = SIVectorXZ.Invalid;
				m_LocationRangeMax = SIVectorXZ.Invalid;
				break;
		}
	}

	/// <summary>
	/// Inclusive test against the cached footprint, so it reflects the last AnalyzeLocationRange
	/// call.
	/// </summary>
	public bool CheckOverlapLocationRange(SIVectorXZ i_Location)
	{
		return( m_LocationRangeMin.x <= i_Location.x )
			&& ( m_LocationRangeMax.x >= i_Location.x )
			&& ( m_LocationRangeMin.z <= i_Location.z )
			&& ( m_LocationRangeMax.z >= i_Location.z );

	}

	/// <summary>
	/// The base version only builds cover points; i_aObjects is there for overrides.
	/// </summary>
	public virtual void ResolveFieldObjectDependencies(CFieldGrid i_Field, CFieldObject[] i_aObjects)
	{
		this.AnalyzeCoverLocations(i_Field);
	}

	/// <summary>
	/// Needs the footprint from AnalyzeLocationRange. Each side scan walks every column or row from
	/// just outside one edge toward the far side. It stops at the first cell pair whose gap passes
	/// CheckCoverAttr, so each side holds at most one point per column or row. Without a field it
	/// returns false and leaves the arrays as they were.
	/// </summary>
	protected bool AnalyzeCoverLocations(CFieldGrid i_Field)
	{
		// 無効地帯
		if( i_Field == null )
		{
			return false;
		}

		List<CCoverPointInfo> infos = new List<CCoverPointInfo>();
		SIVectorXZ vPos = SIVectorXZ.Zero;
		SIVectorXZ vRel = SIVectorXZ.Zero;
		SFieldGridElement element;
		SFieldGridElement elementRel;
		SFieldGridElement.EGapAttr gap;
		CCoverPointInfo coverPointInfo;
		
		infos.Clear();
		// X軸方向へ移動 Z-
		for( vPos.x = m_LocationRangeMin.x; vPos.x <= m_LocationRangeMax.x; ++vPos.x )
		{
			// Starts one cell outside the minus-Z edge and compares each cell with the next one in
			// +Z, so the recorded location is the cell in front of the cover gap.
			for( vPos.z = m_LocationRangeMin.z - 1; vPos.z < m_LocationRangeMax.z; ++vPos.z )
			{
				vRel = new SIVectorXZ(vPos.x, vPos.z + 1);
				element = i_Field[vPos];
				elementRel = i_Field[vRel];
				gap = SFieldGridElement.CheckGapAttr(ref element, ref elementRel, EGridAxisDir.PZ);
				// カバー判定
				if( SFieldGridElement.CheckCoverAttr(gap) )
				{
					// カバー情報を登録
					coverPointInfo = new CCoverPointInfo();
					coverPointInfo.location = vPos;
					coverPointInfo.id = -1;
					coverPointInfo.idInDir = -1;
					infos.Add(coverPointInfo);
					break;
				}
			}
		}
		m_aCoverPointInfosMZ = infos.ToArray();


		infos.Clear();
		// X軸方向へ移動 Z+
		for( vPos.x = m_LocationRangeMin.x; vPos.x <= m_LocationRangeMax.x; ++vPos.x )
		{
			// Mirror of the MZ scan: starts one cell beyond the plus-Z edge and compares each cell
			// with its -Z neighbour.
			for( vPos.z = m_LocationRangeMax.z + 1; m_LocationRangeMin.z < vPos.z; --vPos.z )
			{
				vRel = new SIVectorXZ(vPos.x, vPos.z - 1);
				element = i_Field[vPos];
				elementRel = i_Field[vRel];
				gap = SFieldGridElement.CheckGapAttr(ref element, ref elementRel, EGridAxisDir.MZ);
				// カバー判定
				if( SFieldGridElement.CheckCoverAttr(gap) )
				{
					// カバー情報を登録
					coverPointInfo = new CCoverPointInfo();
					coverPointInfo.location = vPos;
					coverPointInfo.id = -1;
					coverPointInfo.idInDir = -1;
					infos.Add(coverPointInfo);
					break;
				}
			}
		}
		m_aCoverPointInfosPZ = infos.ToArray();


		infos.Clear();
		// Z軸方向へ移動 X-
		for( vPos.z = m_LocationRangeMin.z; vPos.z <= m_LocationRangeMax.z; ++vPos.z )
		{
			// Same scan along X for each row, from one cell outside the minus-X edge, comparing
			// with the +X neighbour.
			for( vPos.x = m_LocationRangeMin.x - 1; vPos.x < m_LocationRangeMax.x; ++vPos.x )
			{
				vRel = new SIVectorXZ(vPos.x + 1, vPos.z);
				element = i_Field[vPos];
				elementRel = i_Field[vRel];
				gap = SFieldGridElement.CheckGapAttr(ref element, ref elementRel, EGridAxisDir.PX);
				// カバー判定
				if( SFieldGridElement.CheckCoverAttr(gap) )
				{
					// カバー情報を登録
					coverPointInfo = new CCoverPointInfo();
					coverPointInfo.location = vPos;
					coverPointInfo.id = -1;
					coverPointInfo.idInDir = -1;
					infos.Add(coverPointInfo);
					break;
				}
			}
		}
		m_aCoverPointInfosMX = infos.ToArray();


		infos.Clear();
		// Z軸方向へ移動 X+
		for( vPos.z = m_LocationRangeMin.z; vPos.z <= m_LocationRangeMax.z; ++vPos.z )
		{
			// Starts one cell beyond the plus-X edge and compares with the -X neighbour.
			for( vPos.x = m_LocationRangeMax.x + 1; m_LocationRangeMin.x < vPos.x; --vPos.x )
			{
				vRel = new SIVectorXZ(vPos.x - 1, vPos.z);
				element = i_Field[vPos];
				elementRel = i_Field[vRel];
				gap = SFieldGridElement.CheckGapAttr(ref element, ref elementRel, EGridAxisDir.MX);
				// カバー判定
				if( SFieldGridElement.CheckCoverAttr(gap) )
				{
					// カバー情報を登録
					coverPointInfo = new CCoverPointInfo();
					coverPointInfo.location = vPos;
					coverPointInfo.id = -1;
					coverPointInfo.idInDir = -1;
					infos.Add(coverPointInfo);
					break;
				}
			}
		}
		m_aCoverPointInfosPX = infos.ToArray();

		// カバーオブジェクトID算出
		int idxMZ = 0;
		int idxPZ = 0;
		int idxMX = 0;
		int idxPX = 0;
		int nextId = 0;
		// ２本のZ軸の引数別処理をひとつのループにして
		while(idxMZ < m_aCoverPointInfosMZ.Length || idxPZ < m_aCoverPointInfosPZ.Length)
		{
			if(idxMZ < m_aCoverPointInfosMZ.Length)
				m_aCoverPointInfosMZ[idxMZ++].id = nextId++;
			if(idxPZ < m_aCoverPointInfosPZ.Length)
				m_aCoverPointInfosPZ[idxPZ++].id = nextId++;
		}
		// ２本のX軸の引数別処理をひとつのループにして
		while(idxMX < m_aCoverPointInfosMX.Length || idxPX < m_aCoverPointInfosPX.Length)
		{
			if(idxMX < m_aCoverPointInfosMX.Length)
				m_aCoverPointInfosMX[idxMX++].id = nextId++;
			if(idxPX < m_aCoverPointInfosPX.Length)
				m_aCoverPointInfosPX[idxPX++].id = nextId++;
		}

		// カバーオブジェクト操作ID算出
		for( int iTeamID = 0; iTeamID <= (int) ETeamID.Team4; ++iTeamID )
		{
			CCoverPointInfo[] points = null;
			if( !GetCoverPointsFromTeamID(iTeamID, out points))
			{
				// 異常
				continue;
			}

			// Runs for each team number up to Team4 and skips teams without a side. The centre
			// index is the middle for odd counts and the lower middle for even ones. iID 0 goes to
			// the centre, and odd and even iIDs then alternate right and left. Length 4 assigns
			// indexes 1, 2, 0, 3, and length 5 assigns 2, 3, 1, 4, 0, so each point is numbered
			// once.
			int nIndexCenter = (points.Length % 2 == 1) ? (points.Length / 2) : (points.Length / 2) - 1;
			for( int iID = 0; iID < points.Length; ++iID )
			{
				int iIndex = (iID % 2 == 1) ? nIndexCenter + ((iID + 1) / 2) : nIndexCenter - (iID / 2);
				points[iIndex].idInDir = iID;
			}
		}

		return true;
	}

	public SIVectorXZ GetNearestCoverLocation(SIVectorXZ i_CurrLoc)
	{
		// Uses only the two Z sides: a location at or below the footprint's middle z searches MZ,
		// otherwise PZ. It picks the smallest squared distance, and the first point wins a tie.
		SIVectorXZ center = (m_LocationRangeMin + m_LocationRangeMax) / 2;
		Vector2 vCurrLoc = new Vector2(i_CurrLoc.x, i_CurrLoc.z);
		CCoverPointInfo[] points = null;

		if(i_CurrLoc.z <= center.z)
		{
			points = m_aCoverPointInfosMZ;
		}
		else
		{
			points = m_aCoverPointInfosPZ;
		}

		if(points != null)
		{
			// 最短
			float fDistance = float.MaxValue;
			CCoverPointInfo nearestPoint = null;
			foreach(CCoverPointInfo point in points)
			{
				if(point.location.IsInvalid)
					continue;

				Vector2 vPoint = new Vector2(point.location.x, point.location.z);
				float fLen = (vPoint - vCurrLoc).sqrMagnitude;
				if(fLen < fDistance)
				{
					fDistance = fLen;
					nearestPoint = point;
				}
			}
			if(nearestPoint != null && !nearestPoint.location.IsInvalid)
				return nearestPoint.location;
		}

		return SIVectorXZ.Invalid;
	}

	/// <summary>
	/// Returns Invalid when the start cell is off the field or the team has no side. Points outside
	/// the field are skipped, and the closest remaining point is returned.
	/// </summary>
	public SIVectorXZ GetNearestCoverLocation( CFieldGrid i_Field,
		SIVectorXZ i_CurrXZ ,int i_TeamId)
	{
		// 無効グリッド座標 or 無効地帯
		if( i_Field == null || !i_Field.IsValidGridLocation(i_CurrXZ) )
		{
			return SIVectorXZ.Invalid;
		}

		CCoverPointInfo[] points = null;
		if( !GetCoverPointsFromTeamID( i_TeamId, out points ) )
		{
			return SIVectorXZ.Invalid;
		}
		

		if( points != null )
		{
			// 最短
			Vector2 vCurrXZ = new Vector2(i_CurrXZ.x, i_CurrXZ.z);
			float fDistance = float.MaxValue;
			CCoverPointInfo nearestPoint = null;
			foreach(CCoverPointInfo point in points)
			{
				if( !i_Field.IsValidGridLocation(point.location) )
				{
					continue;
				}
				Vector2 vPoint = new Vector2(point.location.x, point.location.z);
				float fLen = (vPoint - vCurrXZ).sqrMagnitude;
				if(fLen < fDistance)
				{
					fDistance = fLen;
					nearestPoint = point;
				}
			}
			if(nearestPoint != null && !nearestPoint.location.IsInvalid)
				return nearestPoint.location;
		}

		return SIVectorXZ.Invalid;
	}

	/// <summary>
	/// Zero when the team has no cover side.
	/// </summary>
	public int GetCoverLocationCount(int i_TeamId)
	{
		CCoverPointInfo[] points = null;
		if( !GetCoverPointsFromTeamID( i_TeamId, out points ) )
		{
			return 0;
		}

		return points.Length;
	}

	/// <summary>
	/// Finds the point whose idInDir matches, where 0 is the middle point of that side; Invalid
	/// when no point has the index.
	/// </summary>
	public SIVectorXZ GetIndexedCoverLocation(int i_Index,int i_TeamId)
	{
		CCoverPointInfo[] points = null;
		if( !GetCoverPointsFromTeamID( i_TeamId, out points ) )
		{
			return SIVectorXZ.Invalid;
		}

		foreach(CCoverPointInfo point in points)
		{
			if(point.idInDir == i_Index)
				return point.location;
		}

		return SIVectorXZ.Invalid;
	}

	/// <summary>
	/// Like the team nearest search, but first drops points whose cell is held by a
	/// CBattleFieldPawn in i_CharaList. Entries that are not pawns, or that have no grid location,
	/// never block a point, and a null list keeps every point.
	/// </summary>
	public SIVectorXZ GetNearestEmptyCoverLocation(CFieldGrid i_Field,
		SIVectorXZ i_CurrXZ,int i_TeamId,List<ITeamObject> i_CharaList)
	{
		// 無効グリッド座標 or 無効地帯
		if(i_Field == null || !i_Field.IsValidGridLocation(i_CurrXZ))
		{
			return SIVectorXZ.Invalid;
		}

		CCoverPointInfo[] points = null;
		if( !GetCoverPointsFromTeamID( i_TeamId, out points ) )
		{
			return SIVectorXZ.Invalid;
		}

		if( points != null )
		{
			// 空いているカバーポイントのみ残す
			List<CCoverPointInfo> listPoint = new List<CCoverPointInfo>();

			foreach(CCoverPointInfo point in points)
			{
				if(i_CharaList != null)
				{
					bool is_no_point = false;
					foreach( ITeamObject obj in i_CharaList)
					{
						CBattleFieldPawn chara = (obj as CBattleFieldPawn);
						if(chara == null)
							continue;

						//位置が存在しないオブジェクトは無視
						SIVectorXZ charaPos = (SIVectorXZ) chara.GetBattleFieldGridLocationYXZ(false);
						if( charaPos.IsInvalid )
							continue;

						if(charaPos == point.location)
						{
							// カバーポイントが埋まっているのでもうやめ
							is_no_point = true;
							break;
						}
					}

					if(!is_no_point)
						listPoint.Add(point);
				}
				else
				{
					listPoint.Add(point);
				}
			}

			// 最短
			Vector2 vCurrXZ = new Vector2(i_CurrXZ.x, i_CurrXZ.z);
			float fDistance = float.MaxValue;
			CCoverPointInfo nearestPoint = null;
			foreach(CCoverPointInfo point in listPoint)
			{
				if( !i_Field.IsValidGridLocation(point.location) )
				{
					continue;
				}
				Vector2 vPoint = new Vector2(point.location.x, point.location.z);
				float fLen = (vPoint - vCurrXZ).sqrMagnitude;
				if(fLen < fDistance)
				{
					fDistance = fLen;
					nearestPoint = point;
				}
			}
			if(nearestPoint != null && !nearestPoint.location.IsInvalid)
				return nearestPoint.location;
		}

		return SIVectorXZ.Invalid;
	}

	/// <summary>
	/// True for cells inside the footprint or directly beside one of its edges, but not for the
	/// diagonal corner cells. For a footprint of (10, 5)-(12, 6), (9, 5) and (11, 7) pass while (9,
	/// 4) fails.
	/// </summary>
	public bool IsNearestLocation(SIVectorXZ i_Loc)
	{
		if( (m_LocationRangeMin.x <= i_Loc.x) && (i_Loc.x <= m_LocationRangeMax.x)
			&& (m_LocationRangeMin.z - 1 <= i_Loc.z) && (i_Loc.z <= m_LocationRangeMax.z + 1) )
			return true;
		if( (m_LocationRangeMin.x - 1 <= i_Loc.x) && (i_Loc.x <= m_LocationRangeMax.x + 1 )
			&& (m_LocationRangeMin.z <= i_Loc.z) && (i_Loc.z <= m_LocationRangeMax.z ) )
			return true;

		return false;
	}

	/// <summary>
	/// Exact match against the cover cells of the team's side.
	/// </summary>
	public bool IsCoverLocation(SIVectorXZ i_Loc, int i_TeamId )
	{
		CCoverPointInfo[] points = null;
		if( !GetCoverPointsFromTeamID( i_TeamId, out points ) )
		{
			return false;
		}
		foreach(CCoverPointInfo point in points)
		{
			if(point.location == i_Loc)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Checks only the Team1 and Team2 sides, which are the two Z sides.
	/// </summary>
	public bool IsCoverLocation(SIVectorXZ i_Loc)
	{
		if( IsCoverLocation( i_Loc,(int)ETeamID.Team1 ) )
		{
			return true;

		}
		if( IsCoverLocation( i_Loc,(int)ETeamID.Team2 ) )
		{
			return true;

		}
		return false;
	}

	/// <summary>
	/// Tries Team1 to Team4 in order, so a cell shared by two sides reports the first team;
	/// otherwise the result is -1 and false.
	/// </summary>
	public bool GetCoverLocationTeamId(SIVectorXZ i_Loc, out int o_TeamId)
	{
		if( IsCoverLocation( i_Loc,(int)ETeamID.Team1 ) )
		{
			o_TeamId = (int)ETeamID.Team1;
			return true;

		}
		if( IsCoverLocation( i_Loc,(int)ETeamID.Team2 ) )
		{
			o_TeamId = (int)ETeamID.Team2;
			return true;
		}
		if( IsCoverLocation( i_Loc,(int)ETeamID.Team3 ) )
		{
			o_TeamId = (int)ETeamID.Team3;
			return true;
		}
		if( IsCoverLocation( i_Loc,(int)ETeamID.Team4 ) )
		{
			o_TeamId = (int)ETeamID.Team4;
			return true;
		}
		o_TeamId = -1;
		return false;
	}

	/// <summary>
	/// Fixed mapping from team to side. Any other id gives a null array, and the return value comes
	/// from the array's IsValid extension.
	/// </summary>
	private bool GetCoverPointsFromTeamID(int i_TeamID,out CCoverPointInfo[] points)
	{
		switch((ETeamID)i_TeamID)
		{
			case ETeamID.Team1:
				points = m_aCoverPointInfosMZ;
				break;
			case ETeamID.Team2:
				points = m_aCoverPointInfosPZ;
				break;
			case ETeamID.Team3:
				points = m_aCoverPointInfosMX;
				break;
			case ETeamID.Team4:
				points = m_aCoverPointInfosPX;
				break;
			default :
				points = null;
				break;
		}

		return (points).IsValid();
	}

	/// <summary>
	/// Treats the transform position as the centre of the origin cell and builds the footprint's
	/// world box in the direction set by the rotation. With cell size 1, 3 by 2 cells, rotation
	/// None and transform (10, 0, 5), the box runs from (9.5, 0, 4.5) to (12.5, h, 6.5), giving
	/// (11, h/2, 5.5). Here h is CheckMaxHeight, or 0 when not centring.
	/// </summary>
	public Vector3 GetCenterPosition(bool i_bYCentering)
	{
		if( m_FieldGrid == null )
		{
			return Vector3.zero;
		}

		// 中心Y座標
		float fCenterY = !i_bYCentering ? 0 : m_FieldGrid.CheckMaxHeight();

		// グリッドのサイズ×範囲 の半分を求める
		float fHalfX = m_FieldGrid.GridSize.x * 0.5f;
		float fHalfZ = m_FieldGrid.GridSize.z * 0.5f;
		// 左右の長さ
		float fLenX = m_FieldGrid.GridSize.x * m_FieldGrid.GridXCount;
		// 奥行の長さ
		float fLenZ = m_FieldGrid.GridSize.z * m_FieldGrid.GridZCount;

		// 今いる場所から回転をもとに中心を位置
		Vector3 posStart;
		Vector3 posEnd;
		switch( m_eRotation )
		{
			case EFieldRotation.Clockwise90:
				posStart = new Vector3( base.transform.position.x - fHalfX,
										base.transform.position.y,
										base.transform.position.z + fHalfZ - fLenX);
				posEnd = posStart + new Vector3( fLenZ,
												 fCenterY,
												 fLenX);
				break;

			case EFieldRotation.Clockwise180:
				posStart = new Vector3( base.transform.position.x + fHalfX - fLenX,
										base.transform.position.y,
										base.transform.position.z + fHalfZ - fLenZ);
				posEnd = posStart + new Vector3( fLenX,
												 fCenterY,
												 fLenZ);
				break;

			case EFieldRotation.Clockwise270:
				posStart = new Vector3( base.transform.position.x + fHalfX - fLenZ,
										base.transform.position.y,
										base.transform.position.z - fHalfZ);
				posEnd = posStart + new Vector3( fLenZ,
												 fCenterY,
												 fLenX);
				break;

			default:
				posStart = new Vector3( base.transform.position.x - fHalfX,
										base.transform.position.y,
										base.transform.position.z - fHalfZ);
				posEnd = posStart + new Vector3( fLenX,
												 fCenterY,
												 fLenZ);
				break;
		}

		return (posStart + posEnd) * 0.5f;
	}

	//--

	public void SetMaterialTeamColor(Color i_Color)
	{
		// Skipped when the runtime type is exactly CFieldObject, so only derived types receive a
		// team colour.
		if( this.GetType() == typeof(CFieldObject) )
			return;
		m_MaterialPropertyBlock.SetColor(ShaderPropId_TeamColor, i_Color);
	}

	public void SetMaterialPowerSwitchValue(float i_Value)
	{
		m_MaterialPropertyBlock.SetFloat( ShaderPropId_PowerSwitch, i_Value );
	}

	public void SetMaterialPowerOffColor(Color i_Color)
	{
		m_MaterialPropertyBlock.SetColor( ShaderPropId_PowerOffColor, i_Color );
	}

	public void SetMaterialRimLightPower(float i_Power)
	{
		m_MaterialPropertyBlock.SetFloat( ShaderPropId_RimLightPower, i_Power );
	}

	public static Color GetTeamTypeColor(ETeamType i_eTeamType)
	{

		switch(i_eTeamType)
		{
			// Friend is bluish, Enemy reddish; Other and any remaining value give white.
			case ETeamType.Friend:	return new Color(0.22f, 0.22f, 1.0f);
			case ETeamType.Enemy:	return new Color(1.0f, 0.22f, 0.22f);
			default:				return Color.white;
		}
	}

	/// <summary>
	/// In the map editor, Team1 counts as enemy and every other team as friend. In battle royal
	/// every team is Other, which gives white. Otherwise IsSameTeam compares the team with the
	/// local player's team. Without game info the colour is white.
	/// </summary>
	public static Color GetLocalTeamColor(int i_TeamId)
	{
		ETeamType eTeamType;
		if(AGameInfo.Current != null)
		{
			if(AGameInfo.Current is CMapEditorInfo)
				eTeamType = ((i_TeamId == (int)ETeamID.Team1) ? ETeamType.Enemy : ETeamType.Friend);
			else
			{
				if(AGameInfo.Current.GRI.GRD.GameRuleData.GameMode == EGameMode.BattleRoyal)
					eTeamType = ETeamType.Other;
				else
				if( AGameInfo.Current.IsSameTeam(AGameInfo.Current.LocalPlayerTeamId, i_TeamId) )
				{
					eTeamType = ETeamType.Friend;
				}
				else
				{
					eTeamType = ETeamType.Enemy;
				}
			}
		}
		else
			eTeamType = ETeamType.Other;

		return GetTeamTypeColor(eTeamType);
	}

	/// <summary>
	/// Fixed per-team colours that do not depend on the local player: Team1 gets the enemy red,
	/// Team2 the friend blue, and other teams get white.
	/// </summary>
	public static Color GetTeamColor(int i_TeamId)
	{
		if(i_TeamId == (int) ETeamID.Team1)
			return new Color(1.0f, 0.22f, 0.22f);
		else
		if(i_TeamId == (int) ETeamID.Team2)
			return new Color(0.22f, 0.22f, 1.0f);
		return Color.white;
	}

	//--

	public void ChangeColorMode(EColorMode i_eMode)
	{
		// Does nothing for the same mode. Otherwise it restarts the phase and writes neutral
		// colour and rim values, which is what stays on screen after switching back to Default,
		// because UpdateColorMode then returns early.
		if(m_eColorMode == i_eMode)	{ return; }

		m_eColorMode = i_eMode;
		m_ColorModeAnimTime = 0.0f;
		m_MaterialPropertyBlock.SetColor( ShaderPropId_Color, Color.white );
		SetMaterialRimLightPower(0);
	}

	/// <summary>
	/// Pulses once per second: sin(pi * t) rises from 0 to 1 and back to 0 as t goes from 0 to 1.
	/// At t = 0.5 the colour is fully green and the rim power is 5; at t = 0 or 1 it is white and
	/// 0.
	/// </summary>
	private void UpdateColorMode()
	{
		if(m_eColorMode == EColorMode.Default)	return;

		Color fromColor;
		switch(m_eColorMode)
		{
		case EColorMode.AimTarget:
			fromColor = Color.green;
			break;
		default:
			fromColor = Color.white;
			break;
		}

		const float fSpeed = 1; //切り替え速度
		m_ColorModeAnimTime += Time.deltaTime;
		// Removes the whole seconds once the phase passes 1, so a phase of 1.2 becomes 0.2 and the
		// sine keeps cycling.
		if(fSpeed < m_ColorModeAnimTime)
		{
			m_ColorModeAnimTime -= Mathf.Floor(m_ColorModeAnimTime);
		}
		Color c = Color.Lerp( Color.white, fromColor, Mathf.Sin(Mathf.PI * m_ColorModeAnimTime) );
		m_MaterialPropertyBlock.SetColor( ShaderPropId_Color, c );

		float fPower = Mathf.Sin(Mathf.PI * m_ColorModeAnimTime);
		SetMaterialRimLightPower(fPower * 5);
	}

	//--

	public void AnalyzeAreaEffectRange()
	{
		// Reads the footprint from AnalyzeLocationRange and the current effect size, so it must
		// run again after either changes.
		switch( m_eAreaEffectType )
		{
			case EAreaEffectType.GridRect:
				AnalyzeAreaEffectRange_GridRect();
				break;

			case EAreaEffectType.GridCircle:
				AnalyzeAreaEffectRange_GridCircle();
				break;

			default:
				m_AreaEffectRangeMin = SIVectorXZ.Invalid;
				m_AreaEffectRangeMax = SIVectorXZ.Invalid;
				break;
		}
	}

	private void AnalyzeAreaEffectRange_GridRect()
	{
		// 本体グリッドのサイズからグリッド数に変換
		if( FieldGrid == null )
		{
			m_AreaEffectRangeMin = SIVectorXZ.Invalid;
			m_AreaEffectRangeMax = SIVectorXZ.Invalid;
			return;
		}

		// Extra cells beyond the footprint on each axis, split between the two sides, with ceil on
		// one side and floor on the other. A size of 6 over 3 cells gives 3, split 2 and 1; at
		// None the min side grows by 1 and the max side by 2. A smaller size gives a negative
		// value that shrinks the range instead.
		int nExtX = Mathf.RoundToInt(AreaEffectSizeParam.x) - FieldGrid.GridXCount;
		int nExtZ = Mathf.RoundToInt(AreaEffectSizeParam.z) - FieldGrid.GridZCount;
		int nExtXL = Mathf.CeilToInt(nExtX * 0.5f);
		int nExtXR = Mathf.FloorToInt(nExtX * 0.5f);
		int nExtZL = Mathf.CeilToInt(nExtZ * 0.5f);
		int nExtZR = Mathf.FloorToInt(nExtZ * 0.5f);

		// At 90 and 270 the X extension is applied along world Z and the Z extension along world
		// X. The ceil and floor sides are mirrored so the odd cell stays on the same side of the
		// object.
		switch( Rotation )
		{
			case EFieldRotation.None:
				m_AreaEffectRangeMin.x = LocationRangeMin.x - nExtXR;
				m_AreaEffectRangeMin.z = LocationRangeMin.z - nExtZR;
				m_AreaEffectRangeMax.x = LocationRangeMax.x + nExtXL;
				m_AreaEffectRangeMax.z = LocationRangeMax.z + nExtZL;
				break;

			case EFieldRotation.Clockwise90:
				m_AreaEffectRangeMin.x = LocationRangeMin.x - nExtZR;
				m_AreaEffectRangeMin.z = LocationRangeMin.z - nExtXL;
				m_AreaEffectRangeMax.x = LocationRangeMax.x + nExtZL;
				m_AreaEffectRangeMax.z = LocationRangeMax.z + nExtXR;
				break;

			case EFieldRotation.Clockwise180:
				m_AreaEffectRangeMin.x = LocationRangeMin.x - nExtXL;
				m_AreaEffectRangeMin.z = LocationRangeMin.z - nExtZL;
				m_AreaEffectRangeMax.x = LocationRangeMax.x + nExtXR;
				m_AreaEffectRangeMax.z = LocationRangeMax.z + nExtZR;
				break;

			case EFieldRotation.Clockwise270:
				m_AreaEffectRangeMin.x = LocationRangeMin.x - nExtZL;
				m_AreaEffectRangeMin.z = LocationRangeMin.z - nExtXR;
				m_AreaEffectRangeMax.x = LocationRangeMax.x + nExtZR;
				m_AreaEffectRangeMax.z = LocationRangeMax.z + nExtXL;
				break;

			default:
				m_AreaEffectRangeMin = SIVectorXZ.Invalid;
				m_AreaEffectRangeMax = SIVectorXZ.Invalid;
				break;
		}
	}

	private void AnalyzeAreaEffectRange_GridCircle()
	{
		// Centre in cell-edge coordinates, using max + 1, so a footprint x of 10..12 is centred at
		// 11.5.
		Vector2 vCenter = new Vector2( (m_LocationRangeMin.x + (m_LocationRangeMax.x + 1)) * 0.5f,
			(m_LocationRangeMin.z + (m_LocationRangeMax.z + 1)) * 0.5f );
		// The rounded x parameter is the radius on both axes. A radius of 2 around 11.5 spans 9.5
		// to 13.5, and floor and ceil widen that to cells 9 to 14.
		Vector2 vSizeHalf = new Vector2( Mathf.Round(AreaEffectSizeParam.x), Mathf.Round(AreaEffectSizeParam.x) );
		Vector2 vMin = vCenter - vSizeHalf;
		Vector2 vMax = vCenter + vSizeHalf;

		m_AreaEffectRangeMin.x = Mathf.FloorToInt(vMin.x);
		m_AreaEffectRangeMin.z = Mathf.FloorToInt(vMin.y);
		m_AreaEffectRangeMax.x = Mathf.CeilToInt(vMax.x);
		m_AreaEffectRangeMax.z = Mathf.CeilToInt(vMax.y);
	}

	public bool IsAffectedLocation(SIVectorXZ i_Loc)
	{
		switch( m_eAreaEffectType )
		{
			case EAreaEffectType.GridRect:
				return IsAffectedLocation_GridRect(i_Loc);

			case EAreaEffectType.GridCircle:
				return IsAffectedLocation_GridCircle(i_Loc);

			default:
				return false;
		}
	}

	/// <summary>
	/// Inclusive test against the cached range, so AnalyzeAreaEffectRange must have run.
	/// </summary>
	private bool IsAffectedLocation_GridRect(SIVectorXZ i_Loc)
	{
		// 矩形効果範囲内であるか？
		if( (m_AreaEffectRangeMin.x <= i_Loc.x) && (i_Loc.x <= m_AreaEffectRangeMax.x)
			&& (m_AreaEffectRangeMin.z <= i_Loc.z) && (i_Loc.z <= m_AreaEffectRangeMax.z) )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Computed directly from the footprint and the rounded x parameter rather than the cached box,
	/// measuring from the cell's integer corner. With a centre of (11.5, 6) and radius 2, cell (10,
	/// 5) is at a squared distance of 3.25, which is at most 4, so it is affected.
	/// </summary>
	private bool IsAffectedLocation_GridCircle(SIVectorXZ i_Loc)
	{
		// 効果中心位置
		Vector2 vCenter = new Vector2(
			((float)LocationRangeMin.x + (LocationRangeMax.x + 1)) * 0.5f,
			((float)LocationRangeMin.z + (LocationRangeMax.z + 1)) * 0.5f );
		// 距離
		Vector2 vSub = new Vector2(i_Loc.x, i_Loc.z) - vCenter;

		// 半径
		float fSize = Mathf.Round(AreaEffectSizeParam.x);

		// 円状の効果範囲内であるか？
		if( vSub.sqrMagnitude <= (fSize * fSize) )
			return true;

		return false;
	}

	/// <summary>
	/// True as soon as any cell of this object's footprint lies inside the other object's effect
	/// area; objects with an Invalid effect type never affect it.
	/// </summary>
	protected bool IsAffectedBy(CFieldObject i_Obj)
	{
		if(i_Obj == null)								{ return false; }
		if(i_Obj.AreaEffectType == EAreaEffectType.Invalid)	{ return false; }

		// 範囲内の情報を走査
		SIVectorXZ vLoc = new SIVectorXZ();
		for(vLoc.z = LocationRangeMin.z; vLoc.z <= LocationRangeMax.z; ++vLoc.z)
		{
			for(vLoc.x = LocationRangeMin.x; vLoc.x <= LocationRangeMax.x; ++vLoc.x)
			{
				if(i_Obj.IsAffectedLocation(vLoc))
					return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Uses the current game's field grid, not this object's own grid, to get each footprint cell's
	/// world centre, and stops at the first cell within i_CheckDist. With i_bIgnoreY set, both
	/// points are flattened to y = 0, so only horizontal distance counts.
	/// </summary>
	public bool CheckReachRange(Vector3 i_vCheckPos, float i_CheckDist, bool i_bIgnoreY)
	{
		CGameInfoBase gameInfoBase = AGameInfo.Current as CGameInfoBase;
		CFieldGrid field = (gameInfoBase != null) ? gameInfoBase.FieldGrid : null;
		if( field == null )
		{
			return false;
		}

		// Compares squared lengths, so a distance of 3 is checked against 9.
		float fCheckDistSqr = i_CheckDist * i_CheckDist;
		if( i_bIgnoreY )
			i_vCheckPos.y = 0.0f;

		SIVectorXZ Loc = new SIVectorXZ();
		bool isReachRange = false;
		for( Loc.z = this.LocationRangeMin.z; Loc.z <= this.LocationRangeMax.z; ++Loc.z )
		{
			for( Loc.x = this.LocationRangeMin.x; Loc.x <= this.LocationRangeMax.x; ++Loc.x )
			{
				Vector3 vGridCenter;
				if( field.GetGridLocationCenter(Loc, CFieldGrid.ECoordSpace.World, out vGridCenter))
				{
					if( i_bIgnoreY )
						vGridCenter.y = 0.0f;
					if( (vGridCenter - i_vCheckPos).sqrMagnitude <= fCheckDistSqr )
					{
						// 範囲内のグリッドが一つでもあればヒット判定
						isReachRange = true;
					}
				}
				if( isReachRange )
				{
					break;
				}
			}
			if( isReachRange )
			{
				break;
			}
		}

		return isReachRange;
	}

	/// <summary>
	/// A negative MaxHealth means invulnerable: health is left unchanged and the destroy level is
	/// not recomputed.
	/// </summary>
	protected override void SetHealth_Impl(float i_Health)
	{
		if(this.MaxHealth < 0)
		{
			// 無敵
			return;
		}

		base.SetHealth_Impl(i_Health);

		if( m_bAutoChangeDestroyLevel )
		{
			// The level comes from the health after the base update; for example, 4 models and max
			// health 300 give level 1 at health 150. The change is applied with Local, so it sends
			// no RPC.
			int destroyLevel = this.CalcDestroyLevel(Health);
			ChangeDestroyLevel(ENetTargets.Local, destroyLevel);
		}
	}

	protected override void AddHealth_Impl(ref SAddHealthInfo i_Info)
	{
		// Captured before base.AddHealth_Impl runs, so it reflects the dead state before this
		// heal. A revival needs a positive heal carrying both the Type_Heal and
		// Flag_IgnoreAliveState flags.
		bool isResurrect = (this.AliveState == EAliveState.Dead)
			&& (i_Info.addHealth > 0)
			&& CEnumExtension.HasFlag( i_Info.eAddHealthAttr, EAddHealthAttr.Type_Heal )
			&& CEnumExtension.HasFlag( i_Info.eAddHealthAttr, EAddHealthAttr.Flag_IgnoreAliveState );

		if( CMonoSingleton<CNetworkManager>.Instance.IsServer )
		{
			// Server only: a positive heal on a damaged object adds one to the instigator's repair
			// count for this object type and sends it to all. This path reads FieldObjectDef
			// without a null check.
			CPawnReplicationInfo prInstigator = i_Info.instigatorPawn.IsNull() ? null : i_Info.instigatorPawn.PRI;
			if( !prInstigator.IsNull()
				&& (this.Health < this.MaxHealth)
				&& (i_Info.addHealth > 0)
				&& CEnumExtension.HasFlag(i_Info.eAddHealthAttr, EAddHealthAttr.Type_Heal))
			{
				prInstigator.SetFieldObjectRepairCountFObjType(ENetTargets.All,
					this.FieldObjectDef.FieldObjType,
					prInstigator.PRD.GetFieldObjectRepairCountFObjType(this.FieldObjectDef.FieldObjType) + 1);
			}
		}

		base.AddHealth_Impl(ref i_Info);

		// 記載本人がリスポーンする処理
		if( IsNetOwner )
		{
			// Only the network owner restarts the object, using the health left after the heal.
			if(isResurrect)
			{
				NetSync_RestartWithHealth(Health);
			}
		}
	}

	/// <summary>
	/// Neutral factor 1.0 when the current game info is not the in-game type; otherwise the factor
	/// for this object's team.
	/// </summary>
	public float GetMapEffectFactor(EMapEffectType i_eEffect)
	{
		CGameInfoDefaultInGame info = CGameInfoBase.Current as CGameInfoDefaultInGame;
		if( info == null )
		{
			return 1.0f;
		}
		return info.GetMapEffectFactor(TeamId, i_eEffect);
	}

	/// <summary>
	/// Splits max health into i_MaxLevel - 1 steps and counts down from the last level. With 4
	/// levels and max 300, each step is 100: health 300 or 250 gives level 0, 200 or 150 gives 1,
	/// 50 gives 2, and 0 or below gives 3. One level or fewer always gives 0.
	/// </summary>
	public static int CalcDestroyLevel(float i_CurrHealth, float i_MaxHealth, int i_MaxLevel)
	{
		if( i_MaxLevel <= 1 )
		{
			return 0;
		}

		if( i_CurrHealth <= 0 || i_MaxHealth <= 0 )
		{
			return i_MaxLevel - 1;
		}

		int nDestroyLevelMax = i_MaxLevel - 1;
		float fSplit = i_MaxHealth / nDestroyLevelMax;

		// Health above the maximum rounds up past the top step and is clamped, so overhealing
		// still gives level 0.
		int nLevel = Mathf.CeilToInt(i_CurrHealth / fSplit);
		if( nDestroyLevelMax < nLevel )
		{
			nLevel = nDestroyLevelMax;
		}

		return nDestroyLevelMax - nLevel;
	}

	protected int CalcDestroyLevel(float i_Health)
	{
		return CFieldObject.CalcDestroyLevel(i_Health, this.MaxHealth, this.MaxDestroyLevel);
	}

	/// <summary>
	/// A local target clamps the level into range, swaps the models, stores the level and calls the
	/// hook only on a real change. Objects without models store nothing. A level equal to the
	/// previous one sends nothing; otherwise any target other than pure Local is sent by RPC.
	/// </summary>
	public void ChangeDestroyLevel( ENetTargets i_eNetTargets ,int i_Level )
	{
		int nPrevLevel = m_DestroyLevel;

		if( CNetworkManager.IsLocalTarget(i_eNetTargets) )
		{
			int nMaxLevel = this.MaxDestroyLevel;
			if( 0 < nMaxLevel )
			{
				i_Level = Mathf.Clamp(i_Level, 0, nMaxLevel - 1);

				updateLevelModel(i_Level, nMaxLevel);

				m_DestroyLevel = i_Level;

				if( m_DestroyLevel != nPrevLevel )
				{
					OnChangeDestroyLevel(m_DestroyLevel, nPrevLevel);
				}
			}
		}

		// For local targets this compares the clamped level, so a request that clamps to the
		// current level is never sent.
		if( i_Level == nPrevLevel )
			return;

		if( (i_eNetTargets == ENetTargets.Local) == false )
		{
			this.NetworkView.RPC("RPC_ChangeDestroyLevel", i_eNetTargets, true, i_Level);
		}
	}

	/// <summary>
	/// Reads the first maxLevel entries; null entries are skipped, and the entry at i_Level is the
	/// only one left active.
	/// </summary>
	protected virtual void updateLevelModel(int i_Level, int maxLevel)
	{
		for(int i=0; i<maxLevel; ++i)
		{
			GameObject goModel = m_DestroyLevelModels[ i ];
			if( goModel != null )
			{
				goModel.SetActive( i == i_Level );
			}
		}
	}

	/// <summary>
	/// The receiver applies the level with Local, so the RPC is never sent on again.
	/// </summary>
	[PunRPC, RPC]
	protected void RPC_ChangeDestroyLevel(int i_Level)
	{
		this.ChangeDestroyLevel(ENetTargets.Local, i_Level);
	}

	/// <summary>
	/// Called only after a local change that altered the level, with the clamped new level and the
	/// old one.
	/// </summary>
	protected virtual void OnChangeDestroyLevel(int i_NewLevel, int i_PrevLevel)
	{
	}

	/// <summary>
	/// Needs at least two models and the last level. With 4 models this means level 3, and an
	/// object with a single model never counts.
	/// </summary>
	public bool IsCompletelyDestroyed()
	{
		return (this.DestroyLevel > 0) && (this.DestroyLevel == (this.MaxDestroyLevel - 1));
	}

	protected override void OnSetTeamId(int i_OldTeamId)
	{
		base.OnSetTeamId(i_OldTeamId);

		this.SetMaterialTeamColor( GetLocalTeamColor(TeamId) );
	}

	/// <summary>
	/// Reapplies the colour because friend or enemy depends on the local player's team.
	/// </summary>
	public virtual void OnSetLocalPlayerPawnTeamId(int i_OldTeamId)
	{
		this.SetMaterialTeamColor( GetLocalTeamColor(TeamId) );
	}

	/// <summary>
	/// Plays the broken cue only when an AudioController is present.
	/// </summary>
	protected virtual void OnDie(ref SDamageInfo i_Info)
	{
		if(AudioController != null)
		{
			AudioController.PlaySlot(0, AudioController.GetCueId(AudioClipHash_Broken), 1f, true);
		}
	}

	//-----------------------------
	// override

	public void SetData(int fieldObjId, int teamID)
	{
		// The definition is taken with as, so a database entry of another IFieldObjectDef type
		// leaves it null. The team is then set locally without sending it.
		m_FieldObjectDef = CMonoSingleton<CResourceManager>.Instance.DB.GetFieldObjectDef(fieldObjId) as CFieldObjectDef;

		int i_Id = teamID;

		SetTeamId(ENetTargets.Local, i_Id );
	}

	/// <summary>
	/// Accepts exactly two entries, object id then team id, both unboxed as int; any other length
	/// leaves the object unchanged.
	/// </summary>
	protected override void SetupByInstantiationData(object[] i_aData)
	{
		if(i_aData == null || i_aData.Length != 2)
		{
			return;
		}

		int nIndexId = (int) i_aData[ 0 ];
		// FieldObjectType = Def を取得
		m_FieldObjectDef = CMonoSingleton<CResourceManager>.Instance.DB.GetFieldObjectDef(nIndexId) as CFieldObjectDef;

		int i_Id = (int)i_aData[ 1 ];
		SetTeamId(ENetTargets.Local, i_Id );
	}

	//--

	protected override void Awake ()
	{
		// Empties the PhotonView's observed list, so no component is serialized through it unless
		// one is added later; the GameObject must carry a PhotonView.
		PhotonView view = GetComponent<PhotonView>();
		view.ObservedComponents.Clear();

		// World x and z are truncated toward zero into the grid origin, so 10.7 gives 10 and -0.5
		// gives 0.
		GridXZ = new SIVectorXZ((int)this.transform.position.x, (int)this.transform.position.z);
		m_eRotation = CFieldRotation.GetFieldRotation(this.transform.rotation);
		// Includes inactive children, so destroy-level models that are currently hidden are still
		// covered.
		m_aRenderers = this.GetComponentsInChildren<Renderer>(true);
		m_MaterialPropertyBlock = new MaterialPropertyBlock();

		m_eColorMode = EColorMode.Default;

		// Cache
		m_FieldGrid = GetComponent<CFieldGrid>();
		
		base.Awake();
		
		// Falls back to adding a viewport check on the first child renderer's object.
		m_InViewPortCheck = GetComponentInChildren<CInViewportCheck>();
		if(m_InViewPortCheck == null)
		{
			Renderer tRenderer = GetComponentInChildren<Renderer>();
			if(tRenderer != null)
			{
				m_InViewPortCheck = tRenderer.gameObject.AddComponent<CInViewportCheck>();
			}
		}
		
	}

	protected override void Start ()
	{
		base.Start();

		// Initial material state is team colour, power off, black off colour and no rim light; all
		// of it reaches the renderers in the first Update.
		this.SetMaterialTeamColor( GetLocalTeamColor(TeamId) );
		this.SetMaterialPowerSwitchValue(0);
		this.SetMaterialPowerOffColor(Color.black);
		this.SetMaterialRimLightPower(0);
		setupExplorsionEffect();
	}

	/// <summary>
	/// Creates one effect per prefab under the destroy-level model one index higher, at its local
	/// origin, so each effect shows and hides with that model.
	/// </summary>
	void setupExplorsionEffect()
	{
		if(explorsionEffectPrefab == null)
		{
			return;
		}

		for(int i = 0; i < explorsionEffectPrefab.Count; i++)
		{
			GameObject go = GameObject.Instantiate(explorsionEffectPrefab[i]);
			// Entry 0 goes under model 1, skipping the first model.
			go.transform.SetParent(m_DestroyLevelModels[i + 1].transform);
			go.transform.localPosition = Vector3.zero;
		}
	}

	protected override void Update()
	{
		base.Update();

		this.UpdateColorMode();

		// Pushes the shared block to every cached renderer each frame, so values set anywhere
		// since the last Update become visible here.
		foreach(Renderer r in m_aRenderers)
		{
			r.SetPropertyBlock(m_MaterialPropertyBlock);
		}
	}

	private void OnValidate()
	{
	}

	public void rotateAngle()
	{
	}
}
