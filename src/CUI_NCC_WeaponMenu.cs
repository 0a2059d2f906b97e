/*
 * Base behaviour for the weapon menus of character customisation: it sorts the displayed weapon
 * list, runs weapon repair, instant repair finish and repair pickup, and writes weapon choices
 * into a character's slots. Each server action follows the same path: a confirmation window from
 * CreatePayMoneyConfWindow leads to a request sent through CWebSocketManager, a handler checks the
 * response status, and an Apply method copies the weapon or character record, saves it through
 * CSaveDataManager and refreshes the UI. In tutorial mode the request is skipped and the same
 * handler or Apply method runs at once, either with a success response built locally or by
 * applying the change directly. Derived menus supply the scroll data, preview item and repair
 * display by overriding the virtual members, whose base versions return empty values or do
 * nothing. m_DispWeaponList and m_CUIBuyWindowController are the state shared across these paths.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class CUI_NCC_WeaponMenu : CMonoBehaviour
{
	public readonly static string MESSAGE_HAVE_LIMIT_OVER = "所持枠がいっぱいなため、商品を購入できません。\r\n所持枠を拡張してください。";

	public enum ESortType
	{
		/// <summary>
		/// Values are used as indexes into m_SortTypeStrList, so the order of these members must
		/// match the order of that array's labels.
		/// </summary>
		RARITY,             // レア度.
		ATTACK_MAN,         // 対人攻撃力.
		ATTACK_OBJ,         // 対物攻撃力.
		WEAIT,              // 重量 (弱い順).
		IN_BULLET,          // 装弾数.
		RESERVE_BULLET,     // 予備弾数.
		COLLECTION_BULLET_RATE, // 集弾率.
		DISTANCE,			// 有効射程距離
		SHOT_RATE,          // 射撃間隔(発射レート).
		BURST,              // 射撃モード(バースト).
		BREAK_DEGREE,       // 耐久力できセット.
		GET,                // 入手日時.
	}

	protected enum EMessageWindowType
	{
		REPAIR_NOW_FINISH,		// 修理短縮時
		REPAIR_EQUIPING_TO_DUST, // 装備中の武器を修理時
		REPAIR, // 修理時
		WEAIT_OVER,             // 重量オーバー.
		SELECT_EQUIP,           // どのキャラに装備させるか選択する時.
		BUY,					// 武器購入時.
		BUY_TO_EQUIP,			// 装備している武器を購入した時
		HAVE_LIMIT_OVER,		// 所持オーバー
		IMPOSSIBLE_ACTION_IS_MATCHING,	// 戦闘準備中は修理と即時完了ができません
		MULTI_DUSTASSAULT,		// マルチダストアサルトを装備している
		REMOVE,					// 装備切り替え時
	}


	[SerializeField]protected CScrollEx m_ScrollEx;
	[SerializeField]protected Dropdown m_SortDrowDown;
	[SerializeField]protected CUIBuyWindowController m_CUIBuyWindowController;

	/// <summary>
	/// Item views created for the scroll list; nothing in this class fills or reads this list.
	/// </summary>
	protected List<CUI_NCC_SelectWeaponScrollExItemView> m_ScrollExViewList = new List<CUI_NCC_SelectWeaponScrollExItemView>();

	/// <summary>
	/// Display labels indexed by the ordinal of ESortType: twelve entries for twelve enum values,
	/// in the same order.
	/// </summary>
	protected string[] m_SortTypeStrList = new string[]{ "レア度", "対人攻撃力", "対物攻撃力", "重量", "装弾数", "予備装弾", "集弾率", "有効射程距離", "発射レート", "バースト", "耐久度", "入手" };

	/// <summary>
	/// Weapons currently shown in the menu; SortParamWeapon reorders it in place, and
	/// DispOffNewMarkToSave clears the new flag on its entries.
	/// </summary>
	protected List<CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData> m_DispWeaponList = new List<CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData>();
	protected readonly EWeaponType[] m_SetWeaponCategoryList =  new EWeaponType[]{ EWeaponType.Handgun,
															EWeaponType.AssaultRifle,
															EWeaponType.SubmachineGun,
															EWeaponType.Shotgun,
															EWeaponType.SniperRifle,
															EWeaponType.RocketLauncher,
                                                            EWeaponType.GrenadeLauncher,
															};

	protected readonly string MESSAGE_WEAIT_OVER = "重量オーバーです。";
	/// <summary>
	/// Takes one format argument, placed before the question.
	/// </summary>
	protected readonly string MESSAGE_SELECT_EQUIP = "{0}が装備中の武器を装備しますか？\r\n<color=red>※装備する場合、もともと装備していたキャラの装備は解除されます。</color>";

	/// <summary>
	/// Text added below the repair confirmation; CreatePayMoneyConfWindow fills {0} with the first
	/// name of the character that has the weapon equipped.
	/// </summary>
	protected readonly string MESSAGE_REPAIR_EQUIPING_TO_DUST_OPTION = "\r\n<color=red>※この武器は、{0}が装備中です。\r\n装備中の武器を修理すると装備解除されます。</color>";
	protected readonly string MESSAGE_BUY_TO_EQUIP_OPTION = "\r\n<color=red>※装備中の武器がある場合、現在装備中の武器と入れ替わります。</color>";
	protected readonly string MESSAGE_IMPOSSIBLE_ACTION_IS_MATCHING = "戦闘準備中は修理と即時完了ができません。";
	protected readonly string MESSAGE_MULTI_DUSTASSAULT = "既にダストアサルトは装備しています。";
	protected readonly string MESSAGE_REMOVE = "装備を外しますか？";

	protected string GetSortTypeName(ESortType i_SortType)
	{
		// No range check: a value outside the twelve defined sort types throws
		// IndexOutOfRangeException.
		return m_SortTypeStrList[(int)i_SortType];
	}
	
	/// <summary>
	/// スクロール対象のデータ数を取得
	/// </summary>
	/// <returns></returns>
	virtual public int GetNowScrollDataCount()
	{
		// The base menu has no scroll data; derived menus override this together with the
		// GetScrollItemData overloads.
		return 0;
	}

	/// <summary>
	/// スクロールアイテム一個に対してデータを２つ使用するか？
	/// </summary>
	/// <returns></returns>
	virtual public bool IsScrollTwoItem()
	{
		return false;
	}

	/// <summary>
	/// スクロールするアイテムに対応するデータを取得
	/// </summary>
	/// <param name="i_Index">Index.</param>
	virtual public CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData GetScrollItemData(int i_Index)
	{
		return null;
	}

	/// <summary>
	/// Used by menus that show two data entries per scroll item (see IsScrollTwoItem); the base
	/// version logs an error and returns null for both outputs, so a menu that answers true must
	/// override it.
	/// </summary>
	virtual public void GetScrollItemData(int i_Index, out CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData o_Data1, out CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData o_Data2)
	{
		Debug.LogError("こちらは対応していない取得関数");
		o_Data1 = null;
		o_Data2 = null;
	}

	/// <summary>
	/// 左上にあるプレビューのアイテムデータ取得
	/// </summary>
	virtual public CNCC_WeaponItemData GetPreviewItemDate()
	{
		return null;
	}
	
	protected virtual void ApplyUI_SetRepairNowFinish(CUI_HaveWeaponItem i_Item)
	{
		// Builds a copy of the saved weapon record, changes the copy and writes it back, rather
		// than editing the stored record in place.
		IUserWeaponData userWeaponData = SaveMan.UserData.GetWeaponData(i_Item.m_ItemData.m_BelongingId);
		CUserWeaponData changeWeaponDate = new CUserWeaponData(userWeaponData);
		// With a duration of zero, the repair window starts and ends at the current server time,
		// so the weapon counts as repaired at once.
		int duration = 0;
		DateTime repairStart = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
		DateTime repairEnd = repairStart.AddSeconds(duration);
		changeWeaponDate.SetRepair(repairStart, repairEnd);
		SaveMan.UserData.SetWeaponData(changeWeaponDate);
		SaveMan.SaveUserData();
	}

	protected virtual void Apply_GetRepairEndWeapon(CUI_HaveWeaponItem i_Item)
	{
		// Clears the repair state on a copy of the saved record and writes it back, after the
		// server or the tutorial path has confirmed the pickup.
		IUserWeaponData userWeaponData = SaveMan.UserData.GetWeaponData(i_Item.m_ItemData.m_BelongingId);
		CUserWeaponData changeWeaponDate = new CUserWeaponData(userWeaponData);
		changeWeaponDate.ResetRepair();
		SaveMan.UserData.SetWeaponData(changeWeaponDate);
		SaveMan.SaveUserData();
	}

	/// <summary>
	/// Hook for derived menus to show a repair that has just started; the base version does
	/// nothing.
	/// </summary>
	protected virtual void ApplyUI_StartRepair(CUI_HaveWeaponItem i_Item, DateTime i_BeginTime, DateTime i_EndTime, float i_RepairRatio)
	{
	}

	/// <summary>
	/// With no server response (the tutorial path), the repair window is computed locally;
	/// otherwise the server's start and end times are used, so the saved times match the server.
	/// </summary>
	protected void ApplyUI_StartRepair(CUI_HaveWeaponItem i_Item, PBWeaponRepairResp i_pbRepairResp = null)
	{
		IUserWeaponData userWeaponData = SaveMan.UserData.GetWeaponData(i_Item.m_ItemData.m_BelongingId);
		CUserWeaponData changeWeaponDate = new CUserWeaponData(userWeaponData);

		DateTime repairStart;
		DateTime repairEnd;
		if( i_pbRepairResp == null ) {
			// Example: a computed duration of 600 with a current time of 12:00:00 gives a repair
			// from 12:00:00 to 12:10:00, because the value is added as seconds.
			int duration = CUserData.CalcWeaponRepairDuration(SaveMan.UserData.GetWeaponData(i_Item.m_ItemData.m_BelongingId));
			repairStart = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
			repairEnd = repairStart.AddSeconds(duration);
		}
		else {
			// The response fields are read as DateTime ticks and marked as UTC.
			repairStart = new DateTime( i_pbRepairResp.RepairStartDate, DateTimeKind.Utc );
			repairEnd = new DateTime( i_pbRepairResp.RepairEndDate, DateTimeKind.Utc );
		}
		changeWeaponDate.SetRepair( repairStart, repairEnd );

		SaveMan.UserData.SetWeaponData( changeWeaponDate );
		SaveMan.SaveUserData();

		// Saves before calling the UI hook, and passes the progress ratio measured at the current
		// server time, so derived menus can draw the bar without recomputing the window.
		ApplyUI_StartRepair( i_Item, repairStart, repairEnd, changeWeaponDate.CheckRepairRatio( CMonoSingleton<CWebRequestManager>.Instance.NowTime ) );
	}


	protected void StartRepair(CUI_HaveWeaponItem i_Item)
	{
		// Tutorial mode makes no request and starts the repair with the locally computed window.
		if( AGameInfo.Current.IsTutorialMode ) {
			ApplyUI_StartRepair( i_Item );
		}
		else {
			CMonoSingleton<CWebSocketManager>.Instance.Send(new PBWeaponRepair(i_Item.m_ItemData.m_BelongingId)
			                    , this
			                    , (i_Result, i_pbRespObj) =>
			                    {
                                    // The buy window controller is activated before the error
                                    // check, because the common error check and the error window
                                    // both show their messages through its message window.
                                    m_CUIBuyWindowController.gameObject.SetActive(true);
                                    // Nothing further runs when the common check reports a
                                    // communication error; the error is left to that check's
                                    // message window.
                                    if (!CUIBuyWindowController.IsCommonErrorCheck(i_Result, m_CUIBuyWindowController.GetCmnMessageWin()))
                                    {
				                        bool isSuccess = false;
				                        string resultStatus = string.Empty;
				                        PBWeaponRepairResp castPbObj = i_pbRespObj as PBWeaponRepairResp;
				                        if (castPbObj == null)
				                        {
					                        resultStatus = "resonce is Null";
				                        }
				                        else
				                        {
					                        resultStatus = castPbObj.status.ToString();

					                        if (castPbObj.status == PBWeaponRepairResp.Status.SUCCESS)
					                        {
						                        isSuccess = true;
					                        }
                                        }

                                        if (isSuccess)
                                        {
                                            // Only a SUCCESS status applies the repair, using the
                                            // times taken from the response.
                                            ApplyUI_StartRepair(i_Item, castPbObj);
                                        }
                                        else
                                        {
                                            CUIBuyWindowController.CreateErrorWindow(m_CUIBuyWindowController.GetCmnMessageWin(), CUIBuyWindowController.ERROR_MSG_ERROR);
                                            Debug.LogError("Error : " + resultStatus);
                                        }
				                    }
			                    }
			                    , EWebSockSelect.Request
			);
		}
	}

	public void OnClick_GetRepairEndWeapon(CUI_HaveWeaponItem i_Item)
	{
		// Checks that the current game info is valid before reading its tutorial flag, unlike
		// StartRepair, which reads it directly.
		if( CObjectExtension.CheckValid(AGameInfo.Current) && AGameInfo.Current.IsTutorialMode ) {
			// チュートリアルの場合は接続しない.
			PBWeaponRepairReceiptResp resp = new PBWeaponRepairReceiptResp();
			resp.status = PBWeaponRepairReceiptResp.Status.SUCCESS;
			OnRepairEndWeapon( i_Item, EWebSockResult.Success, resp );
		}
		else {
			PBWeaponRepairReceipt pb = new PBWeaponRepairReceipt();
			// The request takes a list of weapon IDs; this call always sends exactly one.
			pb.WeaponIds = new List<long>();
			pb.WeaponIds.Add( i_Item.m_ItemData.m_BelongingId );
			CMonoSingleton<CWebSocketManager>.Instance.Send(pb
				, this
				, (i_Result, i_pbRespObj) =>
				{
					OnRepairEndWeapon( i_Item, i_Result, i_pbRespObj );
				}
				, EWebSockSelect.Request
			);
		}
	}


	private void OnRepairEndWeapon(CUI_HaveWeaponItem i_Item, EWebSockResult i_Result, object i_pbRespObj)
	{
		m_CUIBuyWindowController.gameObject.SetActive(true);
		if (!CUIBuyWindowController.IsCommonErrorCheck(i_Result, m_CUIBuyWindowController.GetCmnMessageWin()))
		{
			bool isSuccess = false;
			string resultStatus = string.Empty;
			PBWeaponRepairReceiptResp castPbObj = i_pbRespObj as PBWeaponRepairReceiptResp;
			if (castPbObj == null)
			{
				resultStatus = "responce is Null";
			}
			else
			{
				resultStatus = castPbObj.status.ToString();

				if (castPbObj.status == PBWeaponRepairReceiptResp.Status.SUCCESS)
				{
					isSuccess = true;
				}
			}
			// 複数IDの場合は成否をみるように.
			if( castPbObj != null && castPbObj.RepaireReceipts != null ) {
				foreach(var item in castPbObj.RepaireReceipts) {
					if( item.status != PBWeaponRepairReceiptResp.RepairReceipt.Status.SUCCESS ) {
						isSuccess = false;
						break;
					}
				}
			}

			if (isSuccess)
			{
				Apply_GetRepairEndWeapon(i_Item);
			}
			else
			{
				CUIBuyWindowController.CreateErrorWindow(m_CUIBuyWindowController.GetCmnMessageWin(), CUIBuyWindowController.ERROR_MSG_ERROR);
				Debug.LogError("Error : " + resultStatus);
			}
		}
	}

	protected void SetRepairNowFinish(CUI_HaveWeaponItem i_Item)
	{
		// Tutorial mode skips the server and passes a locally built success response to the same
		// handler.
		if( CObjectExtension.CheckValid(AGameInfo.Current) && AGameInfo.Current.IsTutorialMode ) {
			// チュートリアルの場合は接続しない.
			PBWeaponSpeedRepairResp resp = new PBWeaponSpeedRepairResp();
			resp.status = PBWeaponSpeedRepairResp.Status.SUCCESS;
			OnSetRepairNowFinish( i_Item, EWebSockResult.Success, resp );
		}
		else {

			CMonoSingleton<CWebSocketManager>.Instance.Send(new PBWeaponSpeedRepair(i_Item.m_ItemData.m_BelongingId)
				, this
				, (i_Result, i_pbRespObj) =>
				{
					OnSetRepairNowFinish( i_Item, i_Result, i_pbRespObj );
				}
				, EWebSockSelect.Request
			);
		}
	}

	/// <summary>
	/// On success it sets a zero-length repair window, which finishes the repair; on failure it
	/// shows the common error window and logs the status.
	/// </summary>
	private void OnSetRepairNowFinish(CUI_HaveWeaponItem i_Item, EWebSockResult i_Result, object i_pbRespObj)
	{
		m_CUIBuyWindowController.gameObject.SetActive(true);
		if (!CUIBuyWindowController.IsCommonErrorCheck(i_Result, m_CUIBuyWindowController.GetCmnMessageWin()))
		{
			bool isSuccess = false;
			string resultStatus = string.Empty;
			PBWeaponSpeedRepairResp castPbObj = i_pbRespObj as PBWeaponSpeedRepairResp;
			if (castPbObj == null)
			{
				resultStatus = "resonce is Null";
			}
			else
			{
				resultStatus = castPbObj.status.ToString();

				if (castPbObj.status == PBWeaponSpeedRepairResp.Status.SUCCESS)
				{
					isSuccess = true;
				}
			}

			if (isSuccess)
			{
				ApplyUI_SetRepairNowFinish(i_Item);
			}
			else
			{
				CUIBuyWindowController.CreateErrorWindow(m_CUIBuyWindowController.GetCmnMessageWin(), CUIBuyWindowController.ERROR_MSG_ERROR);
				Debug.LogError("Error : " + resultStatus);
			}
		}
	}

	/// <summary>
	/// Finds the character and slot that hold the weapon with this belonging ID; both outputs are
	/// -1 and the result is false when no character has it equipped or the ID is -1.
	/// </summary>
	public static bool GetEquipCharaIdAndSlotIndex( long i_BelongingId, out int o_CharacterId, out int o_SlotIndex )
	{
		o_CharacterId = o_SlotIndex = -1;
		IUserWeaponData weapon = null;
		// An ID of -1 skips the lookup, so a null weapon is passed to GetWeaponEquipCharacterData.
		if( i_BelongingId != -1L ) {
			weapon = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetWeaponData( i_BelongingId );
		}
		ICharacterDef equipCharacter = CUI_NCC_WeaponItem.GetWeaponEquipCharacterData(weapon);

		if ( equipCharacter != null) {
			IUserCharacterData equipCharacterDat = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(equipCharacter.Id);
			// 装備スロット選択.
			for( int i = 0 ; i < CUI_NCC_SelectWeaponMenu.SLOT_NUM ; i++ ) {
				if( i_BelongingId == equipCharacterDat.GetWeaponBelongingId(i) ) {
					o_CharacterId = equipCharacter.Id;
					o_SlotIndex = i;
					return true;
				}
			}
		}
		return false;
	}


	/// <summary>
	/// Puts a weapon into one slot of a character and reports the result through i_FinishAction,
	/// which is called at once in tutorial mode and for an unknown character, and otherwise from
	/// the server callback.
	/// </summary>
	protected static void SetEquipWeapon(int i_CharacterId, int i_SlotIndex, long i_WeaponBelongingId, MonoBehaviour i_GameObject, CUICmnMessageWin i_CmnMessageWin, Action<bool> i_FinishAction)
	{
		bool isSuccess = false; ;

		ECharacter characterType = CMonoSingleton<CResourceManager>.Instance.DB.ChatacterIdToType(i_CharacterId);

		// A character ID with no known type fails at once with false, before any save data is
		// touched.
		if (characterType == ECharacter.Unknown)
		{
			if (i_FinishAction != null) i_FinishAction(isSuccess);
			return;
		}
		// The change is made on a copy; outside the tutorial the save data is only updated after
		// the server returns SUCCESS.
		CUserCharacterData newCharacterData = new CUserCharacterData(CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(i_CharacterId));
		newCharacterData.weaponSlotTable[i_SlotIndex] = i_WeaponBelongingId;


		if( AGameInfo.Current.IsTutorialMode ) {
			CMonoSingleton<CSaveDataManager>.Instance.UserData.SetCharacterData(newCharacterData);
			CMonoSingleton<CSaveDataManager>.Instance.SaveUserData();
			isSuccess = true;
			if (i_FinishAction != null) i_FinishAction(isSuccess);
		}
		else {
			PBCustomizeWeapon pb = new PBCustomizeWeapon();
			// The request carries the character type converted to int, not the character ID passed
			// in.
			pb.CharacterId = (int)characterType;
			pb.Slot1Id = newCharacterData.GetWeaponBelongingId(0);
			pb.Slot2Id = newCharacterData.GetWeaponBelongingId(1);
			// Slots beyond the character's slot count are sent as -1. Example: a character with 2
			// slots sends -1 for slots 3 and 4.
			if (newCharacterData.WeaponSlotCount >= 3)
				pb.Slot3Id = newCharacterData.GetWeaponBelongingId(2);
			else
				pb.Slot3Id = -1L;
			if (newCharacterData.WeaponSlotCount >= 4)
				pb.Slot4Id = newCharacterData.GetWeaponBelongingId(3);
			else
				pb.Slot4Id = -1L;

			CMonoSingleton<CWebSocketManager>.Instance.Send(pb
															, i_GameObject
				, (i_Result, i_pbRespObj) =>
				{
					// When the common check reports a communication error, i_FinishAction is not
					// called at all, so callers waiting on it get no result in that case.
					if (!CUIBuyWindowController.IsCommonErrorCheck(i_Result, i_CmnMessageWin))
					{
						string resultStatus = string.Empty;
						PBCustomizeWeaponResp castPbObj = i_pbRespObj as PBCustomizeWeaponResp;
						if (castPbObj == null)
						{
							resultStatus = "resonce is Null";
						}
						else
						{
							resultStatus = castPbObj.status.ToString();
							switch (castPbObj.status)
							{
								case PBCustomizeWeaponResp.Status.SUCCESS:
									isSuccess = true;
									break;
							}
						}
						if (isSuccess)
						{
							CMonoSingleton<CSaveDataManager>.Instance.UserData.SetCharacterData(newCharacterData);
							CMonoSingleton<CSaveDataManager>.Instance.SaveUserData();
						}
						else
						{
							// エラーメッセージ.
							CUIBuyWindowController.CreateErrorWindow(i_CmnMessageWin, CUIBuyWindowController.ERROR_MSG_ERROR);
							Debug.LogError("Error : " + resultStatus);
						}

						if (i_FinishAction != null) i_FinishAction(isSuccess);
					}
				}
				, EWebSockSelect.Request
			);
		}
	}







	// ソートアルゴリズム(Id)
	protected int SortBelongingId(CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData i_DataA, CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData i_DataB)
	{
		// Weapons the user doesn't own get -1, so owned weapons with higher IDs sort ahead of
		// them.
		long ABId = -1;
		long BBId = -1;
		if (i_DataA.IsUserHaveWeapon()) ABId = i_DataA.m_UserWeaponData.BelongingId;
		if (i_DataB.IsUserHaveWeapon()) BBId = i_DataB.m_UserWeaponData.BelongingId;

		if (BBId != ABId)
		{
			// Sorts by descending belonging ID. Example: A = 5 and B = 9 gives 1, so B comes
			// first.
			return ABId >= BBId ? -1 : 1;
		}
		return 0;
	}
	// ソートアルゴリズム(DefId)
	protected int SortWeaponId(CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData i_DataA, CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData i_DataB)
	{
		if (i_DataA.m_WeaopnId != i_DataB.m_WeaopnId)
		{
			// Ascending by weapon definition ID, using subtraction. Example: 3 and 7 give -4, so
			// the weapon with ID 3 comes first; ties fall back to the belonging ID order.
			return i_DataA.m_WeaopnId - i_DataB.m_WeaopnId;
		}
		return SortBelongingId(i_DataA, i_DataB);
	}
	// ソートアルゴリズム(パラメータ系)
	protected int SortParam<T>(bool i_AscendingOrder, T i_ParamA, T i_ParamB, CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData i_DataA, CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData i_DataB) where T : IComparable
	{
		// Compares on the chosen parameter first and breaks ties by weapon ID and then belonging
		// ID, so weapons with equal values still get a fixed order.
		if (i_ParamA.CompareTo(i_ParamB) != 0)
		{
			// When i_AscendingOrder is false the comparison is reversed. Example: rarities 2 and 5
			// give 5.CompareTo(2) > 0, so the rarity 5 weapon comes first.
			return i_AscendingOrder ? i_ParamA.CompareTo(i_ParamB) : i_ParamB.CompareTo(i_ParamA);
		}
		return SortWeaponId(i_DataA, i_DataB);
	}

	/// <summary>
	/// Looks up the singleton on each access; the reference is not cached.
	/// </summary>
	protected CSaveDataManager SaveMan
	{
		get
		{
			return CMonoSingleton<CSaveDataManager>.Instance;
		}
	}
	protected CResourceManager ResMan
	{
		get
		{
			return CMonoSingleton<CResourceManager>.Instance;
		}
	}

	/// <summary>
	/// The coin price comes from the repair duration of the weapon's current save state, so it
	/// changes as that state changes.
	/// </summary>
	protected int GetWeaponRepairPriceGMoney(long i_WeaponBelongingId)
	{
		// 修理費コイン
		int duration = CUserData.CalcWeaponRepairDuration(SaveMan.UserData.GetWeaponData(i_WeaponBelongingId));
		return CUserData.CalcWeaponRepairPriceGMoney(duration);
	}

	protected int GetWeaponNowRepairFinishPriceRMoney(long i_WeaponBelongingId)
	{
		// 修理完了費チップ
		int duration = CUserData.CalcWeaponRepairDuration(SaveMan.UserData.GetWeaponData(i_WeaponBelongingId));
		// Priced from the same duration as a normal repair, but with the instant-finish price
		// function.
		return CUserData.CalcWeaponInstantRepairPriceRMoney(duration, false);
	}

	/// <summary>
	/// Clears a character's slot. If every other slot is empty (ID 0), the first default weapon is
	/// put in that slot instead, so this call leaves the character with at least one weapon.
	/// </summary>
	public static void SetEquipDustWeapon(int i_CharacterId, int i_SlotIndex, MonoBehaviour i_GameObject, CUICmnMessageWin i_CmnMessageWin, Action<bool> i_FinishAction = null)
	{
		IUserCharacterData charData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(i_CharacterId);

		bool otherSlotIsAllEmpty = true;
		// Example: with 2 slots and slot 0 being cleared, an empty slot 1 makes the slot take
		// DefaultWeaponBelongingIdList[0]; a weapon in slot 1 makes it take 0.
		for( int i = 0 ; i < charData.WeaponSlotCount ; i++ ) {
			if( i != i_SlotIndex ) {
				if( charData.GetWeaponBelongingId(i) != 0L ) {
					otherSlotIsAllEmpty = false;
					break;
				}
			}
		}
		long equipBelongingId = 0L;
		if( otherSlotIsAllEmpty ) {
			equipBelongingId = CResourceManager.DefaultWeaponBelongingIdList[0];
		}
		else {
			equipBelongingId = 0L;
		}
		SetEquipWeapon( i_CharacterId, i_SlotIndex, equipBelongingId, i_GameObject, i_CmnMessageWin, i_FinishAction );
	}
	
	/// <summary>
	/// 確認メッセージウィンドウ作成
	/// </summary>
	/// <param name="i_WindowType">I_ window type.</param>
	protected void CreatePayMoneyConfWindow( EMessageWindowType i_WindowType, CUI_HaveWeaponItem i_Item = null)
	{
		// Only the three repair types are handled; every other window type only writes a log line,
		// although the controller has already been activated.
		m_CUIBuyWindowController.gameObject.SetActive(true);
		switch (i_WindowType) {
		case EMessageWindowType.REPAIR:
			{
				int repairPriceGMoney = GetWeaponRepairPriceGMoney(i_Item.m_ItemData.m_BelongingId);
				IWeaponDef weaponDef = ResMan.DB.GetWeaponDef(i_Item.m_ItemData.m_DefId);
				// One of the two price arguments is -1: a normal repair passes only the coin
				// price, and the instant finish passes only the chip price.
				m_CUIBuyWindowController.StartPayMoneyConf(weaponDef.Name
				                                    , -1
				                                    , repairPriceGMoney
				                                    , "修理"
				                                    , ( result ) =>
				                                    {
														if( result == true ) {
															StartRepair(i_Item);
															
														}
														// The window is hidden as soon as the user answers,
														// before the repair request returns; the response
														// handlers activate it again to show errors.
														m_CUIBuyWindowController.gameObject.SetActive(false);
													}
				                                    , string.Empty
				                                    );
				break;
			}
		case EMessageWindowType.REPAIR_NOW_FINISH:
			{
				int repairNowFinishGChip = GetWeaponNowRepairFinishPriceRMoney(i_Item.m_ItemData.m_BelongingId);
				IWeaponDef weaponDef = ResMan.DB.GetWeaponDef(i_Item.m_ItemData.m_DefId);
				m_CUIBuyWindowController.StartPayMoneyConf(weaponDef.Name
				                                    , repairNowFinishGChip
				                                    , -1
				                                    , "修理完了"
				                                    , ( result ) =>
				                                    {
														if( result == true ) {
															SetRepairNowFinish(i_Item);
														}
														m_CUIBuyWindowController.gameObject.SetActive(false);
													}
				                                    , string.Empty
				);
				break;
			}
		case EMessageWindowType.REPAIR_EQUIPING_TO_DUST :
			{
				int characterId=0;
				int slotIndex=0;
				// Character and slot must be found before formatting the message, because the text
				// names the character that has the weapon equipped.
				GetEquipCharaIdAndSlotIndex( i_Item.m_ItemData.m_BelongingId, out characterId, out slotIndex );

				string remarks = string.Format(MESSAGE_REPAIR_EQUIPING_TO_DUST_OPTION, ResMan.DB.GetCharacterDef(characterId).FirstName);
				int repairPriceGchip = GetWeaponRepairPriceGMoney(i_Item.m_ItemData.m_BelongingId);
				IWeaponDef weaponDef = ResMan.DB.GetWeaponDef(i_Item.m_ItemData.m_DefId);
				m_CUIBuyWindowController.StartPayMoneyConf(weaponDef.Name
				                                    , -1
				                                    , repairPriceGchip
				                                    , "修理"
				                                    , ( result ) =>
				                                    {
															if( result == true ) {
																// An equipped weapon is first taken off the
																// character, and the repair starts only if that
																// update succeeds; this is why the price is asked
																// first and both requests are chained.
																SetEquipDustWeapon(characterId, slotIndex, this, m_CUIBuyWindowController.GetCmnMessageWin()
																					, i_Result =>
																					{
																						if( i_Result ) {
																							StartRepair(i_Item);
																						}
																					}
																);
															}
															m_CUIBuyWindowController.gameObject.SetActive(false);
														}
				                                    , remarks
				);
				break;
			}
		default:
			Debug.Log("CreatePayMoneyConfWindow..." + i_WindowType);
			break;
		}
	}

	// 修理完了ボタンを押した時.
	public virtual void OnClick_RepairNowFinishConf(CUI_HaveWeaponItem i_Item)
	{
		IUserWeaponData useritemData = SaveMan.UserData.GetWeaponData(i_Item.m_ItemData.m_BelongingId);
		// The instant finish is only offered while the weapon is in the Repairing state at the
		// current server time; in any other state the click is ignored.
		if( useritemData.CheckRepairState( CMonoSingleton<CWebRequestManager>.Instance.NowTime ) != ERepairState.Repairing ) {
			return;
		}
		CreatePayMoneyConfWindow(EMessageWindowType.REPAIR_NOW_FINISH, i_Item);
	}

	protected void DispOffNewMarkToSave(IUserWeaponData i_UserWeaponData, CUI_HaveWeaponItem i_Item)
	{
		// Does nothing when the weapon isn't marked new; otherwise it clears the flag in save
		// data, in the matching display entry and on the item's icon, in that order.
		if (SaveMan.UserData.IsWeaponNew(i_UserWeaponData.BelongingId))
		{
			SaveMan.UserData.SetWeaponNew(i_UserWeaponData.Def.Id, false);
			SaveMan.SaveUserData();
			foreach (var obj in m_DispWeaponList)
			{
				// Only the first display entry with the same belonging ID is updated.
				if (obj.m_UserWeaponData != null && obj.m_UserWeaponData.BelongingId == i_UserWeaponData.BelongingId)
				{
					obj.m_NewFlag = false;
					break;
				}
			}
			i_Item.SetActiveNewIcon(false, CUI_NewDispItem.NEW_MARK_TYPES.GET_ITEM);
		}
	}

	/// <summary>
	/// 武器のパラメーに応じてソート
	/// </summary>
	/// <param name="i_SortType">I_sort type.</param>
	protected void SortParamWeapon(ESortType i_SortType)
	{
		// 指定のパラメータでソート
		switch (i_SortType)
		{
			// Most parameters sort in descending order; fire interval and break degree sort in
			// ascending order. COLLECTION_BULLET_RATE and GET reach the default case, which only
			// logs and leaves the list as it is before the new-weapon step.
			case ESortType.RARITY:
				m_DispWeaponList.Sort((a, b) => SortParam(false, a.Rarity, b.Rarity, a, b));
				break;
			case ESortType.ATTACK_MAN:
				m_DispWeaponList.Sort((a, b) => SortParam(false, a.DamageToHuman, b.DamageToHuman, a, b));
				break;
			case ESortType.ATTACK_OBJ:
				m_DispWeaponList.Sort((a, b) => SortParam(false, a.DamageToMaterial, b.DamageToMaterial, a, b));
				break;
			case ESortType.WEAIT:
				m_DispWeaponList.Sort((a, b) => SortParam(false, a.Weight, b.Weight, a, b));
				break;
			case ESortType.IN_BULLET:
				m_DispWeaponList.Sort((a, b) => SortParam(false, a.MaxMagazineAmmoCount, b.MaxMagazineAmmoCount, a, b));
				break;
			case ESortType.RESERVE_BULLET:
				m_DispWeaponList.Sort((a, b) => SortParam(false, a.MaxSpareAmmoCount, b.MaxSpareAmmoCount, a, b));
				break;
			case ESortType.BURST:
				m_DispWeaponList.Sort((a, b) => SortParam(false, a.BurstFireCount, b.BurstFireCount, a, b));
				break;
			case ESortType.DISTANCE:
				m_DispWeaponList.Sort((a, b) => SortParam(false, a.MaxRange, b.MaxRange, a, b));
				break;
			case ESortType.SHOT_RATE:
				m_DispWeaponList.Sort((a, b) => SortParam(true, a.FireInterval, b.FireInterval, a, b));
				break;
			case ESortType.BREAK_DEGREE:
				m_DispWeaponList.Sort((a, b) => SortParam(true, a.GetBreakDegree(false), b.GetBreakDegree(false), a, b));
				break;
			default:
				Debug.Log("例外ソート");
				break;
		}

		// Newの武器だけとって別ソート、その後元に戻して結合
		var newWeaponList = new List<CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData>(m_DispWeaponList);
		// Iterating from the end keeps the copy's indexes aligned with m_DispWeaponList, so
		// m_DispWeaponList[i] names the same entry that sits at index i of the copy.
		for (int i = newWeaponList.Count - 1; i >= 0; i--)
		{
			if (newWeaponList[i].m_UserWeaponData == null || newWeaponList[i].m_NewFlag == false)
			{
				newWeaponList.Remove(m_DispWeaponList[i]);
			}
		}

		if (newWeaponList.Count > 0)
		{
			// New weapons are ordered by descending belonging ID. This replaces the parameter
			// order for these entries, and all of them have user data, so the comparison never
			// reads a null.
			newWeaponList.Sort((a, b) => b.m_UserWeaponData.BelongingId != a.m_UserWeaponData.BelongingId ? a.m_UserWeaponData.BelongingId >= b.m_UserWeaponData.BelongingId ? -1 : 1 : 0 );

			// Removes the new entries from the main list, then puts the sorted new entries at its
			// start. Example: with new IDs 12 and 15, the list begins 15, 12, followed by the
			// other weapons in parameter order.
			for (int i = m_DispWeaponList.Count - 1; i >= 0; i--)
			{
				if (m_DispWeaponList[i].m_UserWeaponData != null && m_DispWeaponList[i].m_NewFlag == true)
				{
					m_DispWeaponList.Remove(m_DispWeaponList[i]);
				}
			}
			m_DispWeaponList.InsertRange(0, newWeaponList);
		}
	}



}
