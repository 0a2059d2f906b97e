/*
 * Holds one character's per-user state: experience, four costume IDs, a slot-to-belonging-ID
 * weapon table, three chat message slots and reinforce start and end times. State enters through
 * Clear, either CopyFrom (another instance via the interface, or a server protobuf record) or
 * ParseSaveDataString, and leaves through MakeSaveDataString or the three Send methods. Each Send
 * method posts the current values over the web socket and, on a successful reply, overwrites the
 * matching local fields with the server's echo. Level, definitions, weapon records and chat
 * records are looked up by ID from the resource and save-data managers on every access rather than
 * stored. SetChatData, RemoveEquipWeapoon and SetClothesId change only fields here, so a matching
 * Send call is what reports those edits to the server.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ユーザーキャラクターデータクラス
/// </summary>
public class CUserCharacterData : IUserCharacterData
{

	//--------------------------------------------------------

	// 定数

	public const int DefaultWeaponSlotCount = 2;						//!< 武器装着可能数
	/// <summary>
	/// Upper bound that ApplyWeaponSlotIncruser clamps weaponSlotCount to and that
	/// CanUseWeaponSlotIncruser checks against.
	/// </summary>
	public const int MaxWeaponSlotCount = 4;						//!< 武器装着最大数

	/// <summary>
	/// Matches the three chatMessageId fields; the switch statements in GetChatMessageId,
	/// setChatData and SetChatMessageId only handle slots 0 to 2.
	/// </summary>
	public const int MaxChatMessageSlot = 3;                        //  最大スロット数

	//--------------------------------------------------------

	// メンバ変数

	public int			characterId;				//!< キャラクターID
	public uint			exp;						//!< 経験値
	public int			clothesIdTops;				//!< 着せ替え衣装トップスID
	public int			clothesIdBottoms;			//!< 着せ替え衣装ボトムスID
	public int			clothesIdFace;				//!< 着せ替え衣装顔ID
	public int			clothesIdHead;				//!< 着せ替え衣装頭ID
	/// <summary>
	/// SendWeaponData sends the third and fourth slots only when this is at least 3 or 4, and
	/// CopyFrom(protobuf) recomputes it from how many server slot IDs are not -1.
	/// </summary>
	public int			weaponSlotCount;			//!< 武器装着可能数

	public int			chatMessageId0;   //  スロット0
	public int			chatMessageId1;   //  スロット1
	public int			chatMessageId2;    //  スロット2

	/// <summary>
	/// RemoveEquipWeapoon and GetSlotIndexFromBelongingId index this with i from 0 to Count-1, so
	/// they expect the keys to run contiguously from 0.
	/// </summary>
	public Dictionary<int,long>	weaponSlotTable;            //!< 武器装着テーブル (key: CPlayerPawn.EWeaponSlot value: UserWeapon.weaponId)

	/// <summary>
	/// DateTime.MinValue in either date makes CheckReinforceState report None.
	/// </summary>
	public DateTime		reinforceBeginDate;         //!< 鎧化開始日時
	public DateTime		reinforceEndDate;           //!< 鎧化終了日時

	//--------------------------------------------------------

	// CSVヘッダー
	public const string Str_CharaId							= "Id";						// キャラクターID
	/// <summary>
	/// Each key is written as key#value, and the entries are joined with commas by
	/// MakeSaveDataString.
	/// </summary>
	public const string Str_Exp								= "Exp";					// 経験値
	public const string Str_ClothesIdTops					= "ClthIdT";				// 着せ替え衣装トップスID
	public const string Str_ClothesIdBottoms				= "ClthIdB";				// 着せ替え衣装ボトムスID
	public const string Str_ClothesIdHead					= "ClthIdH";				// 着せ替え衣装頭ID
	public const string Str_ClothesIdFace					= "ClthIdF";				// 着せ替え衣装顔ID
	public const string Str_WeaponSlotCount					= "WpnSlotCnt";				// 武器装着可能数
	/// <summary>
	/// Used as a prefix with the slot key appended, such as WpnSlot2; ParseSaveDataString matches
	/// it by prefix.
	/// </summary>
	public const string Str_WeaponSlot						= "WpnSlot";				// 武器装着スロット
	/// <summary>
	/// Used as a prefix with the chat slot index appended, such as ChatMsg0.
	/// </summary>
	public const string Str_ChatMessageId					= "ChatMsg";				// チャットメッセージ
	public const string Str_ReinforceBeginDate				= "RBDate";					// 鎧化開始日時
	public const string Str_ReinforceEndData				= "REDate";					// 鎧化終了日時

	//--------------------------------------------------------

	// 述語
	private static Predicate<long>	equippedIdPredicate = (long id) => { return id > 0; };
	/// <summary>
	/// Both predicates serve CopyFrom(protobuf): the first finds any positive belonging ID, the
	/// second any slot holding -2.
	/// </summary>
	private static	Predicate<long>	lastTimeEquipPredicate = (long id) => { return id == -2; };

	//--------------------------------------------------------

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CUserCharacterData()
	{
		Clear();
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="i_Data">インターフェース引数</param>
	public CUserCharacterData( IUserCharacterData i_Data )
	{
		// A null source makes CopyFrom call Clear, so this constructor then yields the default
		// state.
		CopyFrom( i_Data );
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="i_pbData">protobuf引数</param>
	public CUserCharacterData( Pb.PBCharacterInfoResp.Character i_pbData )
	{
		CopyFrom( i_pbData );
	}
	/// <summary>
	/// キャラクターID
	/// </summary>
	public int CharacterId		{ get{ return characterId; } }
	
	/// <summary>
	/// 経験値
	/// </summary>
	public uint Exp 			{ get{ return exp; } }
	
	/// <summary>
	/// 着せ替え衣装トップスID
	/// </summary>
	public int ClothesIdTops		{ get{ return clothesIdTops; } }
	
	/// <summary>
	/// 着せ替え衣装ボトムスID
	/// </summary>
	public int ClothesIdBottoms		{ get{ return clothesIdBottoms; } }
	
	/// <summary>
	/// 着せ替え衣装頭ID
	/// </summary>
	public int ClothesIdHead	{ get{ return clothesIdHead; } }

	/// <summary>
	/// 着せ替え衣装顔ID
	/// </summary>
	public int ClothesIdFace		{ get{ return clothesIdFace; } }

	/// <summary>
	/// 武器装着可能数
	/// </summary>
	public int WeaponSlotCount	{ get{ return weaponSlotCount; } }

	/// <summary>
	/// 鎧化開始日時
	/// </summary>
	public DateTime ReinforceBeginDate			{ get{ return reinforceBeginDate; } }

	/// <summary>
	/// 鎧化終了日時
	/// </summary>
	public DateTime ReinforceEndDate			{ get{ return reinforceEndDate; } }

	/// <summary>
	/// レベル
	/// </summary>
	public int Level
	{
		get
		{
			// Adds 1 to CalcLevel's result, whereas NowLevelParam passes the raw result to
			// GetPerfParams.
			return Def.CalcLevel( Exp ) + 1;
		}
	}

	/// <summary>
	/// 鎧化状態の取得
	/// </summary>
	/// <param name="i_Now">現在日時</param>
	/// <returns>鎧化状態</returns>
	public EReinforceState CheckReinforceState( DateTime i_Now )
	{
		// Both dates must be set and the end must not precede the start. The begin date is never
		// compared with i_Now, so a window that starts in the future still reports Reinforcing
		// until its end passes.
		if( ReinforceBeginDate == DateTime.MinValue ||
			ReinforceEndDate == DateTime.MinValue || 
			ReinforceEndDate < ReinforceBeginDate ) return EReinforceState.None;

		// 鎧化の終了を確認
		if( ReinforceEndDate <= i_Now ){
			// The end is inclusive: when i_Now equals ReinforceEndDate, the state is already
			// Reinforced.
			return EReinforceState.Reinforced;
		}

		return EReinforceState.Reinforcing;
	}

	/// <summary>
	/// 鎧化状態の取得
	/// </summary>
	/// <returns>鎧化状態</returns>
	public EReinforceState CheckReinforceState()
	{
		// Uses the web request manager's NowTime as the clock, not the local system time.
		return CheckReinforceState(CWebRequestManager.Instance.NowTime);
	}

	/// <summary>
	/// 武器装着可能状態を確認
	/// </summary>
	/// <param name="i_iInc">インクリメント数</param>
	/// <returns>武器装着可能の判定結果</returns>
	public bool CanUseWeaponSlotIncruser( int i_iInc = 1 ){
		// Example: with a count of 3, an i_iInc of 1 gives 4 <= 4, which is true, and an i_iInc of
		// 2 gives 5, which is false.
		return weaponSlotCount + i_iInc <= MaxWeaponSlotCount;
	}

	/// <summary>
	/// 武器装着可能数を増やす
	/// </summary>
	/// <param name="i_iInc">インクリメント数</param>
	/// <returns>オーバーしていた数</returns>
	public int ApplyWeaponSlotIncruser( int i_iInc )
	{
		// Example: with a count of 3 and an i_iInc of 2 the sum is 5, the count is clamped to 4
		// and 1 is returned as the overflow. A negative i_iInc lowers the count without any floor.
		int oi_number = weaponSlotCount + i_iInc;
		weaponSlotCount = Math.Min( oi_number, MaxWeaponSlotCount );
		return oi_number - weaponSlotCount;
	}

	//-------------------------------------------------
	/// <summary>
	/// 武器所持IDの取得
	/// </summary>
	/// <param name="i_Slot">装着スロット</param>
	/// <returns>装着されている武器のID</returns>
	public long GetWeaponBelongingId(int i_Slot)
	{
		long oi_value;
		// A null table or an absent key both yield EBelongingId.NONE rather than throwing.
		return (( weaponSlotTable != null ) && weaponSlotTable.TryGetValue(i_Slot,out oi_value)) ? oi_value : (long)CPlayerPawn.EBelongingId.NONE;
	}

	/// <summary>
	/// 第1スロットに装着されている武器のタイプを取得
	/// </summary>
	/// <returns>装備種別</returns>
	public EWeaponType WeaponType
	{
		get
		{
			// Only slot 0 decides the type; Unknown is returned when no weapon record is found for
			// that slot.
			IUserWeaponData oi_data = GetWeaponDataFromSlot(0);
			return ( oi_data != null ) ? oi_data.Def.WeaponType : EWeaponType.Unknown;
		}
	}

	//-------------------------------------------------
	/// <summary>
	/// 装着されている音声メッセージの取得
	/// </summary>
	/// <param name="i_Slot">スロット</param>
	/// <returns>音声メッセージ</returns>
	public int GetChatMessageId( int i_Slot )
	{
		switch( i_Slot ){
		case 0: return chatMessageId0;
		case 1: return chatMessageId1;
		case 2: return chatMessageId2;
		}
		// A slot outside 0 to 2 returns 0, the same value an empty slot holds.
		return 0;
	}

	/// <summary>
	/// 装着されているチャットデータ(ユーザー)の取得
	/// </summary>
	/// <param name="i_Slot">スロット</param>
	/// <returns>ユーザーチャットデータ</returns>
	public IUserChatMessageData GetChatDataFromSlot(int i_Slot)
	{
		int oi_message_id = GetChatMessageId( i_Slot );
		// An empty or out-of-range slot passes ID 0 to the lookup, so the result for it depends on
		// GetChatMessageData.
		return CSaveDataManager.Instance.UserData.GetChatMessageData( oi_message_id );
	}
	
	/// <summary>
	/// チャットデータの設定
	/// </summary>
	/// <param name="i_Slot">スロット</param>
	/// <param name="chatData">チャットデータ</param>
	public void SetChatData( int i_Slot, IUserChatMessageData chatData )
	{	
		// A null chatData returns without changing any slot.
		if( chatData == null ) return;
		
		// 装着されているチャットデータがあるか
		if ( chatData == null || chatData.ChatMessageId == 0 ) {
			// Message ID 0 empties the slot.
			setChatData( i_Slot, 0 );
			return;
		}
		
		// 新しく装着するチャットデータが、スロットに既に設定されている場合
		for ( int i = 0; i < MaxChatMessageSlot; ++ i ) 
		{
			// Swaps rather than duplicates. Example: slots [5,7,9] and SetChatData(0, message 9)
			// find 9 at i=2, so slot 0 becomes 9 and slot 2 takes the old 5, giving [9,7,5]. When
			// i equals i_Slot, both writes store the same value.
			if (chatData.ChatMessageId == GetChatMessageId(i))
			{
				int tempId = GetChatMessageId(i_Slot);
				setChatData( i_Slot, chatData.ChatMessageId );
				setChatData( i, tempId );
				return;
			}
		}
		setChatData( i_Slot, chatData.ChatMessageId );
	}
	
	/// <summary>
	/// Identical in effect to SetChatMessageId; a slot outside 0 to 2 is ignored.
	/// </summary>
	private void setChatData( int i_Slot, int messageId )
	{
		switch( i_Slot ){
		case 0: chatMessageId0 = messageId; break;
		case 1: chatMessageId1 = messageId; break;
		case 2: chatMessageId2 = messageId; break;
		}
	}

	//	-------------------------------------------------
	/// <summary>
	/// 装着されている着せ替えデータの取得
	/// </summary>
	public List<int> CreateClothesIdList()
	{
		// Empty positions (ID 0) are skipped, so the list holds zero to four IDs in the order
		// tops, bottoms, head, face.
		List<int> oi_array = new List<int>();
		if(clothesIdTops != 0 ){ oi_array.Add( clothesIdTops ); }
		if(clothesIdBottoms != 0 ){ oi_array.Add( clothesIdBottoms ); }
		if(clothesIdHead != 0 ){ oi_array.Add( clothesIdHead ); }
		if(clothesIdFace != 0 ){ oi_array.Add( clothesIdFace ); }
		return oi_array;
	}

	/// <summary>
	/// キャラクターデータ取得
	/// </summary>
	/// <returns>CharacterData</returns>
	public ICharacterDef Def
	{
		// Resolved from the resource DB on each access; NowLevelParam handles a null result.
		get { return CResourceManager.Instance.DB.GetCharacterDef( CharacterId ); }
	}
	
	/// <summary>
	/// 今のレベルの能力値取得
	/// </summary>
	/// <returns>CharacterPerfParams</returns>
	public ICharacterPerfParams NowLevelParam
	{
		get
		{	
			var oi_def = Def;
			// No definition means there are no parameters to return.
			if( oi_def == null ) return null;
			var oi_level = Def.CalcLevel( Exp );
			return oi_def.GetPerfParams( oi_level );
		}
	}

	/// <summary>
	/// 武器を装備する
	/// </summary>
	/// <param name="i_Slot">スロットの種類</param>
	/// <param name="weaponData">武器情報</param>
	public bool SetEquipWeapoon( int i_Slot, IUserWeaponData weaponData)
	{
		// 生成可能なキャラクターが定義されているか
		ICharacterDef equipDef = weaponData.GetWeaponEquipCharacterData();
		// Three cases: the weapon is tied to a character definition, it is a default weapon, or it
		// is any other weapon.
		if (equipDef != null)
		{
			// 装備キャラクターと被っているか
			if( equipDef.Id == CharacterId )
			{
				// Same character: swap the weapon's current slot with i_Slot. Example: table
				// {0:10, 1:20} and equipping weapon 10 into slot 1 gives oi_slot 0, so slot 0
				// takes 20 and slot 1 takes 10.
				int oi_slot = GetSlotIndexFromBelongingId(weaponData.BelongingId);
				long oi_weaponBelongingId = GetWeaponBelongingId( i_Slot );
				// Refused without change when the weapon would leave slot 0 and i_Slot is empty,
				// because the swap would leave slot 0 holding NONE.
				if( IsLastEquip(oi_slot) && oi_weaponBelongingId == (long)CPlayerPawn.EBelongingId.NONE )
				{
					return false;
				}
				weaponSlotTable[oi_slot] = oi_weaponBelongingId;
				weaponSlotTable[i_Slot] = weaponData.BelongingId;
			}
			else
			{
				// The weapon is tied to another character: that character's slot holding it is
				// emptied through RemoveEquipWeapoon, its weapons are sent to the server without a
				// callback, and then the weapon is written here. The lambda returns false once the
				// owner is found and true otherwise.
				CSaveDataManager.Instance.UserData.ForEachCharacterData
				(
					(IUserCharacterData data) =>
					{
						if (data.CharacterId == equipDef.Id)
						{
							int slot = data.GetSlotIndexFromBelongingId(weaponData.BelongingId);
							data.RemoveEquipWeapoon(slot);
							data.SendWeaponData(null, null);
							weaponSlotTable[i_Slot] = weaponData.BelongingId;
							return false;
						}
						return true;
					}
				);
			}
		}
		else if (CResourceManager.DefaultWeaponDictionary.ContainsKey(weaponData.BelongingId))
		{
			// 初期武器の場合
			int oi_slot = GetSlotIndexFromBelongingId( weaponData.BelongingId );
			// A default weapon that is already in a slot gets the same guarded swap as above; if
			// it is in no slot (-1), it is simply written to i_Slot.
			if( 0 <= oi_slot )
			{
				long oi_weaponBelongingId = GetWeaponBelongingId( i_Slot );
				if( IsLastEquip(oi_slot) && oi_weaponBelongingId == (long)CPlayerPawn.EBelongingId.NONE )
				{
					return false;
				}
				weaponSlotTable[oi_slot] = oi_weaponBelongingId;
			}
			weaponSlotTable[i_Slot] = weaponData.BelongingId;
		}
		else
		{
			// Any other weapon is written into i_Slot without looking for it in other slots.
			weaponSlotTable[i_Slot] = weaponData.BelongingId;
		}
		// Also returns true when the other-character branch finds no matching character.
		return true;
	}
	
	/// <summary>
	/// 装備武器を削除する
	/// </summary>
	/// <param name="i_Slot">スロットの種類</param>
	public void RemoveEquipWeapoon(int i_Slot)
	{
		// Emptying slot 0 resets the first other slot that holds LAST_TIME_EQUIP to 0, then marks
		// slot 0 with -2; any other slot is simply set to 0.
		if (IsLastEquip(i_Slot))
		{
			for (int i = 0; i < weaponSlotTable.Count; i++)
			{
				if ( i != i_Slot && weaponSlotTable[i] == (long)CPlayerPawn.EBelongingId.LAST_TIME_EQUIP )
				{
					weaponSlotTable[i] = 0; break;
				}
			}
			weaponSlotTable[i_Slot] = -2;
		}
		else
		{
			weaponSlotTable[i_Slot] = 0;
		}
	}

	/// <summary>
	/// 前回装備武器かどうか取得
	/// </summary>
	/// <param name="i_Slot">スロットインデックス</param>
	/// <returns>判定結果</returns>
	public bool IsLastEquip( int i_Slot ){
		// Only slot 0 counts as the last-equip slot (it gets the LAST_TIME_EQUIP marker on load).
		return i_Slot == (int)CPlayerPawn.EWeaponSlot.Slot0;
	}

	/// <summary>
	///  武器の情報を送信
	/// </summary>
	public void SendWeaponData( Action<bool> callback, UnityEngine.MonoBehaviour receiveObj )
	{
		// 武器の更新をサーバーへ通知
		Pb.PBCustomizeWeapon oi_pbObj = new Pb.PBCustomizeWeapon();
		// The server receives the definition's CharaType, not characterId. Slots beyond
		// WeaponSlotCount are sent as -1, the value CopyFrom(protobuf) reads as an absent slot.
		oi_pbObj.CharacterId = (int)Def.CharaType;
		oi_pbObj.Slot1Id = GetWeaponBelongingId(0);
		oi_pbObj.Slot2Id = GetWeaponBelongingId(1);
		oi_pbObj.Slot3Id = ( WeaponSlotCount >= 3 ) ? GetWeaponBelongingId(2) : -1;
		oi_pbObj.Slot4Id = ( WeaponSlotCount >= 4 ) ? GetWeaponBelongingId(3) : -1;

		CWebSocketManager.Instance.Send
		(
			oi_pbObj,
			receiveObj,
			(EWebSockResult i_Result,object i_pbRespObj)=>
			{
				// The callback gets false for a failed send, a response of another type or a
				// non-NONE status, and the table is left unchanged in those cases. A null callback
				// is allowed.
				bool oi_result = false;

				if(i_Result == EWebSockResult.Success)
				{
					Pb.PBCustomizeWeaponResp oi_respObj = i_pbRespObj as Pb.PBCustomizeWeaponResp;
					if(oi_respObj != null){
						if(oi_respObj.status == EErrorCode.NONE)
						{
							// The server's echoed IDs replace the local values, so the table ends
							// up as the server stored it.
							weaponSlotTable[0] = oi_respObj.Slot1Id;
							weaponSlotTable[1] = oi_respObj.Slot2Id;
							if( WeaponSlotCount >= 3 ) weaponSlotTable[2] = oi_respObj.Slot3Id;
							if (WeaponSlotCount >= 4) weaponSlotTable[3] = oi_respObj.Slot4Id;
							oi_result = true;
						}
					}
				}
				else
				{
					UnityEngine.Debug.Log("failed");
				}

				if (callback != null)
				{
					callback(oi_result);
				}
			}
		);
	}

	/// <summary>
	/// 着せ替えデータ変更の通知
	/// </summary>
	public void SendClothesData( Action<bool> callback, UnityEngine.MonoBehaviour receiveObj )
	{
		// 着せ替えの更新をサーバーへ通知
		Pb.PBCustomizeCostume oi_pbObj = new Pb.PBCustomizeCostume();
		// Follows the same send pattern as SendWeaponData, with all four costume IDs sent as they
		// are.
		oi_pbObj.CharacterId = (int)Def.CharaType;
		oi_pbObj.HeadCostumeId = ClothesIdHead;
		oi_pbObj.FaceCostumeId = ClothesIdFace;
		oi_pbObj.UpperCostumeId = ClothesIdTops;
		oi_pbObj.LowerCostumeId = ClothesIdBottoms;

		CWebSocketManager.Instance.Send
		(
			oi_pbObj,
			receiveObj,
			( EWebSockResult i_Result,object i_pbRespObj )=>
			{
				bool oi_result = false;

				if (i_Result == EWebSockResult.Success)
				{
					Pb.PBCustomizeCostumeResp oi_respObj = i_pbRespObj as Pb.PBCustomizeCostumeResp;
					if (oi_respObj != null)
					{
						if( oi_respObj.status == EErrorCode.NONE )
						{
							// The costume fields change only on a NONE status and are otherwise
							// left as they were.
							clothesIdHead = oi_respObj.HeadCostumeId;
							clothesIdFace = oi_respObj.FaceCostumeId;
							clothesIdTops = oi_respObj.UpperCostumeId;
							clothesIdBottoms = oi_respObj.LowerCostumeId;

							oi_result = true;
						}
					}
				}

				if (callback != null)
				{
					callback(oi_result);
				}
			}
		);
	}

	/// <summary>
	/// チャットデータ変更の通知
	/// </summary>
	public void SendChatData( Action<bool> callback, UnityEngine.MonoBehaviour receiveObj )
	{
		// チャットの更新をサーバーへ通知
		Pb.PBCustomizeRadio oi_pbObj = new Pb.PBCustomizeRadio();
		oi_pbObj.CharacterId = (int)Def.CharaType;
		// All three chat slots are always sent, including empty ones as 0.
		oi_pbObj.Radio1Id = GetChatMessageId(0);
		oi_pbObj.Radio2Id = GetChatMessageId(1);
		oi_pbObj.Radio3Id = GetChatMessageId(2);
		
		CWebSocketManager.Instance.Send
		(
			oi_pbObj,
			receiveObj,
			( EWebSockResult i_Result,object i_pbRespObj )=>
			{
				bool oi_result = false;
				
				if (i_Result == EWebSockResult.Success)
				{
					Pb.PBCustomizeRadioResp oi_respObj = i_pbRespObj as Pb.PBCustomizeRadioResp;
					if (oi_respObj != null)
					{
						if( oi_respObj.status == EErrorCode.NONE )
						{
							// Local chat IDs are replaced by the server's echo only on success.
							chatMessageId0 = oi_respObj.Radio1Id;
							chatMessageId1 = oi_respObj.Radio2Id;
							chatMessageId2 = oi_respObj.Radio3Id;
							
							oi_result = true;
						}
					}
				}
				
				if (callback != null)
				{
					callback( oi_result );
				}
			}
		);
	}

	/// <summary>
	/// 指定の武器所持IDを持ってるスロット番号を取得
	/// </summary>
	/// <param name="BelongingId">所持ID</param>
	/// <returns>指定の武器所持IDを持ってるスロット番号</returns>
	public int GetSlotIndexFromBelongingId( long BelongingId )
	{
		// Scans upward from 0 and returns the first matching slot, so duplicate IDs resolve to the
		// lowest index; the result is -1 when there is no match.
		int index = -1;
		for (int i = 0; i < weaponSlotTable.Count; i++)
		{
			if (weaponSlotTable[i] == BelongingId)
			{
				index = i; break;
			}
		}
		return index;
	}

	/// <summary>
	/// スロットから武器データを取得
	/// </summary>
	/// <param name="i_Slot">スロットの種類</param>
	/// <returns>武器情報</returns>
	public IUserWeaponData GetWeaponDataFromSlot( int i_Slot )
	{
		var belongingId = GetWeaponBelongingId(i_Slot);
		// An empty slot passes NONE to GetWeaponData, so the result for it depends on that lookup.
		return CSaveDataManager.Instance.UserData.GetWeaponData( belongingId );
	}

	/// <summary>
	/// 着せ替え設定のセット
	/// </summary>
	/// <param name="clothesSet">着せ替え設定</param>
	public void SetEquipClothes(CClothesSet clothesSet)
	{
		// Stores only the IDs; the set object itself is not kept.
		SetClothesId( clothesSet );
	}
	
	/// <summary>
	/// 音声メッセージの設定
	/// </summary>
	/// <param name="i_Slot">装着スロット</param>
	/// <param name="i_ChatMessageId">音声メッセージのID</param>
	public void SetChatMessageId(int i_Slot,int i_ChatMessageId)
	{
		// A slot outside 0 to 2 is silently ignored.
		switch (i_Slot)
		{
		case 0	: chatMessageId0 = i_ChatMessageId; break;
		case 1	: chatMessageId1 = i_ChatMessageId; break;
		case 2	: chatMessageId2 = i_ChatMessageId; break;
		}
	}

	
	/// <summary>
	/// プリセット以外の帽子着せ替えセットのデフォルト値取得
	/// </summary>
	/// <param name="i_ClothesSet">着せ替え衣装セット</param>
	/// <returns>結果衣装セット</returns>
	private IClothesDef GetNonPresetHeadClothesDef(CClothesSet i_ClothesSet, CClothesSet defaultClothesSet)
	{
		IClothesDef oi_head_accessory_clothes_def = null;
		// 帽子
		IClothesDef oi_def = i_ClothesSet.GetDef( EClothesPosition.AccessoryHead );
		if (oi_head_accessory_clothes_def == null)
		{
			bool oi_head_accessory_clothes_def_isNone = false;
			if( !defaultClothesSet.DefAccessoryFace.IsNull() )
			{
				if (oi_def.IsNull() == false && defaultClothesSet.DefAccessoryFace.Id != oi_def.Id) oi_head_accessory_clothes_def_isNone = true;
			}
			else
			{
				if( oi_def.IsNull() == false ) oi_head_accessory_clothes_def_isNone = true;
			}
			if (oi_head_accessory_clothes_def_isNone) oi_head_accessory_clothes_def = oi_def;
		}
		
		return oi_head_accessory_clothes_def;
	}
	
	/// <summary>
	/// 顔着せ替え衣装のデフォルト値取得
	/// </summary>
	/// <param name="i_ClothesSet">着せ替え衣装セット</param>
	/// <returns>結果衣装セット</returns>
	private IClothesDef GetNonPresetFaceClothesDef(CClothesSet i_ClothesSet, CClothesSet defaultClothesSet)
	{
		// Returns the set's face accessory only when the default set has none or has a different
		// one; otherwise it returns null. Example: a default face of 12 and a set face of 12 give
		// null, while a set face of 15 gives 15.
		IClothesDef oi_face_accessory_clothes_def = null;
		// 顔アクセサリー
		IClothesDef oi_def = i_ClothesSet.GetDef( EClothesPosition.AccessoryFace );
		bool oi_face_accessory_clothes_def_isNone = false;
		
		if( !defaultClothesSet.DefAccessoryFace.IsNull() )
		{
			if ( oi_def.IsNull() == false && defaultClothesSet.DefAccessoryFace.Id != oi_def.Id  ) oi_face_accessory_clothes_def_isNone = true;
		}
		else
		{
			if( oi_def.IsNull() == false ) oi_face_accessory_clothes_def_isNone = true;
		}
		if (oi_face_accessory_clothes_def_isNone) oi_face_accessory_clothes_def = oi_def;
		
		return oi_face_accessory_clothes_def;
	}
	
	
	/// <summary>
	/// 現在の衣装セットから、IDのみのクラスに変換
	/// </summary>
	/// <param name="i_ClothesSet">着せ替え衣装セット</param>
	public void SetClothesId( CClothesSet i_ClothesSet )
	{
		// A null set zeroes all four IDs, and any position whose def IsNull is stored as 0.
		if( i_ClothesSet == null ) 
		{
			clothesIdTops = 0;
			clothesIdBottoms = 0;
			clothesIdHead = 0;
			clothesIdFace = 0;
		}
		else
		{
			var oi_tops = i_ClothesSet.DefTops;
			var oi_bottoms = i_ClothesSet.DefBottoms;
			var oi_face = i_ClothesSet.DefAccessoryFace;
			var oi_head = i_ClothesSet.DefAccessoryHead;
			clothesIdTops = ( oi_tops.IsNull() )		? 0 : oi_tops.Id;
			clothesIdBottoms = ( oi_bottoms.IsNull() )	? 0 : oi_bottoms.Id;
			clothesIdHead = ( oi_head.IsNull() )		? 0 : oi_head.Id;
			clothesIdFace = ( oi_face.IsNull() )		? 0 : oi_face.Id;
		}
	}

	//--------------------------------------------------------
	
	/// <summary>
	/// クリア
	/// </summary>
	public void Clear()
	{
		// Resets to the default state: an invalid character ID, DefaultWeaponSlotCount usable
		// slots, every EWeaponSlot key set to NONE, empty chat slots and MinValue dates, so
		// CheckReinforceState reports None.
		characterId		= CCharacterDefDB.InvalidCharacterId;
		exp				= 0;
		
		clothesIdTops		= 0;
		clothesIdBottoms    = 0;
		clothesIdHead       = 0;
		clothesIdFace       = 0;
		
		weaponSlotCount     = DefaultWeaponSlotCount;

		// Reuses the existing dictionary instance when there is one.
		if(weaponSlotTable == null) {
			weaponSlotTable = new Dictionary<int,long>();
		}
		else{
			weaponSlotTable.Clear();
		}
		
		foreach (CPlayerPawn.EWeaponSlot key in Enum.GetValues(typeof(CPlayerPawn.EWeaponSlot)))
		{
			weaponSlotTable[(int)key] = (long)CPlayerPawn.EBelongingId.NONE;
		}

		for( int i = 0; i < MaxChatMessageSlot; ++ i )
		{
			SetChatMessageId( i, 0 );
		}

		reinforceBeginDate = DateTime.MinValue;
		reinforceEndDate = DateTime.MinValue;
	}
	
	/// <summary>
	/// インターフェースのクラスからコピー
	/// </summary>
	/// <param name="i_Data">インターフェースのクラス</param>
	public void CopyFrom( IUserCharacterData i_Data )
	{
		if (i_Data != null)
		{
			// The copy is field by field through the interface getters.
			characterId		= i_Data.CharacterId;
			exp				= i_Data.Exp;
			
			clothesIdTops		= i_Data.ClothesIdTops;
			clothesIdBottoms    = i_Data.ClothesIdBottoms;
			clothesIdHead       = i_Data.ClothesIdHead;
			clothesIdFace       = i_Data.ClothesIdFace;
			
			weaponSlotCount     = i_Data.WeaponSlotCount;

			if(weaponSlotTable == null) {
				weaponSlotTable = new Dictionary<int,long>();
			}
			else{
				weaponSlotTable.Clear();
			}

			foreach (CPlayerPawn.EWeaponSlot key in Enum.GetValues(typeof(CPlayerPawn.EWeaponSlot)))
			{
				// Reads through GetWeaponBelongingId, so slots absent from the source become NONE.
				weaponSlotTable[(int)key] = i_Data.GetWeaponBelongingId((int)key);
			}

			for( int i = 0; i < MaxChatMessageSlot; ++ i )
			{
				SetChatMessageId( i, i_Data.GetChatMessageId(i) );
			}

			reinforceBeginDate = i_Data.ReinforceBeginDate;
			reinforceEndDate = i_Data.ReinforceEndDate;
		}
		else
		{
			Clear();
		}
	}

	/// <summary>
	/// protobufのデータからコピー
	/// </summary>
	/// <param name="i_pbData">protobufデータ</param>
	public void CopyFrom( Pb.PBCharacterInfoResp.Character i_pbData )
	{
		if (i_pbData != null)
		{
			// The server sends a character type, which is converted to the local ID; an unknown
			// type clears the whole object and stops.
			int characterId = CResourceManager.Instance.DB.CharacterTypeToId( (ECharacter)i_pbData.CharacterId );

			// キャラクターIDが取得できない場合は以降の処理を無視する
			if( characterId == CCharacterDefDB.InvalidCharacterId )
			{
				Clear();
				return;
			}

			this.characterId = characterId;
			exp = (uint)i_pbData.Exp;

			ICharacterDef oi_nowCharaDef = CResourceManager.Instance.DB.GetCharacterDef( characterId );
			// A missing definition also clears everything, since the preset costume IDs below come
			// from it.
			if( oi_nowCharaDef.CheckNull() )
			{
				Clear();
				return;
			}

			// ----

			int oi_tops = i_pbData.UpperCostumeId;
			int oi_bottoms = i_pbData.LowerCostumeId;
			int oi_face = i_pbData.FaceCostumeId;
			int oi_head = i_pbData.HeadCostumeId;
			
			// Zero tops or bottoms fall back to the character's preset IDs, while head and face
			// keep 0. Example: a server tops value of 0 with a preset of 301 stores 301.
			clothesIdTops		= ( oi_tops == 0 )	? oi_nowCharaDef.PresetClothesIdTops	: oi_tops;
			clothesIdBottoms    = ( oi_bottoms == 0 )	? oi_nowCharaDef.PresetClothesIdBottoms	: oi_bottoms;
			clothesIdHead       = oi_head;
			clothesIdFace       = oi_face;
			
			// ----
			int oi_weapon_slot_count = (
				(( i_pbData.WeaponSlot1Id == -1L 	) ? 0 : 1 ) +
				(( i_pbData.WeaponSlot2Id == -1L 	) ? 0 : 1 ) +
				(( i_pbData.WeaponSlot3Id == -1L 	) ? 0 : 1 ) +
				(( i_pbData.WeaponSlot4Id == -1L 	) ? 0 : 1 ) );
			// Counts the server slots that are not -1. Example: IDs 5, 0, -1, -1 give 2, because a
			// 0 still counts as a usable slot.
			weaponSlotCount = oi_weapon_slot_count;

			if(weaponSlotTable == null) {
				weaponSlotTable = new Dictionary<int,long>();
			}
			else{
				weaponSlotTable.Clear();
			}

			// A -1 from the server is stored as NONE; the table always gets keys 0 to 3 here.
			weaponSlotTable[0] = ( i_pbData.WeaponSlot1Id != -1L ) ? i_pbData.WeaponSlot1Id : (long)CPlayerPawn.EBelongingId.NONE;
			weaponSlotTable[1] = ( i_pbData.WeaponSlot2Id != -1L ) ? i_pbData.WeaponSlot2Id : (long)CPlayerPawn.EBelongingId.NONE;
			weaponSlotTable[2] = ( i_pbData.WeaponSlot3Id != -1L ) ? i_pbData.WeaponSlot3Id : (long)CPlayerPawn.EBelongingId.NONE;
			weaponSlotTable[3] = ( i_pbData.WeaponSlot4Id != -1L ) ? i_pbData.WeaponSlot4Id : (long)CPlayerPawn.EBelongingId.NONE;

			// 空白時は最後に装備した武器から設定する
			List<long> oi_weaponBelongingIdList = new List<long>(weaponSlotTable.Values);

			// When no slot holds a positive ID and none holds -2 (for example, all four came back
			// as 0), slot 0 is set to LAST_TIME_EQUIP.
			if( oi_weaponBelongingIdList.FindAll( equippedIdPredicate ).Count == 0)
			{
				if( oi_weaponBelongingIdList.FindAll( lastTimeEquipPredicate ).Count == 0)
				{
					weaponSlotTable[0] = (long)CPlayerPawn.EBelongingId.LAST_TIME_EQUIP;
				}
			}

			chatMessageId0 = i_pbData.Radio1Id;
			chatMessageId1 = i_pbData.Radio2Id;
			chatMessageId2 = i_pbData.Radio3Id;

			// The server dates are tick counts marked as UTC; 0 ticks equals DateTime.MinValue,
			// which CheckReinforceState treats as unset.
			reinforceBeginDate = new DateTime( i_pbData.ReinforceStartDate, DateTimeKind.Utc );
			reinforceEndDate = new DateTime( i_pbData.ReinforceEndDate, DateTimeKind.Utc );
		}
		else
		{
			Clear();
		}
	}

	//--------------------------------------------------------
	
	/// <summary>
	/// 等価チェック
	/// </summary>
	/// <param name="i_Obj">オブジェクトインスタンス</param>
	/// <returns>判定結果</returns>
	public override bool Equals(System.Object i_Obj)
	{
		// Requires an exact runtime type match, so an instance of a derived type never equals a
		// base instance.
		if( i_Obj == null || GetType() != i_Obj.GetType() ) return false;
		CUserCharacterData oi_instance = (CUserCharacterData)i_Obj;
		if( characterId != oi_instance.characterId ) return false;
		if( exp != oi_instance.exp ) return false;
		if( clothesIdTops != oi_instance.clothesIdTops ) return false;
		if( clothesIdBottoms != oi_instance.clothesIdBottoms ) return false;
		if( clothesIdHead != oi_instance.ClothesIdHead ) return false;
		if( clothesIdFace != oi_instance.clothesIdFace ) return false;
		if( weaponSlotCount != oi_instance.weaponSlotCount ) return false;
		if( weaponSlotTable.Count != oi_instance.weaponSlotTable.Count) return false;
		if (chatMessageId0 != oi_instance.chatMessageId0) return false;
		if (chatMessageId1 != oi_instance.chatMessageId1) return false;
		if (chatMessageId2 != oi_instance.chatMessageId2) return false;
		if (reinforceBeginDate != oi_instance.reinforceBeginDate) return false;
		if (reinforceEndDate != oi_instance.reinforceEndDate) return false;

		// After the counts match, each key must exist in the other table with the same value.
		foreach( var oi_data in weaponSlotTable )
		{
			long value;
			if( !oi_instance.weaponSlotTable.TryGetValue( oi_data.Key, out value ) ) return false;
			if( oi_data.Value != value ) return false;
		}

		return true;
	}
	
	/// <summary>
	/// ハッシュ値取得
	/// </summary>
	/// <returns>ハッシュ値</returns>
	public override int GetHashCode()
	{
		int oi_hash = characterId.GetHashCode();
		oi_hash ^= exp.GetHashCode();
		oi_hash ^= clothesIdTops.GetHashCode();
		oi_hash ^= clothesIdBottoms.GetHashCode();
		oi_hash ^= clothesIdHead.GetHashCode();
		oi_hash ^= clothesIdFace.GetHashCode();
		oi_hash ^= weaponSlotCount.GetHashCode();
		// Uses each slot key and value, independent of insertion order, so equal objects hash
		// alike.
		foreach( var oi_data in weaponSlotTable ) { oi_hash ^= oi_data.Key.GetHashCode() * 397 ^ oi_data.Value.GetHashCode(); }
		oi_hash ^= chatMessageId0.GetHashCode();
		oi_hash ^= chatMessageId1.GetHashCode();
		oi_hash ^= chatMessageId2.GetHashCode();
		oi_hash ^= reinforceBeginDate.GetHashCode();
		oi_hash ^= reinforceEndDate.GetHashCode();
		return oi_hash;
	}
	
	/// <summary>
	/// セーブデータ用文字列作成
	/// </summary>
	/// <returns>セーブデータ用文字列</returns>
	public string MakeSaveDataString()
	{
		// Produces output such as Id#3,Exp#120,...,REDate#0,WpnSlot0#...,ChatMsg0#...; the weapon
		// entries follow the dictionary's enumeration order.
		string	oi_str = string.Empty;
		oi_str += Str_CharaId					+ '#' + characterId.ToString();         oi_str += ',';
		oi_str += Str_Exp						+ '#' + exp.ToString();        			oi_str += ',';
		oi_str += Str_ClothesIdTops				+ '#' + clothesIdTops.ToString();       oi_str += ',';
		oi_str += Str_ClothesIdBottoms			+ '#' + clothesIdBottoms.ToString();    oi_str += ',';
		oi_str += Str_ClothesIdHead				+ '#' + ClothesIdHead.ToString();       oi_str += ',';
		oi_str += Str_ClothesIdFace				+ '#' + clothesIdFace.ToString();       oi_str += ',';
		oi_str += Str_WeaponSlotCount			+ '#' + weaponSlotCount.ToString();     oi_str += ',';
		oi_str += Str_ReinforceBeginDate		+ '#' + reinforceBeginDate.Ticks.ToString();	oi_str += ',';
		// No trailing comma is written here, because each weapon and chat entry below adds its own
		// leading comma.
		oi_str += Str_ReinforceEndData			+ '#' + reinforceEndDate.Ticks.ToString();

		foreach( KeyValuePair<int,long> oi_data in weaponSlotTable )
		{
			oi_str += ','; oi_str += Str_WeaponSlot + oi_data.Key.ToString() + '#' + oi_data.Value.ToString();
		}
		for( int i = 0; i < MaxChatMessageSlot; ++ i )
		{
			oi_str += ','; oi_str += Str_ChatMessageId + i.ToString() + '#' + GetChatMessageId(i).ToString();
		}

		return oi_str;
	}
	
	/// <summary>
	/// セーブデータ解析
	/// </summary>
	/// <param name="i_Str">解析文字列</param>
	/// <returns>解析に成功したときtrue</returns>
	public bool ParseSaveDataString(string i_Str)
	{
		// Fields are not cleared first, so keys absent from the string keep their current values;
		// entries without exactly one '#' and unknown keys are skipped.
		if(!string.IsNullOrEmpty(i_Str))
		{
			string[] oi_split = i_Str.Split( ',' );
			foreach( string oi_splitItem in oi_split )
			{
				string[] oi_pair = oi_splitItem.Split( '#' );
				if( oi_pair.Length != 2 ) continue;
				
				if( oi_pair[0] == Str_CharaId ) {
					characterId = oi_pair[1].ToInt();
				}
				else if( oi_pair[0] == Str_Exp ) {
					exp = oi_pair[1].ToUInt();
				}
				else if( oi_pair[0] == Str_ClothesIdTops ) {
					clothesIdTops = oi_pair[1].ToInt();
				}
				else if( oi_pair[0] == Str_ClothesIdBottoms ) {
					clothesIdBottoms = oi_pair[1].ToInt();
				}
				else if( oi_pair[0] == Str_ClothesIdHead ) {
					clothesIdHead = oi_pair[1].ToInt();
				}
				else if( oi_pair[0] == Str_ClothesIdFace ) {
					clothesIdFace = oi_pair[1].ToInt();
				}
				else if( oi_pair[0] == Str_WeaponSlotCount ) {
					weaponSlotCount = oi_pair[1].ToInt(DefaultWeaponSlotCount);
				}
				else if( oi_pair[0] == Str_ReinforceBeginDate )
				{
					reinforceBeginDate = new DateTime(oi_pair[1].ToLong(), DateTimeKind.Utc);
				}
				else if( oi_pair[0] == Str_ReinforceEndData )
				{
					reinforceEndDate = new DateTime(oi_pair[1].ToLong(), DateTimeKind.Utc);
				}
				else if( oi_pair[0].IndexOf(Str_WeaponSlot) == 0 ) {
					string oi_str = oi_pair[0].Substring(Str_WeaponSlot.Length);
					int oi_idx = oi_str.ToInt(-1);
					long oi_val = oi_pair[1].ToLong();
					// Negative indices are dropped; any non-negative index is written, even one
					// beyond the usual slots.
					if( 0 <= oi_idx ) {
						weaponSlotTable[oi_idx] = oi_val;
					}
				}
				else if( oi_pair[0].IndexOf(Str_ChatMessageId) == 0)
				{
					string oi_str = oi_pair[0].Substring(Str_ChatMessageId.Length);
					int oi_idx = oi_str.ToInt(-1);
					int oi_val = oi_pair[1].ToInt();
					if (0 <= oi_idx)
					{
						SetChatMessageId(oi_idx, oi_val);
					}
				}
			}
			
			// Parsing succeeds only when a valid character ID was read; otherwise everything
			// parsed is discarded by Clear and false is returned.
			if( characterId != CCharacterDefDB.InvalidCharacterId )
			{
				return true;
			}
		}
		
		Clear();
		return false;
	}
}
