/*
 * Fills three costume slot items for a character. GetEquipClothSlots reads the user's equipped
 * clothes and keys each entry by its definition's actual ClothesPosition, so a combined piece sits
 * under a combined key such as TopsAndBottoms or All. GetClothesData then resolves each requested
 * slot from that dictionary, falling back to combined keys or to the model character's preset
 * accessories. Init fills the items only after Start has run. An earlier call just stores the ids,
 * and Start replays it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// キャラ編集する機能各パラメータ
/// </summary>
public class CUI_NewCharacterCustom_MenuCostume : CMonoBehaviour
{
	/// <summary>
	/// Display name used for a slot with nothing equipped.
	/// </summary>
	public static readonly string COSTUME_NONE_STR = "---";

	public class CEquipClothData
	{
		public int m_DefId;
		public string m_Name;
		public string m_IconPath;

		public CEquipClothData( int i_DefId = -1, string i_Name = "", string i_IconPath = "" )
		{
			m_DefId = i_DefId;
			m_Name = i_Name;
			m_IconPath = i_IconPath;
		}
	}

	private bool m_InitFinishFlag = false;

	private const int SLOT_NUM = 3;

	[SerializeField]
	private List<CUI_NCC_CostumeItem> m_ItemList = new List<CUI_NCC_CostumeItem>();

	/// <summary>
	/// -1 means Init has not been called yet. Start checks this before replaying Init.
	/// </summary>
	private int m_Characterid = -1;//※１ 現在表示中のキャラ
	private int m_ModelCharacterid = -1;



	private CSaveDataManager SaveMan
	{
		get { return CSaveDataManager.Instance; }
	}

	private CResourceManager ResMan
	{
		get { return CResourceManager.Instance; }
	}

	/// <summary>
	/// A direct key hit is returned at once. Positions containing every bit of AccessoryAll try
	/// AccessoryFace, then AccessoryHead, then All. If none is present, the preset clothes of
	/// i_CharacterId are checked for AccessoryAll, AccessoryFace and AccessoryHead definitions.
	/// Other positions try All, then TopsAndBottoms. For example, a request for Tops when only
	/// TopsAndBottoms is stored returns that entry. An unresolved slot gets id -1 and
	/// COSTUME_NONE_STR.
	/// </summary>
	public static CEquipClothData GetClothesData( Dictionary<EClothesPosition, CEquipClothData> i_EquipSlotTabDatas, EClothesPosition i_ClothesPosition, int i_CharacterId )
	{
		CEquipClothData retClothesData = new CEquipClothData( -1, string.Empty, string.Empty );

		if( !i_EquipSlotTabDatas.TryGetValue( i_ClothesPosition, out retClothesData ) )
		{
			// アクセサリーの場合、AccessoryFaceからAccessoryHeadからAllの順番で登録されているかを判定する 
			// 一つでも登録されていればその値を返却する（アクセサリーに関しては重複で使用可能であるが現状は表示のみ）
			if( i_ClothesPosition.HasFlag( EClothesPosition.AccessoryAll ) )
			{
				if( !i_EquipSlotTabDatas.TryGetValue( EClothesPosition.AccessoryFace, out retClothesData ) )
				{
					if( !i_EquipSlotTabDatas.TryGetValue( EClothesPosition.AccessoryHead, out retClothesData ) )
					{
						if( !i_EquipSlotTabDatas.TryGetValue( EClothesPosition.All, out retClothesData ) )
						{
							// 何もつけていない場合
							// 本来はデフォルトの値を参照するように
							CClothesSet clohteSet = CResourceManager.Instance.DB.CreateClothesSetByIdList( CResourceManager.Instance.DB.GetCharacterDef( i_CharacterId ).CreatePresetClothesIdList() );

							IClothesDef retClotheDef = clohteSet.GetDef( EClothesPosition.AccessoryAll );
							if( retClotheDef == null )
							{
								retClotheDef = clohteSet.GetDef( EClothesPosition.AccessoryFace );

								if( retClotheDef == null )
								{
									retClotheDef = clohteSet.GetDef( EClothesPosition.AccessoryHead );
								}
							}

							if( retClotheDef != null )
							{
								return new CEquipClothData( retClotheDef.Id, retClotheDef.Name, retClotheDef.IconResPath );
							}
							else
							{
								return new CEquipClothData( -1, COSTUME_NONE_STR, string.Empty );
							}
						}
					}
				}
			}
			else if( !i_EquipSlotTabDatas.TryGetValue( EClothesPosition.All, out retClothesData ) )
			{
				if( !i_EquipSlotTabDatas.TryGetValue( EClothesPosition.TopsAndBottoms, out retClothesData ) )
				{
					return new CEquipClothData( -1, COSTUME_NONE_STR, string.Empty );
				}
			}
		}

		return retClothesData;
	}

	/// <summary>
	/// The slots come from the equipped clothes of i_CharacterId. Each key is the definition's own
	/// position, not the position that was queried.
	/// </summary>
	public static Dictionary<EClothesPosition, CEquipClothData> GetEquipClothSlots( int i_CharacterId, int i_ModelCharacterid )
	{
		// m_Characterid.CreateClothesIdList()からを参照するのは誤差の可能性がでるので、以下の３行は変更しないこと
		IUserCharacterData chData = CSaveDataManager.Instance.UserData.GetCharacterData( i_CharacterId );
		CClothesSet presetClothesSet = CResourceManager.Instance.DB.CreateClothesSetByIdList( chData.CreateClothesIdList() );

		CClothesSet clohteSet = CResourceManager.Instance.DB.CreateClothesSetByIdList( CResourceManager.Instance.DB.GetCharacterDef( i_ModelCharacterid ).CreatePresetClothesIdList() );

		EClothesPosition checkClothePos = EClothesPosition.Tops;
		Dictionary<EClothesPosition, CEquipClothData> equipClothSlots = new Dictionary<EClothesPosition, CEquipClothData>();// キーにするClothesPositionは外部で判定しやすいように、結合させる前の値を使用する
		CEquipClothData quipClothData = new CEquipClothData( -1, string.Empty, string.Empty );

		// 上半身
		checkClothePos = EClothesPosition.Tops;
		IClothesDef retClotheDef = presetClothesSet.GetDef( checkClothePos );
		if( !retClotheDef.IsNull() )
		{
			checkClothePos = retClotheDef.ClothesPosition;

			quipClothData.m_DefId = retClotheDef.Id;
			quipClothData.m_Name = retClotheDef.Name;
			quipClothData.m_IconPath = retClotheDef.IconResPath;
		}
		else
		{
			quipClothData.m_DefId = GameDefine.INVALID_ID;
			quipClothData.m_Name = COSTUME_NONE_STR;
			quipClothData.m_IconPath = string.Empty;
		}
		// If no tops are equipped, the key stays Tops and the entry carries INVALID_ID with the
		// none string.
		equipClothSlots.Add( checkClothePos, quipClothData );

		// 下半身
		quipClothData = new CEquipClothData( -1, string.Empty, string.Empty );
		CEquipClothData retClothesData = new CEquipClothData( -1, string.Empty, string.Empty );
		checkClothePos = EClothesPosition.Bottoms;
		// When the tops definition was a combined top-and-bottom piece, Bottoms gets a copy of its
		// name and icon with id -1 instead of a lookup of its own.
		if( equipClothSlots.TryGetValue( EClothesPosition.TopsAndBottoms, out retClothesData ) )
		{
			quipClothData.m_DefId = -1;// 結合された場合はデータが存在しないので詳細此子は表示しない
			quipClothData.m_Name = retClothesData.m_Name;
			quipClothData.m_IconPath = retClothesData.m_IconPath;
		}
		else
		{
			retClotheDef = presetClothesSet.GetDef( checkClothePos );
			if( !retClotheDef.IsNull() )
			{
				checkClothePos = retClotheDef.ClothesPosition;

				quipClothData.m_DefId = retClotheDef.Id;
				quipClothData.m_Name = retClotheDef.Name;
				quipClothData.m_IconPath = retClotheDef.IconResPath;
			}
			else
			{
				quipClothData.m_DefId = GameDefine.INVALID_ID;
				quipClothData.m_Name = COSTUME_NONE_STR;
				quipClothData.m_IconPath = string.Empty;
			}
		}
		// Guards against a second add under the same key, for example when the bottoms definition
		// reports a position that the tops step already added.
		if( !equipClothSlots.ContainsKey( checkClothePos ) )
		{
			equipClothSlots.Add( checkClothePos, quipClothData );
		}

		// 頭部
		quipClothData = new CEquipClothData( -1, string.Empty, string.Empty );
		retClothesData = new CEquipClothData( -1, string.Empty, string.Empty );
		checkClothePos = EClothesPosition.AccessoryHead;
		// Head and face are looked up only when no All entry exists. Head is added only when a
		// definition is found, and face only when its key is still free.
		if( !equipClothSlots.TryGetValue( EClothesPosition.All, out retClothesData ) )
		{
			retClotheDef = presetClothesSet.GetDef( checkClothePos );
			if( !retClotheDef.IsNull() )
			{
				checkClothePos = retClotheDef.ClothesPosition;

				quipClothData.m_DefId = retClotheDef.Id;
				quipClothData.m_Name = retClotheDef.Name;
				quipClothData.m_IconPath = retClotheDef.IconResPath;

				equipClothSlots.Add( checkClothePos, quipClothData );
			}

			// 顔部
			quipClothData = new CEquipClothData( -1, string.Empty, string.Empty );
			checkClothePos = EClothesPosition.AccessoryFace;
			retClotheDef = presetClothesSet.GetDef( checkClothePos );
			if( !retClotheDef.IsNull() )
			{
				checkClothePos = retClotheDef.ClothesPosition;

				quipClothData.m_DefId = retClotheDef.Id;
				quipClothData.m_Name = retClotheDef.Name;
				quipClothData.m_IconPath = retClotheDef.IconResPath;

				if( !equipClothSlots.ContainsKey( checkClothePos ) )
				{
					equipClothSlots.Add( checkClothePos, quipClothData );
				}
			}
		}

		return equipClothSlots;
	}

	/// <summary>
	/// The slots array order (accessory, tops, bottoms) maps to m_ItemList indices 0 to 2, so the
	/// list needs at least SLOT_NUM items. The model character id is passed as the fallback source
	/// for preset accessories.
	/// </summary>
	public void Init( int i_CharacterId, int i_ModelCharacterId )
	{
		m_Characterid = i_CharacterId;
		m_ModelCharacterid = i_ModelCharacterId;

		if( m_InitFinishFlag )
		{
			Dictionary<EClothesPosition, CEquipClothData> checkClothSlots = GetEquipClothSlots( m_Characterid, m_ModelCharacterid );

			EClothesPosition[] slots = new[] { EClothesPosition.AccessoryAll, EClothesPosition.Tops, EClothesPosition.Bottoms };

			for( int SlotIndex = 0; SlotIndex < SLOT_NUM; ++SlotIndex )
			{
				EClothesPosition clothePos = slots[SlotIndex];

				CEquipClothData retClotheData = GetClothesData( checkClothSlots, clothePos, m_ModelCharacterid );
				m_ItemList[SlotIndex].SetCommon( retClotheData.m_DefId, retClotheData.m_Name, retClotheData.m_IconPath );
			}
		}
	}

	void Start()
	{
		m_InitFinishFlag = true;
		if( m_Characterid != -1 )
		{
			Init( m_Characterid, m_ModelCharacterid );
		}
	}

	void Update()
	{

	}
}
