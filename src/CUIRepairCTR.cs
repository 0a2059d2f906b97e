/*
 * Runs the repair panel for one weapon. The caller assigns the weapon data and definition, then
 * calls LifeSet and IsRepair. IsRepair reads the repair state against the server clock and
 * switches between three button layouts. While a repair is running, a coroutine refreshes the
 * countdown text and a shrinking bar once a second, then checks the state again. The start and
 * finish buttons each run a coroutine that copies the stored weapon record, sets or clears its
 * repair, and saves behind a message window. It then swaps in the copy and calls IsRepair again.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CUIRepairCTR : MonoBehaviour{

	/// <summary>
	/// This message window is reused by both save coroutines, and the failure dialog reuses it too.
	/// </summary>
	[SerializeField] private CUICmnMessageWin mCUICmnMessageWin = null;

	[SerializeField] private Text mTxt_TimeValue = null;
	[SerializeField] private GameObject mGo_CmnMessageWin = null;
	[SerializeField] private GameObject mGo_TxtRepairOK = null;
	[SerializeField] private GameObject mGo_TxtRepairNO = null;
	[SerializeField] private GameObject mGo_RepairOK = null;
	[SerializeField] private GameObject mGo_RePairNo = null;
	[SerializeField] private GameObject mGo_RePairTime = null;
	[SerializeField] private GameObject mGo_RePairEnd = null;
	[SerializeField] private Image mIma_Life = null;
	/// <summary>
	/// Only this rect's width is rewritten while counting down. Its height is kept from the layout.
	/// </summary>
	[SerializeField] private RectTransform mRect_TimeLimit = null;

	private Button RepairBtn;

	/// <summary>
	/// Holds the state read at the latest IsRepair call.
	/// </summary>
	private ERepairState mERepairState = ERepairState.None;

	
	private IUserWeaponData _iUserWeaponData = null;
	public IUserWeaponData _IUserWeaponData { get { return _iUserWeaponData; } set { _iUserWeaponData = value; } }
	
	private IWeaponDef _iWeaponDef = null;
	public IWeaponDef _IWeaponDef { get { return _iWeaponDef; } set { _iWeaponDef = value; } }

	// Use this for initialization
	void Start() {

		// Both mGo_RepairOK and mGo_RePairEnd are dereferenced here, so they must be assigned.
		// Only a missing Button component on them is tolerated.
		RepairBtn = mGo_RepairOK.GetComponent<Button>();
		if( RepairBtn != null ) {
			RepairBtn.onClick.AddListener(PressRepairBtn);
		}

		Button EndRepairBtn = mGo_RePairEnd.GetComponent<Button>();
		if( EndRepairBtn != null ) {
			EndRepairBtn.onClick.AddListener(PressRePairEnd);
		}

	}
	
	// Update is called once per frame
	void Update() {
	}


	/// <summary>
	/// Fill is (durability at the weapon's level − fatigue) / durability. For example, durability
	/// 200 and fatigue 50 give 0.75. Both _iWeaponDef and _iUserWeaponData must already be set.
	/// </summary>
	public void LifeSet() {
		if( mIma_Life != null ) {
			var _IWeaponPerfStatus = _iWeaponDef.GetPerfParams(_iUserWeaponData.Level);
			float max = _IWeaponPerfStatus.Durability; // 最大値
			float fa = _iUserWeaponData.Fatigue; // 減った値
			float life = max - fa;
			mIma_Life.fillAmount = (float)(life / max) * 1f;
		}
	}

	/// <summary>
	/// Returns without changing the panel when no weapon data has been assigned.
	/// </summary>
	public void IsRepair() {
		if(_iUserWeaponData == null ) {
			return;
		}

		DateTime nowDate = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
		mERepairState = _IUserWeaponData.CheckRepairState(nowDate);
		switch( mERepairState ) {
		case ERepairState.None:
			// With no repair in progress, the fatigue value alone decides whether the start button
			// or the "cannot repair" pair is shown.
			IsFatigue(_IUserWeaponData);
			if( mGo_RePairTime != null ) {
				mGo_RePairTime.SetActive(false);
			}
			if( mGo_RePairEnd != null ) {
				mGo_RePairEnd.SetActive(false);
			}
			break;
		case ERepairState.Repairing:
			// Each call in this state starts a new countdown coroutine. Calling it again while one
			// is running leaves two loops updating the same text and bar.
			StartCoroutine(NowRepairCreate(_IUserWeaponData));
			break;
		case ERepairState.Repaired:
			// The finish button is shown without a null test, unlike in the None branch.
			NotRepair();
			mGo_RePairEnd.SetActive(true);
			break;
		}
	}

	System.Collections.IEnumerator NowRepairCreate( IUserWeaponData _IUserWeaponData ) {

		CUIRepair repair = new CUIRepair();

		DateTime dt = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
		// Remaining time is the stored end time minus the current server time.
		TimeSpan nowTs = _IUserWeaponData.RepairEndDate - dt;

		if( mTxt_TimeValue != null ) {
			mTxt_TimeValue.text = repair.RepairTime( nowTs );
		}
		OnRepair();

		// The loop stops after 100 passes, about 100 seconds at one pass per second, or as soon as
		// the remaining time reaches zero. The closing IsRepair call starts a fresh loop if the
		// repair is still running. A 3-minute repair from RepairSave therefore spans two loops.
		const int FRAME_LIMIT = 100;
		int cnt = FRAME_LIMIT;

		float Heigh = mRect_TimeLimit.sizeDelta.y;
		float Total = mRect_TimeLimit.sizeDelta.x;
		Debug.Log(Total);
		Vector2 vec = Vector2.zero;
		vec.y = Heigh;

		while (cnt > 0) {

			dt = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
			nowTs  = _IUserWeaponData.RepairEndDate - dt;
			cnt--;
			// Forcing cnt to zero makes this pass wait a single frame instead of a second, so the
			// state is checked again promptly.
			if( nowTs <= TimeSpan.Zero ) {
				cnt = 0;
			}

			// The text is formatted before the wait but written after it. The label therefore
			// shows the value from the start of the pass.
			string time = repair.RepairTime( nowTs );

			// time ratio
			if(mRect_TimeLimit != null ) {
				float rate = _IUserWeaponData.CheckRepairRatio(dt);
				float rate2 = 1.0f-rate;
				// Width is (1 − completed ratio) × 1135. For example, a ratio of 0.25 gives
				// 851.25, so the bar shrinks toward zero as the repair finishes.
				float rate3 = rate2/1.0f*1135f;
				vec.x = rate3;
				mRect_TimeLimit.sizeDelta = vec;
			}

			if( cnt > 0 ) {
				yield return new WaitForSeconds(1f);
			} else {
				yield return null;
			}

			if( mTxt_TimeValue != null ) { 
				mTxt_TimeValue.text = time;
			}
		}

		// Do Renew
		IsRepair();

		yield return null;
	}


	/// <summary>
	/// Zero or negative fatigue means nothing to repair: the start button and its text hide and the
	/// "no" pair shows. Otherwise the reverse.
	/// </summary>
	void IsFatigue(IUserWeaponData _IUserWeaponData) {

		if (_IUserWeaponData.Fatigue <= 0) {
			if( mGo_RepairOK != null ) {
				mGo_RepairOK.SetActive(false);
			}
			if( mGo_TxtRepairOK != null ) {
				mGo_TxtRepairOK.SetActive(false);
			}

			if( mGo_RePairNo != null ) {
				mGo_RePairNo.SetActive(true);
			}
			if( mGo_TxtRepairNO != null ) {
				mGo_TxtRepairNO.SetActive(true);
			}
			return;
		}

		if( mGo_RepairOK != null ) {
			mGo_RepairOK.SetActive(true);
		}
		if( mGo_TxtRepairOK != null ) {
			mGo_TxtRepairOK.SetActive(true);
		}
		if( mGo_RePairNo != null ) {
			mGo_RePairNo.SetActive(false);
		}
		if( mGo_TxtRepairNO != null ) {
			mGo_TxtRepairNO.SetActive(false);
		}
	}


	/// <summary>
	/// Same button layout as the no-fatigue case, with the countdown also hidden. This is used once
	/// the repair has finished.
	/// </summary>
	void NotRepair() {

		if( mGo_RepairOK != null ) {
			mGo_RepairOK.SetActive(false);
		}
		if( mGo_TxtRepairOK != null ) {
			mGo_TxtRepairOK.SetActive(false);
		}

		if( mGo_RePairNo != null ) {
			mGo_RePairNo.SetActive(true);
		}
		if( mGo_TxtRepairNO != null ) {
			mGo_TxtRepairNO.SetActive(true);
		}

		if( mGo_RePairTime != null ) {
			mGo_RePairTime.SetActive(false);
		}
	}

	/// <summary>
	/// Same layout as NotRepair, but the countdown is shown because a repair is running.
	/// </summary>
	void OnRepair() {

		if( mGo_RepairOK != null ) {
			mGo_RepairOK.SetActive(false);
		}
		if( mGo_TxtRepairOK != null ) {
			mGo_TxtRepairOK.SetActive(false);
		}

		if( mGo_RePairNo != null ) {
			mGo_RePairNo.SetActive(true);
		}
		if( mGo_TxtRepairNO != null ) {
			mGo_TxtRepairNO.SetActive(true);
		}

		if( mGo_RePairTime != null ) {
			mGo_RePairTime.SetActive(true);
		}
	}





	/// <summary>
	/// Re-reads the stored record by BelongingId and copies it, then marks a repair from now until
	/// 3 minutes later. The copy is written into user data only once the window has opened.
	/// </summary>
	System.Collections.IEnumerator RepairSave() {



		mGo_CmnMessageWin.SetActive(true);

		
		CSaveDataManager saveMan = CMonoSingleton<CSaveDataManager>.Instance;

		// Starting at a failure value means a save callback that never reports is treated as a
		// failure.
		CUserData.EDBResult eSaveResult = CUserData.EDBResult.FailedUnknown;

		IUserWeaponData weaponData = saveMan.UserData.GetWeaponData(_iUserWeaponData.BelongingId);
		CUserWeaponData newWeaponData = new CUserWeaponData(weaponData);

		DateTime nowDate = CMonoSingleton<CWebRequestManager>.Instance.NowTime;

		DateTime repairEndDate = nowDate.AddMinutes(3.0);
		newWeaponData.SetRepair( nowDate, repairEndDate );




		mCUICmnMessageWin.IsVisible = true;		
		mCUICmnMessageWin.SetMessageText(0, "修理を開始します・・・\nしばらくお待ちください");
		mCUICmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.None;
		mCUICmnMessageWin.OnButtonClickCallback = (int buttonId) => {
			mCUICmnMessageWin.Close(() => {
				mCUICmnMessageWin.IsVisible = false;
			});
		};
		// The first callback runs when the window opens and starts the async save. The last
		// callback keeps the window from closing until the save manager reports it is no longer
		// processing.
		mCUICmnMessageWin.Open(() => {
			saveMan.UserData.SetWeaponData( newWeaponData, false);
				saveMan.SaveUserDataAsync((CUserData.EDBResult eResult) => {
				eSaveResult = eResult;
			});
		}, -1.0f, () => {
			return !CMonoSingleton<CSaveDataManager>.Instance.IsUserDataProcessing;
		});
		// The coroutine stays here until the window has fully closed, which follows the save
		// finishing.
		while (mCUICmnMessageWin.WindowState != CUICmnMessageWin.EWindowState.Closed) {
			yield return null;
		}

		// コード詐称などが疑われる場合
        if (CUserData.IsFailed(eSaveResult)) {
            // Also reached when the save callback never set a result, because the initial value
            // counts as failed.
            mCUICmnMessageWin.IsVisible = true;
			mCUICmnMessageWin.SetMessageText(0, "状態の保存に失敗しました。");
			mCUICmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
			mCUICmnMessageWin.OnButtonClickCallback = (int buttonId) => {
				mCUICmnMessageWin.Close(() => {
					mCUICmnMessageWin.IsVisible = false;
				});
			};
            mCUICmnMessageWin.Open();
            while (mCUICmnMessageWin.WindowState != CUICmnMessageWin.EWindowState.Closed) {
                yield return null;
            }
        }

		// The held data becomes the new copy whether or not the save succeeded. IsRepair then sees
		// the repair as in progress and starts the countdown.
		_iUserWeaponData = newWeaponData;

		IsRepair();

		mGo_CmnMessageWin.SetActive(false);
	}





	/// <summary>
	/// Clears the weapon's fatigue and repair state and saves it. Unlike RepairSave, this coroutine
	/// writes the copy into user data before the window opens.
	/// </summary>
	System.Collections.IEnumerator RepairEndSave() {


		mGo_CmnMessageWin.SetActive(true);

		
		CSaveDataManager saveMan = CMonoSingleton<CSaveDataManager>.Instance;

		CUserData.EDBResult eSaveResult = CUserData.EDBResult.FailedUnknown;

		IUserWeaponData weaponData = saveMan.UserData.GetWeaponData(_iUserWeaponData.BelongingId);
		CUserWeaponData newWeaponData = new CUserWeaponData(weaponData);

		// 疲労度リセット
		newWeaponData = new CUserWeaponData(weaponData);
		// Fatigue 0 is what makes LifeSet show a full bar and IsFatigue show the "cannot repair"
		// layout.
		newWeaponData.fatigue = 0;
		newWeaponData.ResetRepair();
		saveMan.UserData.SetWeaponData( newWeaponData, false);

		mCUICmnMessageWin.IsVisible = true;		
		mCUICmnMessageWin.SetMessageText(0, "修理完了いたしました・・・\nしばらくお待ちください");
		mCUICmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.None;
		mCUICmnMessageWin.OnButtonClickCallback = (int buttonId) => {
			mCUICmnMessageWin.Close(() => {
				mCUICmnMessageWin.IsVisible = false;
			});
		};
		mCUICmnMessageWin.Open(() => {
				saveMan.SaveUserDataAsync((CUserData.EDBResult eResult) => {
				eSaveResult = eResult;
			});
		}, -1.0f, () => {
			return !CMonoSingleton<CSaveDataManager>.Instance.IsUserDataProcessing;
		});
		while (mCUICmnMessageWin.WindowState != CUICmnMessageWin.EWindowState.Closed) {
			yield return null;
		}

		// コード詐称などが疑われる場合
        if (CUserData.IsFailed(eSaveResult)) {
            mCUICmnMessageWin.IsVisible = true;
			mCUICmnMessageWin.SetMessageText(0, "状態の保存に失敗しました。");
			mCUICmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
			mCUICmnMessageWin.OnButtonClickCallback = (int buttonId) => {
				mCUICmnMessageWin.Close(() => {
					mCUICmnMessageWin.IsVisible = false;
				});
			};
            mCUICmnMessageWin.Open();
            while (mCUICmnMessageWin.WindowState != CUICmnMessageWin.EWindowState.Closed) {
                yield return null;
            }
        }
		
		_iUserWeaponData = newWeaponData;

		// Refreshes the bar from the reset copy. With fatigue 0 the fill is durability/durability
		// = 1.
		LifeSet();

		IsRepair();

		mGo_CmnMessageWin.SetActive(false);
	}


	/// <summary>
	/// Pressing the button again before the window closes would start a second save coroutine,
	/// because nothing here blocks it.
	/// </summary>
	void PressRepairBtn() {
		IUserWeaponData weaponData = _iUserWeaponData;
		Debug.Log(weaponData.WeaponId);

		StartCoroutine(RepairSave());
	}

	void PressRePairEnd() {

		StartCoroutine(RepairEndSave());
	}




//-------------------------------------------------------------
	public void test() {
	}


}
