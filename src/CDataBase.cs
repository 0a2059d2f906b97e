/*
 * Keeps the game's definition records in memory as lookup tables keyed by integer id, one
 * Dictionary per kind of definition, each paired with the DateTime stamp passed when that table
 * was last loaded. For each table, a Setup...BySOList method empties it and refills it from an
 * array of wrapper objects, an Overwrite method adds or replaces one entry afterwards, and
 * Get.../ForEach... methods read it. Three definitions are single objects rather than tables, and
 * three more kinds live in a generic type-keyed registry that only works for the types the
 * constructor registers. Level, progress-ratio and rank helpers derive their answers from the
 * loaded player level, rank and rank-rating data, so those must be loaded before the helpers are
 * called.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Pb;

/// <summary>
/// 　データベース
/// </summary>
public class CDataBase
{
	/// <summary>
	/// Contract for records stored in the generic registry; Id is the key SetupDefTableBySOList
	/// uses when it fills a CTableData.
	/// </summary>
	public interface IDataBaseDef
	{
		int Id { get; }
	}

	#region About table data
	//-----------------------------

	#region Fields
	//キャラクター
	Dictionary <int, CCharacterDef> m_CharacterDefTable;
	/// <summary>
	/// Each DateTime beside a table holds the i_Date given to that table's last Setup call and
	/// stays default(DateTime) until then; Overwrite never changes it.
	/// </summary>
	DateTime m_CharacterDefTableDate;
 
	//武器
	Dictionary <int, CWeaponDef> m_WeaponDefTable;
	DateTime m_WeaponDefTableDate;
 
	//フィールドオブジェクト
	Dictionary <int, CFieldObjectDef> m_FieldObjDefTable;
	DateTime m_FieldObjDefTableDate;
 
	//服
	Dictionary <int, CClothesDef> m_ClothesDefTable;
	DateTime m_ClothesDefTableDate;
 
	//素材
	Dictionary <int, CMaterialDef> m_MaterialDefTable;
	DateTime m_MaterialDefTableDate;
 
	//ガチャ
	Dictionary <int, CGachaDef> m_GachaDefTable;
	DateTime m_GachaDefTableDate;
 
	//アイテム合成
	Dictionary <int, CSynthesisRecipeDef> m_SynthRecipeDefTable;
	DateTime m_SynthRecipeDefTableDate;
 
	//ブースト系アイテム
	Dictionary <int, CBoostItemDef> m_BoostItemDefTable;
	DateTime m_BoostItemDefTableDate;
 
	//チップ
	Dictionary <int, CChipDef> m_ChipDefTable;
	DateTime m_ChipDefTableDate;
 
	//チャットメッセージ
	Dictionary <int, CChatMessageDef> m_ChatMessageDefTable;
	DateTime m_ChatMessageDefTableDate;
 
	//受信箱メッセージ
	Dictionary <int, CReceiveBoxMessageDef> m_ReceiveBoxMsgDefTable;
	DateTime m_ReceiveBoxMsgDefTableDate;
 
	//ベースマップ
	Dictionary <int, CBaseMapDef> m_BaseMapDefTable;
	DateTime m_BaseMapDefTableDate;
 
	//上昇系
	Dictionary <int, CLimitIncreaserDef> m_LimitIncDefTable;
	DateTime m_LimitIncDefTableDate;
 
	//ショップアイテム
	Dictionary <int, CShopItemDef> m_ShopItemDefTable;
	DateTime m_ShopItemDefTableDate;
 
	//Bot
	Dictionary <int, CBotDef> m_BotDefTable;
	DateTime m_BotDefTableDate;
 
	//ゲームルール
	Dictionary <int, CGameRuleDef> m_GameRuleDefTable;
	DateTime m_GameRuleDefTableDate;
 
	//サウンドアップデート
	Dictionary <int, CSoundUpdateDef> m_SoundUpdateDefTable;
	DateTime m_SoundUpdateDefTableDate;
 
	//武器のレアリティ強化
	Dictionary <int, CWeaponReinforceDef> m_WeaponReinforceDefTable;
	DateTime m_WeaponReinforceDefTableDate;
 
	//ガチャ券
	Dictionary <int, CGachaTicketDef> m_GachaTicketDefTable;
	DateTime m_GachaTicketDefTableDate;
 
	//ミッション
	Dictionary <int, CMissionDef> m_MissionDefTable;
	DateTime m_MissionDefTableDate;
 
	//ミッション報酬
	Dictionary <int, CMissionRewardDef> m_MissionRewardDefTable;
	DateTime m_MissionRewardDefTableDate;

	// ゲーム設定
	Dictionary <int, CSO_GameSettings> m_GameSettingsTable;
	/// <summary>
	/// Unlike the other tables, this one stores the CSO_GameSettings wrapper objects themselves,
	/// keyed by their id field.
	/// </summary>
	DateTime m_GameSettingsTableDate;

	// 汎用パラメータ
	CCommonParametersDef m_CommonParametersDef;
	/// <summary>
	/// The three single definitions below are not created by the constructor, so they stay null
	/// until their Setup call or Overwrite assigns them.
	/// </summary>
	DateTime m_CommonParametersDefDate;

	// プレイヤーレベル
	CPlayerLevelDef m_PlayerLevelDef;
	DateTime m_PlayerLevelDefDate;

	// 禁止用語
	CBannedWordDef m_BannedWordDef;
	DateTime m_BannedWordDefDate;

	/// <summary>
	/// Type-keyed registry for the generic GetDef/ForEachDef/SetupDefTableBySOList methods; it
	/// holds only the types passed to Init in the constructor.
	/// </summary>
	CDataBaseDictionary m_DataBaseTable;

	//-----------------------------
	#endregion Fields


	private abstract class ATableData
	{
		/// <summary>
		/// Stamp for one registry table, kept in the non-generic base so the registry can hold
		/// tables of different record types in one dictionary.
		/// </summary>
		public DateTime m_DefTableDate;
	}
	/// <summary>
	/// One registry table: the records of a single IDataBaseDef type keyed by Id, plus the
	/// inherited load stamp.
	/// </summary>
	private class CTableData<DefineClass> : ATableData
		where DefineClass : IDataBaseDef
	{
		/// <summary>
		/// Created empty with the wrapper, so a registered type always has a usable dictionary even
		/// before its first Setup call.
		/// </summary>
		public Dictionary<int, DefineClass> m_DefTable = new Dictionary<int, DefineClass>();
	}
	/// <summary>
	/// Maps a record Type to its CTableData so one set of generic methods can serve any registered
	/// record type.
	/// </summary>
	private class CDataBaseDictionary
	{
		private Dictionary<Type, ATableData> m_Dictionary = new Dictionary<Type, ATableData>();

		/// <summary>
		/// Returns null for an unregistered type instead of throwing as the plain Dictionary
		/// indexer would.
		/// </summary>
		public ATableData this[Type key]
		{
			get
			{
				return m_Dictionary.ContainsKey(key) == false ? null : m_Dictionary[key];
			}
		}

		/// <summary>
		/// Registers a type by storing a fresh, empty table under typeof(DefineClass); calling it
		/// again for the same type replaces the table and drops its records.
		/// </summary>
		public void Init<DefineClass>()
			where DefineClass : IDataBaseDef
		{
			m_Dictionary[typeof(DefineClass)] = new CTableData<DefineClass>();
		}

		/// <summary>
		/// Returns null when DefineClass was never registered, which every generic caller treats as
		/// nothing to do or a default result.
		/// </summary>
		public CTableData<DefineClass> GetTableData<DefineClass>()
			where DefineClass : IDataBaseDef
		{
			ATableData retval = this[typeof(DefineClass)];
			// The cast cannot fail, because Init is the only writer and always stores a
			// CTableData<T> under typeof(T).
			return retval == null ? null : (CTableData<DefineClass>)retval;
		}
	}

	//-----------------------------
	#endregion About table data

	public static CDataBase Instance
	{
		// Resolved through CResourceManager on every access; this class keeps no static instance
		// of its own, so a new CDataBase is not reachable here until CResourceManager.Instance.DB
		// returns it.
		get { return CResourceManager.Instance.DB; }
	}

	/// <summary>
	/// Rating bands read by SetCurrentRankRatingData; this class never assigns it, so a caller must
	/// set it before that method runs.
	/// </summary>
	public List<PBDispatchResp.RankRatingData> RankRatingDataList { get; set; }

	//--------------------------------------------------
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CDataBase()
	{
		//キャラクター
		m_CharacterDefTable = new Dictionary<int, CCharacterDef>();
 	
		//武器
		m_WeaponDefTable = new Dictionary<int, CWeaponDef>();
 	
		//フィールドオブジェクト
		m_FieldObjDefTable = new Dictionary<int, CFieldObjectDef>();
 	
		//服
		m_ClothesDefTable = new Dictionary<int, CClothesDef>();
 	
		//素材
		m_MaterialDefTable = new Dictionary<int, CMaterialDef>();
 	
		//ガチャ
		m_GachaDefTable = new Dictionary<int, CGachaDef>();
 	
		//アイテム合成
		m_SynthRecipeDefTable = new Dictionary<int, CSynthesisRecipeDef>();
 	
		//ブースト系アイテム
		m_BoostItemDefTable = new Dictionary<int, CBoostItemDef>();

		//チップ
		m_ChipDefTable = new Dictionary<int, CChipDef>();
 	
		//チャットメッセージ
		m_ChatMessageDefTable = new Dictionary<int, CChatMessageDef>();
 	
		//受信箱メッセージ
		m_ReceiveBoxMsgDefTable = new Dictionary<int, CReceiveBoxMessageDef>();
 	
		//ベースマップ
		m_BaseMapDefTable = new Dictionary<int, CBaseMapDef>();
 	
		//上昇系
		m_LimitIncDefTable = new Dictionary<int, CLimitIncreaserDef>();
 	
		//ショップアイテム
		m_ShopItemDefTable = new Dictionary<int, CShopItemDef>();
 	
		//Bot
		m_BotDefTable = new Dictionary<int, CBotDef>();
 	
		//ゲームルール
		m_GameRuleDefTable = new Dictionary<int, CGameRuleDef>();
 	
		//サウンドアップデート
		m_SoundUpdateDefTable = new Dictionary<int, CSoundUpdateDef>();
 	
		//武器強化
		m_WeaponReinforceDefTable = new Dictionary<int, CWeaponReinforceDef>();
	
		//ガチャ券
		m_GachaTicketDefTable = new Dictionary<int, CGachaTicketDef>();
	
		//ミッション
		m_MissionDefTable = new Dictionary<int, CMissionDef>();
 	
		//ミッション報酬
		m_MissionRewardDefTable = new Dictionary<int, CMissionRewardDef>();

		//ゲーム設定
		m_GameSettingsTable = new Dictionary<int, CSO_GameSettings>();

		// Every typed table above is created empty here, so Get calls before setup return null
		// rather than throwing.
		m_DataBaseTable = new CDataBaseDictionary();

		// Only these three types are registered; for any other IDataBaseDef type the generic
		// methods return a default or do nothing.
		m_DataBaseTable.Init<CStoryDef>();
		m_DataBaseTable.Init<CRankDef>();
		m_DataBaseTable.Init<GachaRarityMotionChance>();
	}

	#region CPlayerLevelDef.CLevelData
	//--------------------------------------------------
	/// <summary>
	/// プレイヤー経験値からユーザーLvの判定
	/// </summary>
	public int CalcUserLevel(ulong i_Exp)
	{
		// Without a player level definition the user is reported as level 0.
		IPlayerLevelDef cPlayerLevelDef = GetPlayerLevelDef();
		if (cPlayerLevelDef == null){
			return 0;
		}
		// Starts at the top level, which is returned when the experience reaches every threshold.
		int nMaxLv = cPlayerLevelDef.MaxLevel;
		int nRetLv = nMaxLv;
		// Level data i holds the experience needed to leave level i; with thresholds 100, 300, 600
		// and MaxLevel 3, exp 50 gives 0, exp 150 gives 1 and exp 700 gives 3.
		for (int i = 0; i < nMaxLv; i++){
			IPlayerLevelData cLvData = cPlayerLevelDef.GetLevelData(i);
			if (cLvData == null){
				return 0;
			}
			// The first threshold the experience has not reached yet fixes the level, so the
			// thresholds must rise with i for this scan to make sense.
			if (i_Exp < cLvData.NecessaryExp){
				nRetLv = i;
				break;
			}
		}
		// A missing level entry met before a match returns 0 early instead of this result.
		return nRetLv;
	}

	//--------------------------------------------------
	/// <summary>
	/// 次Lvに必要になる経験値
	/// </summary>
	public ulong CalcNextLevelExp(int lv)
	{
		// Returns ulong.MaxValue, meaning no further level can be reached, when there is no level
		// definition.
		IPlayerLevelDef cPlayerLevelDef = GetPlayerLevelDef();
		if (cPlayerLevelDef == null){
			return ulong.MaxValue;
		}
		// With MaxLevel 3, lv 0 gives 100 and lv 1 gives 300 for thresholds 100, 300, 600, while
		// lv 2 or above gives ulong.MaxValue.
		if (lv >= cPlayerLevelDef.MaxLevel - 1){
			return ulong.MaxValue;
		}
		// Assumes lv is not negative and that the entry exists, since the result of GetLevelData
		// is read without a null check.
		return cPlayerLevelDef.GetLevelData(lv).NecessaryExp;
	}

	//--------------------------------------------------
	/// <summary>
	/// 経験値%の判定
	/// </summary>
	public float CalcLevelRatio(ulong i_Exp)
	{
		// Defaults to 1, a full bar, for every case that cannot be computed below.
		float fRatio = 1f;
		int nLv = 0;
		// The level found here picks the threshold pair between which the progress is measured.
		nLv = CalcUserLevel(i_Exp);
		IPlayerLevelDef cPlayerLevelDef = GetPlayerLevelDef();
		if (cPlayerLevelDef == null){
			return fRatio;
		}
		// A null entry, for example at a level index the definition does not hold, leaves the
		// ratio at 1.
		IPlayerLevelData current = cPlayerLevelDef.GetLevelData(nLv);
		if (current == null){
			return fRatio;
		}
		// A zero threshold would divide by zero in the level 0 formula, so it returns 1 instead.
		if (current.NecessaryExp == 0){
			return fRatio;
		}
		// Level 0 has no lower threshold, so progress is measured from zero: exp 50 against a
		// threshold of 100 gives 0.5.
		if (nLv == 0){
			fRatio = (float) i_Exp / current.NecessaryExp;
		}
		else{
			// For higher levels the previous entry gives the level's starting experience.
			IPlayerLevelData previous = cPlayerLevelDef.GetLevelData(nLv - 1);
			if (previous == null)
			{
				return fRatio;
			}
			// CalcUserLevel picked nLv so that the previous threshold is at most i_Exp, which
			// keeps the unsigned subtraction from wrapping; with thresholds 100 and 300, exp 150
			// gives 50 / 200 = 0.25.
			fRatio = (float) (i_Exp - previous.NecessaryExp) / (current.NecessaryExp - previous.NecessaryExp);
		}
		return fRatio;
	}

	//--------------------------------------------------
	/// <summary>
	/// 経験値%の判定
	/// </summary>
	public float CalcLevelRatioF(float f_Exp)
	{
		// Same computation as CalcLevelRatio but keeps the fractional part of the experience in
		// the ratio.
		float fRatio = 1f;
		int nLv = 0;
		IPlayerLevelDef cPlayerLevelDef = GetPlayerLevelDef();
		if (cPlayerLevelDef == null){
			return fRatio;
		}
		// The level is chosen from the floored experience, so 150.5 is treated as 150 when
		// choosing level 1.
		nLv = CalcUserLevel((ulong)Mathf.FloorToInt(f_Exp));
		IPlayerLevelData current = cPlayerLevelDef.GetLevelData(nLv);
		if (current == null){
			return fRatio;
		}
		if (current.NecessaryExp == 0)
		{
			return fRatio;
		}
		if (nLv == 0)
		{
			// Level 0 uses the raw float, so 50.5 against a threshold of 100 gives 0.505.
			fRatio = f_Exp / current.NecessaryExp;
		}
		else
		{
			IPlayerLevelData previous = cPlayerLevelDef.GetLevelData(nLv - 1);
			if (previous == null)
			{
				return fRatio;
			}
			// With thresholds 100 and 300, 150.5 gives 50.5 / 200 = 0.2525.
			fRatio = (f_Exp - previous.NecessaryExp) / (current.NecessaryExp - previous.NecessaryExp);
		}
		return fRatio;
	}

	//--------------------------------------------------
	/// <summary>
	/// 現在のLvの必要な経験値の判定
	/// </summary>
	public ulong CalcLevelExp(int i_Lv)
	{
		// Level 0 starts at zero experience.
		if (i_Lv == 0) {
			return 0;
		}

		// Levels at or above MaxLevel are clamped to the top level; this method reads
		// GetPlayerLevelDef without a null check, so the player level definition must be loaded
		// first.
		if (i_Lv >= GetPlayerLevelDef().MaxLevel) {
			i_Lv = GetPlayerLevelDef().MaxLevel - 1;
		}
		
		// Entry lv-1 is the experience at which level lv begins; with thresholds 100, 300, 600, lv
		// 2 gives 300, and lv 5 with MaxLevel 3 is clamped to 2 and also gives 300.
		IPlayerLevelData lvData = GetPlayerLevelDef().GetLevelData(i_Lv - 1);
		return lvData.NecessaryExp;
	}
	#endregion CPlayerLevelDef.CLevelData

	#region キャラクター定義
	//--------------------------------------------------
	/// <summary>
	/// キャラクター定義テーブルの登録日時
	/// </summary>
	public DateTime CharacterDefTableDate
	{
		// Stamp of the last SetupCharacterDefTableBySOList call; Overwrite leaves it unchanged.
		get{ return m_CharacterDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// キャラクター定義テーブルの更新
	/// </summary>
	public void SetupCharacterDefTableBySOList( CSO_CharacterDef[] i_aDefList, DateTime i_Date )
	{
		// The date is recorded before the table is rebuilt, even if the rebuild stops on an
		// exception part way through.
		m_CharacterDefTableDate = i_Date;
		// Clearing first makes the call a full replacement, so ids missing from the new list
		// disappear.
		m_CharacterDefTable.Clear();
		// i_aDefList must not be null here, since foreach over a null array throws
		// NullReferenceException.
		foreach( CSO_CharacterDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}	
			// Dictionary.Add throws ArgumentException on a repeated id, so the list must not hold
			// two records with the same id; most other tables share this rule.
			m_CharacterDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// キャラクター定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachCharacterDef( Func<ICharacterDef, bool> i_Callback )
	{
		// A null callback does nothing; otherwise records are visited in the dictionary's
		// enumeration order and the walk stops at the first false.
		if (i_Callback == null) return;
		// The callback must not add or remove records in this table, since changing a Dictionary
		// while enumerating its Values throws InvalidOperationException.
		foreach( ICharacterDef cDef in m_CharacterDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
		
	//--------------------------------------------------
	/// <summary>
	/// キャラクター定義の取得
	/// </summary>
	public ICharacterDef GetCharacterDef( int i_Id )
	{
		CCharacterDef cDef;
		// A missing id gives null without logging; the clothes, base map and mission lookups are
		// the ones that log an error.
		if( m_CharacterDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}

	//--------------------------------------------------
	/// <summary>
	/// キャラタイプからキャラIdを取得.
	/// </summary>
	public int CharacterTypeToId( ECharacter i_eType )
	{
		// 探す
		foreach( KeyValuePair<int, CCharacterDef> item in m_CharacterDefTable ){
			// Linear scan that returns the first matching id in enumeration order, so if two
			// characters share a type the one enumerated first wins.
			if( item.Value.CharaType == i_eType ){
				return item.Key;
			}
		}
		// Zero means no character of that type is loaded.
		return 0;
	}

	/// <summary>
	/// キャラIdからキャラタイプへ
	/// </summary>
	public ECharacter ChatacterIdToType( int i_CharaID )
	{
		// Unknown is returned whenever the record is not accepted below.
		ECharacter retid = ECharacter.Unknown;
		ICharacterDef cDef = GetCharacterDef( i_CharaID );
		// The type comes from the record only when the CheckValid extension accepts the looked-up
		// value, which may be null for an unknown id.
		if( cDef.CheckValid() ){
			retid = cDef.CharaType;
		}
		return retid;	
	}
	#endregion キャラクター定義
	
	
	#region 武器定義
	//--------------------------------------------------
	/// <summary>
	/// 武器定義テーブルの登録日時
	/// </summary>
	public DateTime WeaponDefTableDate
	{
		get{ return m_WeaponDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 武器定義テーブルの更新
	/// </summary>
	public void SetupWeaponDefTableBySOList( CSO_WeaponDef[] i_aDefList, DateTime i_Date )
	{
		// Same replace-all loading as the character table: date first, then clear, then add each
		// non-null record by id.
		m_WeaponDefTableDate = i_Date;
		m_WeaponDefTable.Clear();
		foreach( CSO_WeaponDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_WeaponDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 武器定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachWeaponDef( Func<IWeaponDef, bool> i_Callback )
	{
		// A null callback does nothing; a false return stops the walk.
		if (i_Callback == null) return;
		foreach( IWeaponDef cDef in m_WeaponDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}

	//--------------------------------------------------
	/// <summary>
	/// 使える武器定義だけを取り出してて返す
	/// </summary>
	public void ForEachEquippableWeaponDef(Func<IWeaponDef, bool> i_Callback)
	{
		if (i_Callback == null) return;
		// Applies the same stop-on-false rule as ForEachWeaponDef but filters by weapon type
		// before the callback sees a record.
		foreach (IWeaponDef cDef in m_WeaponDefTable.Values) {
			// Unknown, hand grenade and "Etc" weapons are never offered as equippable.
			if (cDef.WeaponType == EWeaponType.Unknown || cDef.WeaponType == EWeaponType.HandGrenade || cDef.WeaponType == EWeaponType.Etc) {
				continue;
			}
			if (i_Callback(cDef) == false) {
				return;
			}
		}
	}

	//--------------------------------------------------
	/// <summary>
	/// 武器定義の取得
	/// </summary>
	public IWeaponDef GetWeaponDef( int i_Id )
	{
		CWeaponDef cDef;
		// Missing ids give null without logging.
		if( m_WeaponDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion 武器定義
	
	
	#region フィールドオブジェクト定義
	//--------------------------------------------------
	/// <summary>
	/// フィールドオブジェクト定義テーブルの登録日時
	/// </summary>
	public DateTime FieldObjectDefTableDate
	{
		get{ return m_FieldObjDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// フィールドオブジェクト定義テーブルの更新
	/// </summary>
	public void SetupFieldObjectDefTableBySOList( CSO_FieldObjectDef[] i_aDefList, DateTime i_Date )
	{
		// Loads like the other tables except that a repeated id is reported and skipped instead of
		// throwing.
		m_FieldObjDefTableDate = i_Date;
		m_FieldObjDefTable.Clear();
		foreach( CSO_FieldObjectDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			CFieldObjectDef cConflict;
			// The first record with a given id is kept, and the warning names both records so the
			// conflict can be found in the data.
			if(m_FieldObjDefTable.TryGetValue( cSO.m_Def.id, out cConflict )){
				Debug.LogWarning("FieldObjectDef ID conflict!! ID=" + cSO.m_Def.id + " [" + cSO.m_Def.name + "]-[" + cConflict.name + "]");
				continue;
			}
			m_FieldObjDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// フィールドオブジェクト定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachFieldObjectDef( Func<IFieldObjectDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( IFieldObjectDef cDef in m_FieldObjDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// フィールドオブジェクト定義から指定するものだけ
	/// </summary>
	public void ForEachPlacableFieldObjectDef( Func<IFieldObjectDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		// Iterates the concrete type so the static IsUserPlacableType check can read each record's
		// FieldObjType.
		foreach( CFieldObjectDef cDef in m_FieldObjDefTable.Values ){
			// ルール設定に使わないオブジェとかは排除
			if( !CFieldObjectDef.IsUserPlacableType( cDef.FieldObjType ) )
			{
				continue;
			}
			// Only records that pass the placement filter reach the callback, and a false return
			// stops the walk.
			if(  i_Callback( cDef ) == false ){
				return;
			}
		}
	}

	//--------------------------------------------------
	/// <summary>
	/// フィールドオブジェクト定義の取得
	/// </summary>
	public IFieldObjectDef GetFieldObjectDef( int i_Id )
	{
		CFieldObjectDef cDef;
		if( m_FieldObjDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}

	//--------------------------------------------------
	/// <summary>
	/// フィールドオブジェクトタイプの名前
	/// </summary>
	public string GetFieldObjectTypeName( EFieldObjectType i_eType )
	{
		// Maps each listed field object type to a fixed Japanese display label.
		switch(i_eType){
		case EFieldObjectType.Unknown:		return "不明";
		case EFieldObjectType.SupplyBox:	return "補給BOX";
		case EFieldObjectType.Radar:		return "レーダー";
		case EFieldObjectType.LowCover:		return "カバーOBJ";
		case EFieldObjectType.HighCover:	return "壁";
		case EFieldObjectType.Height:		return "高台";
		case EFieldObjectType.Jammer:		return "ジャマー";
		case EFieldObjectType.Decoy:		return "デコイ";
		case EFieldObjectType.StandardTurret:		return "標準タレット";
		case EFieldObjectType.LockonTurret:		return "ロックオンタレット";
		case EFieldObjectType.Mortar:		return "迫撃砲";
		case EFieldObjectType.Trophy:		return "トロフィー";
		case EFieldObjectType.Trap:			return "トラップ";
		case EFieldObjectType.SpawnPoint:	return "スポーンポイント";
		case EFieldObjectType.Headquarters: return "拠点";
		case EFieldObjectType.Battery: return "バッテリー";
		// Any value not listed, including values added to EFieldObjectType later, gets an empty
		// string.
		default:							return string.Empty;
		}
	}
	#endregion フィールドオブジェクト定義
	
	
	#region 服定義
	//--------------------------------------------------
	/// <summary>
	/// 服定義テーブルの登録日時
	/// </summary>
	public DateTime ClothesDefTableDate
	{
		get{ return m_ClothesDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 服定義テーブルの更新
	/// </summary>
	public void SetupClothesDefTableBySOList( CSO_ClothesDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_ClothesDefTableDate = i_Date;
		m_ClothesDefTable.Clear();
		foreach( CSO_ClothesDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_ClothesDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 服定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachClothesDef( Func<IClothesDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( IClothesDef cDef in m_ClothesDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}

	//--------------------------------------------------
	/// <summary>
	/// 装備が正しいか判定
	/// </summary>
	public bool CheckEquipment(int inCharaType, IClothesDef inClothes)
	{
		// Looks up the character record for the given type; it is read only in the sex-based
		// branches below.
		ICharacterDef charaDef = GetCharacterDef(CharacterTypeToId((ECharacter)inCharaType));
		// A character-only costume is accepted only for its own character and never falls through
		// to the sex checks.
		if (inClothes.CostumeCategory == EForClothes.CHARACTER)
		{
			// An IsToshiaki costume is refused for PC_Toshiaki even when it names that character
			// as its wearer.
			if (inCharaType == (int)ECharacter.PC_Toshiaki && inClothes.IsToshiaki == true)
			{
				return false;
			}
			else if (inCharaType == (int)inClothes.EquippableChara)
			{
				return true;
			}
		}
		else if (inClothes.CostumeCategory == EForClothes.ALL)
		{
			// Costumes for everyone are accepted for any character.
			return true;
		}
		else if (charaDef.Sex == ESex.Female && inClothes.CostumeCategory == EForClothes.WOMAN)
		{
			// Female characters accept costumes in the WOMAN category and male characters accept
			// the MAN category.
			return true;
		}
		else if (charaDef.Sex == ESex.Male && inClothes.CostumeCategory == EForClothes.MAN)
		{
			return true;
		}
		// Every other combination, including a character-only costume for another character, is
		// refused.
		return false;
	}

	//--------------------------------------------------
	/// <summary>
	/// 特定キャラクターが装備できる服だけ走査 falseを返すと処理終了
	/// </summary>
	public void ForEachEquippableClothesDef( Func<IClothesDef, bool> i_Callback, ECharacter i_eCharacter )
	{
		if (i_Callback == null) return;
		// The character type is turned into an id and then into its record; if none is loaded the
		// callback is never called.
		ICharacterDef player = GetCharacterDef( CharacterTypeToId( i_eCharacter ) );
		if( player == null ){
			return;
		}
		
		// Each record is dropped by the first filter it fails, and anything passing all four
		// filters reaches the callback.
		foreach( CClothesDef cDef in m_ClothesDefTable.Values ){
			// 服がキャラ専用かつ、キャラ専用であるキャラクターと一致してない
			if( cDef.CostumeCategory == EForClothes.CHARACTER && cDef.EquippableChara != i_eCharacter ){
				continue;
			}
			
			// プレイヤーがMANかつ服がWOMAN
			if( player.Sex == ESex.Male && cDef.CostumeCategory == EForClothes.WOMAN ){
				continue;
			}
			
			// プレイヤーがWOMANかつ服がMAN
			if( player.Sex == ESex.Female && cDef.CostumeCategory == EForClothes.MAN ){
				continue;
			}
			
			// The IsToshiaki check runs for every category here, not only for character-only
			// costumes.
			if( cDef.IsToshiaki && i_eCharacter == ECharacter.PC_Toshiaki ) {
				continue;
			}

			// A false return stops the walk and skips the rest of the clothes.
			if( i_Callback( cDef ) == false ){
				return;
			}
		}
	}

	//--------------------------------------------------
	/// <summary>
	/// 服定義の取得
	/// </summary>
	public IClothesDef GetClothesDef( int i_Id )
	{
		CClothesDef cDef;
		if( m_ClothesDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		// A missing id is logged with its decimal form, its PBStrBase.GetHex form and the current
		// table size, then null is returned.
		Debug.LogError( "CDataBase cannot find ClothesDef for ID: "+i_Id+" "+ PBStrBase.GetHex( i_Id )+ " ( size: "+ m_ClothesDefTable.Count +" )" );
		return null;
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 服定義のリストを取得
	/// [!] 装着禁止設定を考慮しません
	/// </summary>
	public List<IClothesDef> CreateClothedDefListByIdList(List<int> i_IdList, bool i_bCheckConflict = true)
	{
		// The result list is always returned, empty when i_IdList is null or no id resolves.
		List<IClothesDef> cRetList = new List<IClothesDef>();
		if (i_IdList != null) {
			foreach (int nId in i_IdList) {
				// Ids that do not resolve are logged by GetClothesDef and skipped.
				IClothesDef cDef = GetClothesDef(nId);
				if (cDef == null) { continue; }
				
				// 登録済みなら処理しない、ダブって入ってることがたまにあるっぽい（）
				if (cRetList.Contains(cDef)) {
					continue;
				}

				//***装着場所が重複したら追加しない
				if (i_bCheckConflict) {
					foreach (IClothesDef cCheck in cRetList) {
						// ClothesPosition is tested as bit flags; positions 0b0011 and 0b0010
						// share bit 0b0010, so the later item is dropped and the earlier id in the
						// list wins the slot.
						if ((cCheck.ClothesPosition & cDef.ClothesPosition) != 0) {
							cDef = null;
							break;
						}
					}

					if (cDef == null) {
						continue;
					}
				}
				// With i_bCheckConflict false, items with overlapping positions are all added.
				cRetList.Add(cDef);
			}
		}
		// The result keeps the input order of the accepted ids.
		return cRetList;
	}

	//--------------------------------------------------
	/// <summary>
	/// 服定義のクロースセットを取得
	/// </summary>
	public CClothesSet CreateClothesSetByIdList( List<int> i_IdList )
	{
		// Unlike CreateClothedDefListByIdList, this skips neither repeated ids nor slot conflicts;
		// how a second def for a slot is handled is left to CClothesSet.SetDef.
		CClothesSet cRetSet = new CClothesSet(); 
		if( i_IdList != null ){
			foreach( int nId in i_IdList ){
				IClothesDef cDef = GetClothesDef( nId );
				if( cDef == null ) { continue; }
				// Ids that do not resolve are logged by GetClothesDef and skipped.
				cRetSet.SetDef(cDef);
			}
		}
		return cRetSet; 
	}
	
	#endregion 服定義
	
	
	#region 素材定義
	//--------------------------------------------------
	/// <summary>
	/// 素材定義テーブルの登録日時
	/// </summary>
	public DateTime MaterialDefTableDate
	{
		get{ return m_MaterialDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 素材定義テーブルの更新
	/// </summary>
	public void SetupMaterialDefTableBySOList( CSO_MaterialDef[] i_aDefList, DateTime i_Date )
	{
		m_MaterialDefTableDate = i_Date;
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_MaterialDefTable.Clear();
		foreach( CSO_MaterialDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_MaterialDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 素材定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachMaterialDef( Func<IMaterialDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( IMaterialDef cDef in m_MaterialDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 素材定義の取得
	/// </summary>
	public IMaterialDef GetMaterialDef( int i_Id )
	{
		CMaterialDef cDef;
		if( m_MaterialDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion 素材定義
	
	
	#region ガチャ定義
	//--------------------------------------------------
	/// <summary>
	/// ガチャ定義テーブルの登録日時
	/// </summary>
	public DateTime GachaDefTableDate
	{
		get{ return m_GachaDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ガチャ定義テーブルの更新
	/// </summary>
	public void SetupGachaDefTableBySOList( CSO_GachaDef[] i_aDefList, DateTime i_Date )
	{
		m_GachaDefTableDate = i_Date;
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_GachaDefTable.Clear();
		foreach( CSO_GachaDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_GachaDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ガチャ定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachGachaDef( Func<IGachaDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( IGachaDef cDef in m_GachaDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ガチャ定義の取得
	/// </summary>
	public IGachaDef GetGachaDef( int i_Id )
	{
		CGachaDef cDef;
		if( m_GachaDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion ガチャ定義
	
	
	#region アイテム合成
	//--------------------------------------------------
	/// <summary>
	/// アイテム合成定義テーブルの登録日時
	/// </summary>
	public DateTime SynthesisRecipeDefTableDate
	{
		get{ return m_SynthRecipeDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// アイテム合成定義テーブルの更新
	/// </summary>
	public void SetupSynthesisRecipeDefTableBySOList( CSO_SynthesisRecipeDef[] i_aDefList, DateTime i_Date )
	{
		m_SynthRecipeDefTableDate = i_Date;
		// Replace-all loading; each recipe is normalized before it becomes visible to lookups.
		m_SynthRecipeDefTable.Clear();
		foreach( CSO_SynthesisRecipeDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			// NormalizeResultProbability runs only on this path, so a recipe added later through
			// Overwrite goes in exactly as given.
			cSO.m_Def.NormalizeResultProbability();
			m_SynthRecipeDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// アイテム合成定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachSynthesisRecipeDef( Func<ISynthesisRecipeDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( ISynthesisRecipeDef cDef in m_SynthRecipeDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// アイテム合成定義の取得
	/// </summary>
	public ISynthesisRecipeDef GetSynthesisRecipeDef( int i_Id )
	{
		CSynthesisRecipeDef cDef;
		if( m_SynthRecipeDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion アイテム合成
	
	
	#region ブーストアイテム定義
	//--------------------------------------------------
	/// <summary>
	/// ブーストアイテム定義テーブルの登録日時
	/// </summary>
	public DateTime BoostItemDefTableDate
	{
		get{ return m_BoostItemDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ブーストアイテム定義テーブルの更新
	/// </summary>
	public void SetupBoostItemDefTableBySOList( CSO_BoostItemDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_BoostItemDefTableDate = i_Date;
		m_BoostItemDefTable.Clear();
		foreach( CSO_BoostItemDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_BoostItemDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ブーストアイテム定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachBoostItemDef( Func<IBoostItemDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( IBoostItemDef cDef in m_BoostItemDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ブーストアイテム定義の取得
	/// </summary>
	public IBoostItemDef GetBoostItemDef( int i_Id )
	{
		CBoostItemDef cDef;
		if( m_BoostItemDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion ブーストアイテム定義
	
	
	#region チップ定義
	//--------------------------------------------------
	/// <summary>
	/// チップ定義テーブルの登録日時
	/// </summary>
	public DateTime ChipDefTableDate
	{
		get{ return m_ChipDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// チップ定義テーブルの更新
	/// </summary>
	public void SetupChipDefTableBySOList( CSO_ChipDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_ChipDefTableDate = i_Date;
		m_ChipDefTable.Clear();
		foreach( CSO_ChipDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_ChipDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// チップ定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachChipDef( Func<IChipDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( IChipDef cDef in m_ChipDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// チップ定義の取得
	/// </summary>
	public IChipDef GetChipDef( int i_Id )
	{
		CChipDef cDef;
		if( m_ChipDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion チップ定義
	
	
	#region チャットメッセージ
	//--------------------------------------------------
	/// <summary>
	/// チャットメッセージ定義テーブルの登録日時
	/// </summary>
	public DateTime ChatMessageDefTableDate
	{
		get{ return m_ChatMessageDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// チャットメッセージ定義テーブルの更新
	/// </summary>
	public void SetupChatMessageDefTableBySOList( CSO_ChatMessageDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_ChatMessageDefTableDate = i_Date;
		m_ChatMessageDefTable.Clear();
		foreach( CSO_ChatMessageDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_ChatMessageDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// チャットメッセージ定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachChatMessageDef( Func<IChatMessageDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( IChatMessageDef cDef in m_ChatMessageDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// チャットメッセージ定義の取得
	/// </summary>
	public IChatMessageDef GetChatMessageDef( int i_Id )
	{
		CChatMessageDef cDef;
		if( m_ChatMessageDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion チャットメッセージ
	
	
	#region ベースマップ定義
	//--------------------------------------------------
	/// <summary>
	/// ベースマップ定義テーブルの登録日時
	/// </summary>
	public DateTime BaseMapDefTableDate
	{
		get{ return m_BaseMapDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ベースマップ定義テーブルの更新
	/// </summary>
	public void SetupBaseMapDefTableBySOList( CSO_BaseMapDef[] i_aDefList, DateTime i_Date )
	{
		m_BaseMapDefTableDate = i_Date;
		m_BaseMapDefTable.Clear();
		foreach( CSO_BaseMapDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			// A repeated base map id is skipped without a warning, keeping the first record in
			// list order.
			if( !m_BaseMapDefTable.ContainsKey(cSO.m_Def.id) ){
				m_BaseMapDefTable.Add( cSO.m_Def.id, cSO.m_Def );
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ベースマップ定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachBaseMapDef( Func<IBaseMapDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( IBaseMapDef cDef in m_BaseMapDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ベースマップ定義の取得
	/// </summary>
	public IBaseMapDef GetBaseMapDef( int i_Id )
	{
		CBaseMapDef cDef;
		if( m_BaseMapDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		
		// Unlike most lookups here, a missing base map is logged as an error before null is
		// returned.
		Debug.LogError( "Could not find BaseMapDef ID: "+i_Id );
		return null;
	}
	#endregion ベースマップ定義
	
	
	#region 受信箱メッセージ
	//--------------------------------------------------
	/// <summary>
	/// 受信箱メッセージ定義テーブルの登録日時
	/// </summary>
	public DateTime ReceiveBoxMessageDefTable
	{
		// Despite its name, this returns the receive box table's load stamp, like the other *Date
		// properties.
		get{ return m_ReceiveBoxMsgDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 受信箱メッセージ定義テーブルの更新
	/// </summary>
	public void SetupReceiveBoxMessageDefTableBySOList( CSO_ReceiveBoxMessageDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_ReceiveBoxMsgDefTableDate = i_Date;
		m_ReceiveBoxMsgDefTable.Clear();
		foreach( CSO_ReceiveBoxMessageDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_ReceiveBoxMsgDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 受信箱メッセージ定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachReceiveBoxMessageDef( Func<IReceiveBoxMessageDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( IReceiveBoxMessageDef cDef in m_ReceiveBoxMsgDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 受信箱メッセージ定義の取得
	/// </summary>
	public IReceiveBoxMessageDef GetReceiveBoxMessageDef( int i_Id )
	{
		CReceiveBoxMessageDef cDef;
		if( m_ReceiveBoxMsgDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion 受信箱メッセージ
	
	
	#region 上昇系定義
	//--------------------------------------------------
	/// <summary>
	/// 上昇系定義テーブルの登録日時
	/// </summary>
	public DateTime LimitIncreaserDefTableDate
	{
		get{ return m_LimitIncDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 上昇系定義テーブルの更新
	/// </summary>
	public void SetupLimitIncreaserDefTableBySOList( CSO_LimitIncreaserDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_LimitIncDefTableDate = i_Date;
		m_LimitIncDefTable.Clear();
		foreach( CSO_LimitIncreaserDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_LimitIncDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 上昇系定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachLimitIncreaserDef( Func<ILimitIncreaserDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( ILimitIncreaserDef cDef in m_LimitIncDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 上昇系定義の取得
	/// </summary>
	public ILimitIncreaserDef GetLimitIncreaserDef( int i_Id )
	{
		CLimitIncreaserDef cDef;
		if( m_LimitIncDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion 上昇系定義
	
	
	#region ショップアイテム定義
	//--------------------------------------------------
	/// <summary>
	/// ショップアイテム定義テーブルの登録日時
	/// </summary>
	public DateTime ShopItemDefTableDate
	{
		get{ return m_ShopItemDefTableDate; }
		// The only stamp property with a setter, so callers can change this table's date without
		// reloading its records.
		set{ m_ShopItemDefTableDate = value; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ショップアイテム定義テーブルの更新
	/// </summary>
	public void SetupShopItemDefTableBySOList( CSO_ShopItemDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_ShopItemDefTableDate = i_Date;
		m_ShopItemDefTable.Clear();
		foreach( CSO_ShopItemDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_ShopItemDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ショップアイテム定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachShopItemDef( Func<IShopItemDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( IShopItemDef cDef in m_ShopItemDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}

	
	//--------------------------------------------------
	/// <summary>
	/// ショップアイテム定義の取得
	/// </summary>
	public IShopItemDef GetShopItemDef( int i_Id )
	{
		CShopItemDef cDef;
		if( m_ShopItemDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion ショップアイテム定義
	
	
	#region Bot定義
	//--------------------------------------------------
	/// <summary>
	/// Bot定義テーブルの登録日時
	/// </summary>
	public DateTime BotDefTableDate
	{
		get{ return m_BotDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// Bot定義テーブルの更新
	/// </summary>
	public void SetupBotDefTableBySOList( CSO_BotDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_BotDefTableDate = i_Date;
		m_BotDefTable.Clear();
		foreach( CSO_BotDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_BotDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// Bot定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachBotDef( Func<IBotDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( IBotDef cDef in m_BotDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// Bot定義の取得
	/// </summary>
	public IBotDef GetBotDef( int i_Id )
	{
		CBotDef cDef;
		if( m_BotDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	
	//--------------------------------------------------
	/// <summary>
	/// Bot定義の取得
	/// </summary>
	public IBotDef GetBotDefRandom()
	{
		// An empty table gives null, which also ends every fallback path of the rule-based
		// overload.
		if( m_BotDefTable.Count == 0 ){
			return null;
		}
		
		// UnityEngine.Random.Range with int arguments excludes the upper bound, so the index is
		// always in 0..Count-1; ElementAt walks the dictionary to reach it.
		return m_BotDefTable.ElementAt(UnityEngine.Random.Range(0,m_BotDefTable.Count)).Value;
	}
	
	//--------------------------------------------------
	/// <summary>
	/// Bot定義の取得
	/// </summary>
	public IBotDef GetBotDefRandom(IGameRuleDef i_RuleDef, int i_TeamId)
	{
		if( i_RuleDef == null ){
			return GetBotDefRandom();
		}
		// Falls back to any loaded bot when there is no rule, the team has no bot list, the picked
		// id is 0, or the picked id is not loaded.
		int nCount = i_RuleDef.GetBotDefCount(i_TeamId);
		if( nCount == 0 ){
			return GetBotDefRandom();
		}

		// Picks one entry of the team's bot list uniformly; with a count of 3 the index is 0, 1 or
		// 2.
		int nBotId = i_RuleDef.GetBotDefId(i_TeamId, UnityEngine.Random.Range(0, nCount));
		if( nBotId == 0 ){
			return GetBotDefRandom();
		}
		
		IBotDef cDef = GetBotDef(nBotId);
		if (cDef == null){
			return GetBotDefRandom();
		}
		return cDef;
	}
	#endregion Bot定義
	
	
	#region ゲームルール定義
	//--------------------------------------------------
	/// <summary>
	/// ゲームルール定義テーブルの登録日時
	/// </summary>
	public DateTime GameRuleDefTableDate
	{
		get{ return m_GameRuleDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ゲームルール定義テーブルの更新
	/// </summary>
	public void SetupGameRuleDefTableBySOList( CSO_GameRuleDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_GameRuleDefTableDate = i_Date;
		m_GameRuleDefTable.Clear();
		foreach( CSO_GameRuleDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_GameRuleDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ゲームルール定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachGameRuleDef( Func<IGameRuleDef, bool> i_Callback)
	{
		if (i_Callback == null) return;
		foreach( IGameRuleDef cDef in m_GameRuleDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ゲームルール定義の取得
	/// </summary>
	public IGameRuleDef GetGameRuleDef( int i_Id )
	{
		CGameRuleDef cDef;
		if( m_GameRuleDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}	
	
	//--------------------------------------------------
	/// <summary>
	/// ゲーム設定よりゲームルール定義を取得
	/// </summary>
	public IGameRuleDef GetGameRuleDefByGameSettings( CGameConfig.CGameSettings i_GameSettings )
	{
		// Returns null when no settings are given.
		if( i_GameSettings == null ){
			return null;
		}

		// ストーリー設定よりゲームルールを取得するかどうか
		IGameRuleDef cGameRuleDef = null;

		// A rule named by the story comes first; storyId values with no registered story give null
		// and move on to the next source.
		CStoryDef cStoryDef = this.GetDef<CStoryDef>( i_GameSettings.storyId );
		if( cStoryDef != null ){
			cGameRuleDef = GetGameRuleDef( cStoryDef.InGameSettings.GameRuleId );
		}

		// ゲーム設定よりゲームルールを取得するかどうか
		if( cGameRuleDef == null ){
			// Next comes the rule id stored in the settings themselves.
			cGameRuleDef = GetGameRuleDef( i_GameSettings.gameRuleId );
		}
		
		// カスタムゲーム設定からゲームルールを取得するかどうか
		if( cGameRuleDef == null ){
			// Last comes the custom rule carried by the settings, which may also be null.
			cGameRuleDef = i_GameSettings.customGameRuleDef;
		}	
		
		return cGameRuleDef;
	}
	
	/// <summary>
	/// Coopかどうか
	/// </summary>
	public bool IsCoopGame(int i_GameRuleId)
	{
		// A missing rule counts as not cooperative; the CheckNull extension decides what counts as
		// missing.
		IGameRuleDef cGameRuleDef = GetGameRuleDef( i_GameRuleId );
		if( cGameRuleDef.CheckNull() ){
			return false;
		}
		
		// Only the CoopStory play mode counts as cooperative.
		if( cGameRuleDef.GameRuleData.MultiPlayMode == EMultiPlayMode.CoopStory){
			return true;
		}
		return false;
	}
	/// <summary>
	/// ゲームルールIdの一覧を要求
	/// </summary>
	public List<int> GetGameRuleIDs(EMultiPlayMode i_GameMode)
	{
		List<int> retval = new List<int>();
		// The callback always returns true so every rule is checked; matching ids are collected in
		// enumeration order.
		ForEachGameRuleDef(
			def =>{
			if(def.GameRuleData.MultiPlayMode == i_GameMode){
					retval.Add(def.Id);
				}
				return true;
			}
		);
		return retval;
	}

	/// <summary>
	/// バトルかどうか
	/// </summary>
	public bool IsBattleGame(int i_GameRuleId)
	{
		// A missing rule counts as not a battle; only the TeamBattle play mode returns true.
		IGameRuleDef cGameRuleDef = GetGameRuleDef( i_GameRuleId );
		if( cGameRuleDef.CheckNull() ){
			return false;
		}
		
		if( cGameRuleDef.GameRuleData.MultiPlayMode == EMultiPlayMode.TeamBattle){
			return true;
		}
		return false;
	}

	#endregion ゲームルール定義
	
	
	#region サウンドアップデート定義
	//--------------------------------------------------
	/// <summary>
	/// サウンドアップデート定義テーブルの登録日時
	/// </summary>
	public DateTime SoundUpdateDefTableDate
	{
		get{ return m_SoundUpdateDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// サウンドアップデート定義テーブルの更新
	/// </summary>
	public void SetupSoundUpdateDefTableBySOList( CSO_SoundUpdateDef[] i_aDefList, DateTime i_Date )
	{
		m_SoundUpdateDefTableDate = i_Date;
		// The table is cleared before the null test, so a null list leaves it empty with the new
		// date.
		m_SoundUpdateDefTable.Clear();
		// The only typed Setup that tests its array before iterating it.
		if( i_aDefList.IsNull() )
		{
			return;
		}
		foreach( CSO_SoundUpdateDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			// Dictionary.Add throws on a repeated id, as in the other tables.
			m_SoundUpdateDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// サウンドアップデート定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachSoundUpdateDef( Func<ISoundUpdateDef, bool> i_Callback )
	{
		if (i_Callback == null) return;
		foreach( ISoundUpdateDef cDef in m_SoundUpdateDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	#endregion サウンドアップデート定義
	

	#region 武器のレアリティ強化定義
	//--------------------------------------------------
	/// <summary>
	/// 武器のレアリティ強化定義テーブルの登録日時
	/// </summary>
	public DateTime WeaponReinforceDefTableDate
	{
		get{ return m_WeaponReinforceDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 武器のレアリティ強化定義テーブルの更新
	/// </summary>
	public void SetupWeaponReinforceDefTableBySOList( CSO_WeaponReinforceDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_WeaponReinforceDefTableDate = i_Date;
		m_WeaponReinforceDefTable.Clear();
		foreach( CSO_WeaponReinforceDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_WeaponReinforceDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 武器のレアリティ強化定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachWeaponReinforceDef( Func<IWeaponReinforceDef, bool> i_Callback )
	{
		if( i_Callback == null ){
			return;
		}
		foreach( IWeaponReinforceDef cDef in m_WeaponReinforceDefTable.Values ){
			if( i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 武器のレアリティ強化定義の取得
	/// </summary>
	public IWeaponReinforceDef GetWeaponReinforceDef( int i_Id )
	{
		CWeaponReinforceDef cDef;
		if( m_WeaponReinforceDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion 武器のレアリティ強化定義

	
	#region ガチャ券定義
	//--------------------------------------------------
	/// <summary>
	/// ガチャ券定義テーブルの登録日時
	/// </summary>
	public DateTime GachaTicketDefTableDate
	{
		get{ return m_GachaTicketDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ガチャ券定義テーブルの更新
	/// </summary>
	public void SetupGachaTicketDefTableBySOList( CSO_GachaTicketDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_GachaTicketDefTableDate = i_Date;
		m_GachaTicketDefTable.Clear();
		foreach( CSO_GachaTicketDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_GachaTicketDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ガチャ券定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachGachaTicketDef( Func<IGachaTicketDef, bool> i_Callback)
	{
		if (i_Callback == null) return;
		foreach( IGachaTicketDef cDef in m_GachaTicketDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ガチャ券定義の取得
	/// </summary>
	public IGachaTicketDef GetGachaTicketDef( int i_Id )
	{
		CGachaTicketDef cDef;
		if( m_GachaTicketDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion ガチャ券定義
	
	
	#region ミッション定義
	//--------------------------------------------------
	/// <summary>
	/// ミッション定義テーブルの登録日時
	/// </summary>
	public DateTime MissionDefTableDate
	{
		get{ return m_MissionDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ミッション定義テーブルの更新
	/// </summary>
	public void SetupMissionDefTableBySOList( CSO_MissionDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_MissionDefTableDate = i_Date;
		m_MissionDefTable.Clear();
		foreach( CSO_MissionDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_MissionDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ミッション定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachMissionDef( Func<IMissionDef, bool> i_Callback)
	{
		if (i_Callback == null) return;
		foreach( IMissionDef cDef in m_MissionDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ミッション定義の取得
	/// </summary>
	public IMissionDef GetMissionDef( int i_Id )
	{
		CMissionDef cDef;
		if( m_MissionDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		
		// A missing mission is logged as an error before null is returned.
		Debug.LogError( "Could not find MissionDef for Id: "+i_Id );
		return null;
	}
	#endregion ミッション定義

	
	#region ミッション報酬定義
	//--------------------------------------------------
	/// <summary>
	/// ミッション報酬定義テーブルの登録日時
	/// </summary>
	public DateTime MissionRewardDefTableDate
	{
		get{ return m_MissionRewardDefTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ミッション報酬定義テーブルの更新
	/// </summary>
	public void SetupMissionRewardDefTableBySOList( CSO_MissionRewardDef[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading like the other tables, with Dictionary.Add throwing on a repeated
		// id.
		m_MissionRewardDefTableDate = i_Date;
		m_MissionRewardDefTable.Clear();
		foreach( CSO_MissionRewardDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_MissionRewardDefTable.Add( cSO.m_Def.id, cSO.m_Def );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ミッション報酬定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachMissionRewardDef( Func<IMissionRewardDef, bool> i_Callback)
	{
		if (i_Callback == null) return;
		foreach( IMissionRewardDef cDef in m_MissionRewardDefTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ミッション報酬定義の取得
	/// </summary>
	public IMissionRewardDef GetMissionRewardDef( int i_Id )
	{
		CMissionRewardDef cDef;
		if( m_MissionRewardDefTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion ミッション報酬定義


	#region ゲーム設定定義
	//--------------------------------------------------
	/// <summary>
	/// ゲーム設定定義テーブルの登録日時
	/// </summary>
	public DateTime GameSettingsTableDate
	{
		get{ return m_GameSettingsTableDate; }
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ゲーム設定定義テーブルの更新
	/// </summary>
	public void SetupGameSettingsTableBySOList( CSO_GameSettings[] i_aDefList, DateTime i_Date )
	{
		// Replace-all loading; entries are keyed by the wrapper's own id field rather than by an
		// inner record.
		m_GameSettingsTableDate = i_Date;
		m_GameSettingsTable.Clear();
		foreach( CSO_GameSettings cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_GameSettingsTable.Add( cSO.id, cSO );
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ゲーム設定定義リストの走査 falseを返すと処理終了
	/// </summary>
	public void ForEachGameSettings( Func<CSO_GameSettings, bool> i_Callback)
	{
		if (i_Callback == null) return;
		foreach( CSO_GameSettings cDef in m_GameSettingsTable.Values ){
			if(  i_Callback(cDef) == false ){
				return;
			}
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// ゲーム設定定義の取得
	/// </summary>
	public CSO_GameSettings GetGameSettings( int i_Id )
	{
		CSO_GameSettings cDef;
		if( m_GameSettingsTable.TryGetValue( i_Id, out cDef ) ){
			return cDef;
		}
		return null;
	}
	#endregion ゲーム設定定義


	#region 汎用パラメータ
	// CommonParametersDef
	public DateTime CommonParametersDefDate{
		get {
				return m_CommonParametersDefDate;
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 汎用パラメータテーブルの更新
	/// </summary>
	public void SetupCommonParametersDefTableBySOList( CSO_CommonParametersDef[] i_aDefList, DateTime i_Date )
	{
		// Nothing is cleared first: an empty or all-null list keeps the previous definition while
		// the date still changes.
		m_CommonParametersDefDate = i_Date;
		foreach( CSO_CommonParametersDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			// Each non-null element replaces the previous one, so the last non-null element in the
			// array is the one kept.
			m_CommonParametersDef = cSO.m_Def;
		}
	}

	//--------------------------------------------------
	/// <summary>
	/// 汎用パラメータの取得
	/// </summary>
	public ICommonParametersDef GetCommonParametersDef()
	{
		// Null until a Setup call or Overwrite supplies a value.
		return m_CommonParametersDef;
	}
	#endregion 汎用パラメータ


	#region プレイヤーレベル
	// PlayerLevelDef
	public DateTime PlayerLevelDefDate{
		get {
			return m_PlayerLevelDefDate;
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// プレイヤーレベルテーブルの更新
	/// </summary>
	public void SetupPlayerLevelDefTableBySOList( CSO_PlayerLevelDef[] i_aDefList, DateTime i_Date )
	{
		// Same rule as the common parameters: the last non-null element wins and the old value
		// survives an empty list.
		m_PlayerLevelDefDate = i_Date;
		foreach( CSO_PlayerLevelDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_PlayerLevelDef = cSO.m_Def;
		}
	}

	//--------------------------------------------------
	/// <summary>
	/// プレイヤーレベルの取得
	/// </summary>
	public IPlayerLevelDef GetPlayerLevelDef()
	{
		// The level helpers above read this; while it is null they report level 0, a ratio of 1 or
		// no next level, except CalcLevelExp, which needs it set.
		return m_PlayerLevelDef;
	}
	#endregion プレイヤーレベル


	#region 禁止用語
	// BannedWordDef
	public DateTime BannedWordDefDate{
		get {
			return m_BannedWordDefDate;
		}
	}
	
	//--------------------------------------------------
	/// <summary>
	/// 禁止用語テーブルの更新
	/// </summary>
	public void SetupBannedWordDefTableBySOList( CSO_BannedWordDef[] i_aDefList, DateTime i_Date )
	{
		// Same rule as the common parameters: the last non-null element wins and the old value
		// survives an empty list.
		m_BannedWordDefDate = i_Date;
		foreach( CSO_BannedWordDef cSO in i_aDefList ){
			if( cSO == null ){
				continue;
			}
			m_BannedWordDef = cSO.m_Def;
		}
	}

	//--------------------------------------------------
	/// <summary>
	/// 禁止用語の取得
	/// </summary>
	public IBannedWordDef GetBannedWordDef()
	{
		// Null until a Setup call or Overwrite supplies a value.
		return m_BannedWordDef;
	}
	#endregion 禁止用語


	#region Rank
	public string GetParamRank(EParamTypeForRank type, float value)
	{
		// データ設定ミスによっては同じ値が当てはまるかもしれないので
		// その時はランク値の値の大きい方
		CRankDef nowSelectRank = null;
		// Walks every rank record; the callback always returns true, so the result is the best
		// match over the whole table.
		ForEachDef<CRankDef>((CRankDef def) =>{
			if( def.parameterType != type ){
				return true;
			}
			
			// 必ずどこかの範囲に入る想定
			if( !def.IsInRangeValue(value) ){
				return true;
			}

			// 選択しているランク値の方が大きければ
			if( nowSelectRank != null && nowSelectRank.rankValue >= def.rankValue ){
				return true;
			}

			nowSelectRank = def;
			return true;
		});

		// The literal "err" is returned when no record of that type contains the value.
		return (nowSelectRank==null)?("err"):(nowSelectRank.rankName);
	}
	#endregion Rank


	#region GenericMethod

	/// <summary>
	/// Returns DateTime.MinValue, the same as default(DateTime), for an unregistered type or a
	/// registered table that was never loaded.
	/// </summary>
	public System.DateTime GetDefTableDate<DefineClass>()
		where DefineClass : IDataBaseDef
	{
		CTableData<DefineClass> table = m_DataBaseTable.GetTableData<DefineClass>();
		return table == null ? DateTime.MinValue : table.m_DefTableDate;
	}
	
	/// <summary>
	/// Generic form of the typed Setup methods, with a caller-supplied converter turning each
	/// wrapper into a record.
	/// </summary>
	public void SetupDefTableBySOList<DefineClass, SO_Def>(SO_Def[] i_DefList, DateTime i_Date, Func<SO_Def, DefineClass> SO2Def)
		where DefineClass : IDataBaseDef
		where SO_Def : ScriptableObject
	{
		// An unregistered type returns here with nothing changed, not even the date.
		CTableData<DefineClass> table = m_DataBaseTable.GetTableData<DefineClass>();
		if( table == null ){
			return;
		}

		// Stamp first, then clear, so the table is fully replaced as in the typed versions.
		table.m_DefTableDate = i_Date;
		table.m_DefTable.Clear();
		foreach( SO_Def cSO in i_DefList ){
			// SO_Def is a ScriptableObject, so this test uses Unity's overloaded equality and also
			// skips destroyed assets.
			if( cSO == null ){
				continue;
			}
			DefineClass cDef = SO2Def( cSO );
			// Keyed by the converted record's Id; Dictionary.Add throws on a repeated Id.
			table.m_DefTable.Add( cDef.Id, cDef );
		}
	}
	
	/// <summary>
	/// Generic form of the ForEach methods: a null callback or unregistered type does nothing, and
	/// a false return stops the walk.
	/// </summary>
	public void ForEachDef<DefineClass>( Func<DefineClass, bool> i_Callback )
		where DefineClass : IDataBaseDef
	{
		if (i_Callback == null) return;
		CTableData<DefineClass> table = m_DataBaseTable.GetTableData<DefineClass>();
		if( table == null ){
			return;
		}

		foreach( DefineClass def in table.m_DefTable.Values ){
			if(  i_Callback(def) == false ){
				return;
			}
		}
	}
	
	/// <summary>
	/// Returns true only when the type is registered and the id is found.
	/// </summary>
	public bool GetDef<DefineClass>( int i_Id, ref DefineClass def )
		where DefineClass : IDataBaseDef
	{
		CTableData<DefineClass> table = m_DataBaseTable.GetTableData<DefineClass>();
		// With no table, def keeps the caller's value; with a table but no match, TryGetValue
		// resets def to default.
		return table != null && table.m_DefTable.TryGetValue( i_Id, out def );
	}
	
	/// <summary>
	/// Returns default(DefineClass) when the type is unregistered or the id is missing, which is
	/// null for class records.
	/// </summary>
	public DefineClass GetDef<DefineClass>( int i_Id )
		where DefineClass : IDataBaseDef
	{
		CTableData<DefineClass> table = m_DataBaseTable.GetTableData<DefineClass>();
		DefineClass retval = default(DefineClass);
		if( table != null && table.m_DefTable.TryGetValue( i_Id, out retval ) ){
			return retval;
		}
		return default(DefineClass);
	}

	#endregion GenericMethod

	/// <summary>
	/// Each typed Overwrite uses the dictionary indexer, so it adds a new id or replaces an
	/// existing record; it never throws on duplicates and never changes the table's date.
	/// </summary>
	public void Overwrite(CCharacterDef def)
	{
		m_CharacterDefTable[ def.Id ] = def;
	}
	public void Overwrite(CWeaponDef def)
	{
		m_WeaponDefTable[ def.Id ] = def;
	}
	public void Overwrite(CFieldObjectDef def)
	{
		m_FieldObjDefTable[ def.Id ] = def;
	}
	public void Overwrite(CClothesDef def)
	{
		m_ClothesDefTable[ def.Id ] = def;
	}
	
	public void Overwrite(CMaterialDef def)
	{
		m_MaterialDefTable[ def.Id ] = def;
	}
	
	public void Overwrite(CGachaDef def)
	{
		m_GachaDefTable[ def.Id ] = def;
	}
	
	public void Overwrite(CSynthesisRecipeDef def)
	{
		m_SynthRecipeDefTable[ def.Id ] = def;
	}

	public void Overwrite(CBoostItemDef def)
	{
		m_BoostItemDefTable[ def.Id ] = def;
	}
	
	public void Overwrite(CChipDef def)
	{
		m_ChipDefTable[ def.Id ] = def;
	}
	
	public void Overwrite(CChatMessageDef def)
	{
		m_ChatMessageDefTable[ def.Id ] = def;
	}

	public void Overwrite(CReceiveBoxMessageDef def)
	{
		m_ReceiveBoxMsgDefTable[ def.Id ] = def;
	}
	
	public void Overwrite(CBaseMapDef def)
	{
		m_BaseMapDefTable[ def.Id ] = def;
	}
	
	public void Overwrite(CLimitIncreaserDef def)
	{
		m_LimitIncDefTable[ def.Id ] = def;
	}

	public void Overwrite(CShopItemDef def)
	{
		m_ShopItemDefTable[ def.Id ] = def;
	}
	
	public void Overwrite(CBotDef def)
	{
		m_BotDefTable[ def.Id ] = def;
	}

	public void Overwrite(CGameRuleDef def)
	{
		m_GameRuleDefTable[ def.Id ] = def;
	}
	
	public void Overwrite(CSoundUpdateDef def)
	{
		m_SoundUpdateDefTable[ def.Id ] = def;
	}

	public void Overwrite(CWeaponReinforceDef def)
	{
		m_WeaponReinforceDefTable[ def.Id ] = def;
	}
	
	public void Overwrite(CGachaTicketDef def)
	{
		m_GachaTicketDefTable[ def.Id ] = def;
	}
	
	public void Overwrite(CMissionDef def)
	{
		m_MissionDefTable[ def.Id ] = def;
	}
	
	public void Overwrite(CMissionRewardDef def)
	{
		m_MissionRewardDefTable[ def.Id ] = def;
	}

	public void Overwrite(CSO_GameSettings def)
	{
		// Game settings are keyed by the wrapper's id field, matching
		// SetupGameSettingsTableBySOList.
		m_GameSettingsTable[ def.id ] = def;
	}
	
	/// <summary>
	/// The single definitions are simply replaced, with their dates left as they were.
	/// </summary>
	public void Overwrite(CCommonParametersDef def)
	{
		m_CommonParametersDef = def;
	}

	public void Overwrite(CPlayerLevelDef def)
	{
		m_PlayerLevelDef = def;
	}
	public void Overwrite(CBannedWordDef def)
	{
		m_BannedWordDef = def;
	}
	/// <summary>
	/// The registry-backed Overwrites do nothing when the type is not registered.
	/// </summary>
	public void Overwrite(CRankDef def)
	{
		var table = m_DataBaseTable.GetTableData<CRankDef>();
		if(table == null)
		{
			return;
		}

		// Rank records here, and GachaRarityMotionChance below, are keyed by their id field, while
		// SetupDefTableBySOList keys by the interface's Id.
		table.m_DefTable[ def.id ] = def;
	}
	public void Overwrite(GachaRarityMotionChance def)
	{
		var table = m_DataBaseTable.GetTableData<GachaRarityMotionChance>();
		if(table == null)
		{
			return;
		}

		table.m_DefTable[ def.id ] = def;
	}
	public void Overwrite(CStoryDef def)
	{
		var table = m_DataBaseTable.GetTableData<CStoryDef>();
		if(table == null)
		{
			return;
		}
		// Story records are keyed by Id, the same key SetupDefTableBySOList uses.
		table.m_DefTable[ def.Id ] = def;
	}

	/// <summary>
	/// 指定したキャラクタタイプのBotDefをかえす
	/// </summary>
	public IBotDef GetBotDefForCharaId(int i_charaid)
	{
		// The requested character must be loaded, since its CharaType is read for every bot whose
		// own character is found.
		ICharacterDef selectCharaDef = GetCharacterDef(i_charaid);

		IBotDef found_def = null;
	
		// Bots are matched by character type rather than character id, so any character record of
		// the same type counts.
		ForEachBotDef( botDef => 
		{
			ICharacterDef charaDef = GetCharacterDef(botDef.CharacterId);
		
			if (charaDef != null && charaDef.CharaType == selectCharaDef.CharaType)
			{
				found_def = botDef;
				// Returning false stops the walk at the first matching bot in enumeration order.
				return false;
			}
			return true;
		} );
		// Null when no bot's character has the requested type.
		return found_def;
	}

	/// <summary>
	/// 現在のレートデータに自分がいる時、ランク、minマックスRatingを取得
	/// </summary>
	public void SetCurrentRankRatingData(int rating, out int rank, out int minRating, out int maxRating)
	{
		// Picks the first band whose MinRating..MaxRating range holds the rating, both ends
		// inclusive; bands 0-999 and 1000-1499 put 1000 in the second.
		var myRateData = RankRatingDataList.Find(x => (int)x.MinRating <= rating && (int)x.MaxRating >= rating);
		// A rating outside every band reports rank 0 with both bounds 0.
		if (myRateData == null) {
			rank = 0;
			minRating = 0; maxRating = 0;
		}
		else {
			// The band's bounds are cast to int before being handed back.
			rank = myRateData.Rank;
			minRating = (int)myRateData.MinRating;
			maxRating = (int)myRateData.MaxRating;
		}
	}
}
