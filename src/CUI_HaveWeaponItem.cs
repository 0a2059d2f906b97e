/*
 * Shows one weapon as a list or slot item: its stats, whether it is owned, its durability, its
 * repair progress and its buy and sell prices. SetCommon fills the fields every entry point shares
 * from the weapon definition and optional user data. Set_Weapon adds the repair state, read
 * against server time, and ends in SetActiveButton, which shows the buttons for that state.
 * SetRepairing stores the end time and total duration, then Update counts down each frame and
 * moves to Repaired when time runs out. The slot methods rewire the slot button to the custom
 * menu's select or unlock callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CUI_HaveWeaponItem : CUI_NewDispItem
{
	[SerializeField]
	protected GameObject m_DefautParent;
	[SerializeField]
	protected Image m_Icon_WeaponImage;
	[SerializeField]
	protected Text m_Txt_WeponName;
	[SerializeField]
	protected GameObject[] m_RarityList;
	[SerializeField]
	protected Text m_TxtValue_ManAttack;
	[SerializeField]
	protected Text m_TxtValue_ObjectAttack;

	[SerializeField]
	protected Text m_Txt_Bullet;

	[SerializeField]
	protected Text m_Txt_Weight;

	[SerializeField]
	protected CUI_NewCharacterCustom_MenuWeapon m_MenuWeapon;

	[SerializeField]
	protected CUI_NewCharacterCustom_Menu CustumeMeue;

	[SerializeField]
	protected GameObject DataContena;

	private Sprite targetSprite;

	/// <summary>
	/// Mirrors m_ItemData.m_DefId; SetCommon sets it to the definition Id, or 0 for an empty slot.
	/// </summary>
	[SerializeField]
	protected int m_WeaponId;

    [SerializeField]
    private Button m_RepairStartButton;
    [SerializeField]
    private Text m_DurabilityValue;
    /// <summary>
    /// The three durability band images; Set_Weapon makes one of them the repair start button's
    /// target graphic, chosen by the remaining durability percent.
    /// </summary>
    [SerializeField]
    private Image m_DurabilityBreak_00_029;
    [SerializeField]
    private Image m_DurabilityBreak_30_059;
    [SerializeField]
    private Image m_DurabilityBreak_60_099;
    [SerializeField]
    private GameObject m_DurabilityBreakStr_100;
	[SerializeField]
	private GameObject m_DurabilityBreakStr_0_99;
	[SerializeField]
	private CUIPriceObject m_RepairStartCostObj;
    [SerializeField]
    private Animator m_RepairAnim;
    [SerializeField]
    private Text m_RepairTimeText;
    [SerializeField]
    private Image m_RepairTimeImage;
    [SerializeField]
    private Text m_RepairEndPlateText;
    [SerializeField]
    private CUIPriceObject m_RepairCostObj;
	[SerializeField]
	private GameObject m_EquipObject;
	[SerializeField]
	private Image m_EquipCharaIcon;

	[SerializeField]
	private Button m_BuyButton;
    [SerializeField]
    private CUIPriceObject m_BuyGPriceObj;
    [SerializeField]
    private CUIPriceObject m_BuyRPriceObj;

    [SerializeField]
    private Button m_SellActiveButton;
    [SerializeField]
    private GameObject m_SellNonActive;
    [SerializeField]
    private CUIPriceObject m_SellPriceObj;

    [SerializeField]
	private CPlayerPawn.EWeaponSlot m_Slot;

	[SerializeField]
	private Button m_SlotButton;

	[SerializeField]
	private GameObject m_LockSlot;

	[SerializeField]
	private GameObject m_EmptySlot;

	[SerializeField]
	private HomeSceneUIStatusButton m_StateButton;

	[SerializeField]
	private UIGrayScaleController m_GrayScale;

	[SerializeField]
	private Image m_BreakIcon;

	/// <summary>
	/// SetActiveButton uses IsHave on this data to choose between the buy layout and the owned
	/// layout, and reads m_ShopId for prices.
	/// </summary>
	public CNCC_WeaponItemData m_ItemData = new CNCC_WeaponItemData(0, -1, -1);
	/// <summary>
	/// Set by Set_Weapon from level and trade-in price before its final SetActiveButton call shows
	/// it on the sell button.
	/// </summary>
	private int m_SellPrice;
    /// <summary>
    /// Chooses which branch SetActiveButton and Update take; it is written before each
    /// SetActiveButton call so the right layout appears.
    /// </summary>
    private ERepairState m_RepairState;
    /// <summary>
    /// Remaining repair seconds; divided by m_RepairWaitMaxSec (the total duration, set only in
    /// SetRepairing) to give the progress fill.
    /// </summary>
    private float m_TimeLimitSec;
    private float m_RepairWaitMaxSec;

    private CResourceManager ResMan
	{
		get { return CMonoSingleton<CResourceManager>.Instance; }
	}

	private CSaveDataManager SaveMan
	{
		get { return CMonoSingleton<CSaveDataManager>.Instance; }
	}

	protected string m_WeaponName = string.Empty;
	private List<Image> m_BulletList = new List<Image>();
	protected int m_Level = 1;
	public CPlayerPawn.EWeaponSlot GetSot()
	{
		return m_Slot;
	}

	/// <summary>
	/// Repair finish time that Update counts toward; it stays MinValue until SetRepairing runs.
	/// </summary>
	private DateTime m_RepairEndTime = DateTime.MinValue;

	#region Methods
    /// <summary>
    /// 修理残り時間の更新
    /// </summary>
	private void SetRepairTime()
    {
        // The fractional part is dropped, so 3725.7 s becomes 1 h 2 min 5 s and shows as 01:02:05.
        TimeSpan RepairSpan = new TimeSpan(0, 0, (int)m_TimeLimitSec);

        if (m_RepairTimeText != null)
        {
            // TotalHours rather than Hours, so 90000 s shows 25 hours instead of wrapping to 1.
            int Hour = (int)RepairSpan.TotalHours;
            int Minute = RepairSpan.Minutes;
            int Second = RepairSpan.Seconds;

            if (m_RepairCostObj != null)
            {
                // Instant repair price in R money depends on the remaining seconds, so it is
                // worked out again each time the shown second changes.
                int cost = CUserData.CalcWeaponInstantRepairPriceRMoney((int)m_TimeLimitSec, false);
                m_RepairCostObj.SetPrice(cost);
            }

            m_RepairTimeText.text = string.Format("{0}\r\n完了まで{1}:{2}:{3}", m_WeaponName, Hour.ToString("D2"), Minute.ToString("D2"), Second.ToString("D2"));
        }

        if (m_RepairTimeImage != null)
        {
            // For example, 1800 s left of 7200 gives a fill of 0.25.
            m_RepairTimeImage.fillAmount = m_TimeLimitSec / m_RepairWaitMaxSec;
        }


    }

    /// <summary>
    /// Both the repair start and buy buttons are hidden first, then shown again only for the
    /// matching state, so a reused item keeps nothing from its last layout.
    /// </summary>
    protected virtual void SetActiveButton()
    {
        if (m_RepairStartButton != null)
        {
            m_RepairStartButton.gameObject.SetActive(false);
        }

        if (m_BuyButton != null)
        {
            m_BuyButton.gameObject.SetActive(false);
        }

        // Unowned weapons get the buy layout only; the repair state is forced to None and the
        // method returns before the owned branches.
        if (!m_ItemData.IsHave())
        {
            //購入可能状態を表示
            if(m_DefautParent != null)
            {
                m_DefautParent.SetActive(true);
            }
            m_EquipObject.SetActive(false);
            m_BuyButton.gameObject.SetActive(true);
            m_RepairState = ERepairState.None;
            if (m_SellActiveButton != null) m_SellActiveButton.gameObject.SetActive(false);
            if (m_SellNonActive) m_SellNonActive.SetActive(false);
            if (m_RepairAnim != null) m_RepairAnim.gameObject.SetActive(false);

            //価格を指定
            IShopItemDef def = ResMan.DB.GetShopItemDef(m_ItemData.m_ShopId);
            m_BuyGPriceObj.ValidAction(obj => obj.SetPrice(def.CellingPriceGMoney));
            m_BuyRPriceObj.ValidAction(obj => obj.SetPrice(def.CellingPriceRMoney));
            return;
        }

        if(m_RepairState == ERepairState.None)
        {
            if (m_DefautParent != null)
            {
                m_DefautParent.SetActive(true);
            }

            if (m_RepairStartButton != null)
            {
                m_RepairStartButton.gameObject.SetActive(true);
            }

            if (m_SellActiveButton != null)
            {
                m_SellActiveButton.gameObject.SetActive(true);

                //価格を指定
                m_SellPriceObj.ValidAction(obj => obj.SetPrice(m_SellPrice));
            }

            if (m_RepairAnim != null)
            {
                m_RepairAnim.gameObject.SetActive(false);
            }

            if (m_SellNonActive)
            {
                m_SellNonActive.SetActive(false);
            }
        }else if(m_RepairState == ERepairState.Repairing)
        {
            if (m_DefautParent != null)
            {
                m_DefautParent.SetActive(false);
            }

            if (m_RepairAnim != null)
            {
                m_RepairAnim.gameObject.SetActive(true);
            }

            if (m_SellActiveButton != null)
            {
                m_SellActiveButton.gameObject.SetActive(false);
            }

            if (m_SellNonActive)
            {
                m_SellNonActive.SetActive(true);
            }

        }else if(m_RepairState == ERepairState.Repaired)
        {
            if (m_DefautParent != null)
            {
                m_DefautParent.SetActive(false);
            }

            if (m_RepairAnim != null)
            {
                m_RepairAnim.gameObject.SetActive(true);
                // The animator flag moves to the finished animation; Update sets it again if it
                // has been cleared.
                m_RepairAnim.SetBool("repairFinish", true);
            }

            if (m_SellActiveButton != null)
            {
                m_SellActiveButton.gameObject.SetActive(false);
            }

            if (m_SellNonActive)
            {
                m_SellNonActive.SetActive(true);
            }


        }

    }

	/// <summary>
	/// Returns the performance parameters it displayed, or null for an empty slot, so callers can
	/// reuse them for durability.
	/// </summary>
	private IWeaponPerfParams SetCommon(IWeaponDef i_WeaponDef, IUserWeaponData i_UserWeaponData)
	{
		// An empty slot clears all three ids, shows the empty marker and hides the data container.
		if (i_WeaponDef == null)
		{
			m_ItemData.m_DefId = m_WeaponId = 0;
			m_ItemData.m_ShopId = -1;
			m_ItemData.m_BelongingId = -1;
            if (m_EmptySlot != null)
			{
				m_EmptySlot.SetActive(true);
			}
            if (null != DataContena)
			{
				DataContena.SetActive(false);
			}

			return null;
		}
		else
		{

			if (null != DataContena)
			{
				DataContena.SetActive(true);
			}
			if (m_EmptySlot != null)
			{
				m_EmptySlot.SetActive(false);
			}

			m_WeaponId = i_WeaponDef.Id;
			m_ItemData.m_DefId = i_WeaponDef.Id;
			// The shop id is reset here; only Set_Weapon sets a real one, afterwards.
			m_ItemData.m_ShopId = -1;

			if (i_UserWeaponData != null)
			{
				m_ItemData.m_BelongingId = i_UserWeaponData.BelongingId;
			}
			else
			{
				m_ItemData.m_BelongingId = -1;
			}

			//レアリティ
			if (m_RarityList != null)
			{
				// For example, Rarety 3 with five marks shows marks 0 to 2.
				int iMax = (int)i_WeaponDef.Rarety;
				for (int i = 0; i < m_RarityList.Length; i++)
				{
					m_RarityList[i].SetActive(i < iMax);
				}
			}

			//レベル
			m_Level = 0;

			IWeaponPerfParams perfParams = null;

			if (i_UserWeaponData != null)
			{
				m_Level = i_UserWeaponData.Level;

                perfParams = i_UserWeaponData.GetAppliedPerfParams();
			}
			else
			{
				perfParams = i_WeaponDef.GetPerfParams(m_Level);
			}

			//名前
			if (m_Txt_WeponName != null)
			{
				// Level 0 gives just the short name; level 2 adds "+2". m_WeaponName is also
				// reused by the repair countdown text and the end plate.
				m_Txt_WeponName.text = m_WeaponName = i_WeaponDef.ShortName + ((m_Level <= 0) ? string.Empty : "+" + m_Level);
			}


			IWeaponStrengthParams strength = perfParams.StrengthParams;

			if (null != m_MenuWeapon)
			{
				targetSprite = m_MenuWeapon.GetTypeBullet(i_WeaponDef.WeaponType);
			}
			//弾薬表示
			if (m_Txt_Bullet != null)
			{
				// Shown as magazine/spare, for example 30/90.
				m_Txt_Bullet.text = strength.MaxMagazineAmmoCount + "/" + strength.MaxSpareAmmoCount;
			}
			//重量
			if (m_Txt_Weight != null)
			{
				m_Txt_Weight.text = i_WeaponDef.Weight.ToString();
			}
			//画像描画
			if (m_Icon_WeaponImage != null)
			{
				m_Icon_WeaponImage.gameObject.SetActive(true);
			}
			//画像描画
            m_Icon_WeaponImage.sprite = IconPool.instance.weaponIcon[i_WeaponDef.WeaponType];

			if (null != m_BreakIcon)
			{
                // The break icon shows only for an owned weapon whose state is Broken.
                bool active = i_UserWeaponData != null && i_UserWeaponData.State == EWeaponState.Broken;
                m_BreakIcon.gameObject.SetActive(active);
            }

			if (null != m_TxtValue_ManAttack)
			{
				m_TxtValue_ManAttack.text = strength.DamageToHuman.Round(0.5f).ToString();
			}

			if (null != m_TxtValue_ObjectAttack)
			{
				m_TxtValue_ObjectAttack.text = strength.DamageToMaterial.Round(0.5f).ToString();
			}

            if (m_RepairEndPlateText)
            {
                m_RepairEndPlateText.text = m_WeaponName;
            }

			return perfParams;
		}

	}

	//	装備ボタンなど
	public void Set_CharacterCustomTop(CPlayerPawn.EWeaponSlot i_Slot, IWeaponDef i_WeaponDef, IUserWeaponData i_UserWeaponData)
	{
		// The slot is stored so GetSot can report it to the menu.
		m_Slot = i_Slot;


		SetCommon(i_WeaponDef, i_UserWeaponData);

		if (null != m_DefautParent)
		{
			m_DefautParent.gameObject.SetActive(true);
		}

		if (m_LockSlot != null)
		{
			m_LockSlot.gameObject.SetActive(false);
		}

		if (m_SlotButton != null)
		{
			// Old listeners are removed so that repeated calls never stack click handlers.
			m_SlotButton.onClick.RemoveAllListeners();
			m_SlotButton.onClick.AddListener(() =>
			{
				CustumeMeue.OnClick_SelectWeapon(this);
			});
		}

	}

	//	空きスロット
	public void Set_Empty(CPlayerPawn.EWeaponSlot i_Slot)
	{
		// Passing null makes SetCommon build the empty layout; the lock overlay then replaces the
		// empty marker.
		Set_CharacterCustomTop(i_Slot, null, null);

		if (m_SlotButton != null)
		{
			// A locked slot's button opens the unlock confirmation instead of weapon selection.
			m_LockSlot.gameObject.SetActive(true);
			if (m_EmptySlot != null)
			{
				m_EmptySlot.SetActive(false);
			}

			m_SlotButton.onClick.RemoveAllListeners();
			m_SlotButton.onClick.AddListener(() =>
			{
				CustumeMeue.OnClick_ConfSlotUnLock(this);
			});
		}
	}

	/// <summary>
	/// Undoes Set_Empty's lock: it shows the empty marker again and points the button back to
	/// weapon selection.
	/// </summary>
	public void UnLockSlot()
	{
		if (m_SlotButton != null)
		{
			m_DefautParent.SetActive(true);
			m_LockSlot.gameObject.SetActive(false);
			if (m_EmptySlot != null)
			{
				m_EmptySlot.SetActive(true);
			}
			m_SlotButton.onClick.RemoveAllListeners();
			m_SlotButton.onClick.AddListener(() =>
			{
				CustumeMeue.OnClick_SelectWeapon(this);
			});
		}
	}

	//	武器情報、NEWフラグ
	public void Set_Weapon(IWeaponDef i_WeaponDef, IUserWeaponData i_UserWeaponData, int i_ShopId = -1, bool i_NewFlag = false)
	{
		//共通項目設定
		IWeaponPerfParams appliedPerfParams = SetCommon(i_WeaponDef, i_UserWeaponData);

		// Set after SetCommon, which always resets the shop id to -1.
		m_ItemData.m_ShopId = i_ShopId;

		if (m_EquipObject != null)
		{
			m_EquipObject.SetActive(false);
		}

		SetActiveNewIcon(i_NewFlag, (i_UserWeaponData == null) ? NEW_MARK_TYPES.ADD_ITEM : NEW_MARK_TYPES.GET_ITEM);
        if(i_UserWeaponData != null)
        {
            SetActiveNewIcon(i_NewFlag, NEW_MARK_TYPES.GET_ITEM);

            // The repair state comes from the user data, checked against server time rather than
            // the device clock.
            m_RepairState = i_UserWeaponData.CheckRepairState(CMonoSingleton<CWebRequestManager>.Instance.NowTime);


            if(m_RepairState == ERepairState.None)
            {
                //通常モードの表示
                //基本モード
                if (m_DefautParent != null)
                {
                    m_DefautParent.SetActive(true);
                }

                if (m_RepairAnim != null)
                {
                    m_RepairAnim.gameObject.SetActive(false);
                }

                //修理状態の描画
                if (m_RepairStartButton != null)
                {
                    m_RepairStartButton.gameObject.SetActive(true);

                    //ここから必要な値の取得
                    //まずは残り耐久値のパーセントを取得
                    float BreakRatio = 0.0f;
                    // Zero durability leaves BreakRatio at 0, so the weapon reads as 100% and
                    // avoids dividing by zero.
                    if(appliedPerfParams.Durability > 0f)
                    {
                        // Fatigue 30 out of Durability 120 gives BreakRatio 25, so RatioFill is 75
                        // and "75％" is shown.
                        BreakRatio = (i_UserWeaponData.Fatigue / appliedPerfParams.Durability) * 100f;
                    }
                    

                    //差分なので反転する
                    int RatioFill = (100 - (int)BreakRatio);

                    m_DurabilityValue.text = RatioFill + "％";


                    //修理コスト表示やボタンの反応可否を制御
                    if (BreakRatio > 0)
                    {
                        m_RepairStartCostObj.ValidAction(obj => { obj.gameObject.SetActive(true); });
                        int repairTimeSec = CUserData.CalcWeaponRepairDuration(i_UserWeaponData);
                        m_RepairStartCostObj.ValidAction(obj => { obj.SetPrice(CUserData.CalcWeaponRepairPriceGMoney(repairTimeSec)); });
                    }
                    else
                    {
                        m_RepairStartCostObj.ValidAction(obj => { obj.gameObject.SetActive(false); });
                    }


                    //以下、耐久値区間毎の描画変更
					m_DurabilityBreakStr_100.gameObject.SetActive(false);
					m_DurabilityBreakStr_0_99.gameObject.SetActive(false);
                    m_DurabilityBreak_60_099.gameObject.SetActive(false);
                    m_DurabilityBreak_30_059.gameObject.SetActive(false);
                    m_DurabilityBreak_00_029.gameObject.SetActive(false);

                    //耐久値区間に従い表示を変化させる
                    if (RatioFill >= 60)
                    {
                        //60-99範囲
                        m_RepairStartButton.targetGraphic = m_DurabilityBreak_60_099;
                    }
                    else if (RatioFill >= 30)
                    {
                        //30-59範囲
                        m_RepairStartButton.targetGraphic = m_DurabilityBreak_30_059;

                    }
                    else
                    {
                        //30以下範囲
                        m_RepairStartButton.targetGraphic = m_DurabilityBreak_00_029;
                    }

					if (m_RepairStartButton != null)
					{
						m_RepairStartButton.targetGraphic.gameObject.SetActive(true);
					}

                    //ボタンの切り替え
                    if (RatioFill >= 100)
                    {
                        m_DurabilityBreakStr_100.SetActive(true);

						if (m_RepairStartButton != null)
						{
							m_RepairStartButton.enabled = false; 
						}
                    }
                    else
                    {
						m_DurabilityBreakStr_0_99.gameObject.SetActive(true);

						if (m_RepairStartButton != null)
						{
							m_RepairStartButton.enabled = true;
						}
					}
                }

                // For example, a server level of 3 with trade-in price 500 gives (0.3 + 1) × 500 =
                // 650.
                double sellPrice = (CUserWeaponData.GetServerLevel(i_UserWeaponData.Level) / 10.0d + 1f) * i_WeaponDef.TradeInPriceGMoney;

                // Midpoint values round up in size, so 649.5 becomes 650.
                m_SellPrice = (int)Math.Round(sellPrice, MidpointRounding.AwayFromZero);
                
                if(m_EquipObject != null)
                {
                    // The character icon is shown only when some character has this weapon
                    // equipped; otherwise the object stays hidden from earlier in this method.
                    ICharacterDef charcaterDef = CUI_NCC_WeaponItem.GetWeaponEquipCharacterData(i_UserWeaponData);

                    if(charcaterDef != null)
                    {
                        m_EquipCharaIcon.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(charcaterDef.IconResPath);
                        m_EquipObject.SetActive(true);
                    }
                }
			}
            else if(m_RepairState == ERepairState.Repairing)
            {
                //修理中の処置

				SetRepairing(i_UserWeaponData.RepairBeginDate, i_UserWeaponData.RepairEndDate, i_UserWeaponData.CheckRepairRatio(CMonoSingleton<CWebRequestManager>.Instance.NowTime));


            }else if(m_RepairState == ERepairState.Repaired)
            {
                //修理回収待ちの処置
                SetRepairEndGetWaiting();

			}
        }

        // Runs last so it sees the final state and the sell price; for repair states the methods
        // called above have already run it, and this call repeats it with the same state.
        SetActiveButton();
    }

	/// <summary>
	/// Fills only the shared display; repair state, shop id and buttons are left as they were.
	/// </summary>
	public void Set_WeaponDef(IWeaponDef i_WeaponDef, IUserWeaponData i_UserWeaponData)
	{
		//共通項目設定
		SetCommon(i_WeaponDef, i_UserWeaponData);
	}

	//修理中の表示について
    public void SetRepairing(DateTime i_BeginTime, DateTime i_EndTime, float i_RepairRatio)
    {
		// The state is set before SetActiveButton, because that method branches on it.
		m_RepairState = ERepairState.Repairing;

		SetActiveButton();

		//現在の表示
		m_RepairTimeText.text = string.Empty;

		// The starting fill comes from the ratio passed in; once Update sees the second change,
		// SetRepairTime replaces it with remaining over total.
		m_RepairTimeImage.fillAmount = i_RepairRatio;

		//修理待機時間の視点
		m_RepairWaitMaxSec = m_TimeLimitSec = (float)(i_EndTime - i_BeginTime).TotalSeconds;

		//修理終了時の値
		if(i_EndTime > CMonoSingleton<CWebRequestManager>.Instance.NowTime)
		{
			//修理終えていない場合

			m_TimeLimitSec = (float)(i_EndTime - CMonoSingleton<CWebRequestManager>.Instance.NowTime).TotalSeconds;
			// Stored so Update can count down to it each frame.
			m_RepairEndTime = i_EndTime;

		}
		else
		{
			//修理完了している場合

			m_TimeLimitSec = 0;

			// When the end time has already passed, the item goes straight to the Repaired layout
			// and Update will not count down.
			m_RepairEndTime = CMonoSingleton<CWebRequestManager>.Instance.NowTime;

			SetRepairEndGetWaiting();
		}

        if (m_EquipObject != null)
        {
            // The equipped-character marker is hidden during repair.
            m_EquipObject.SetActive(false);
        }

    }

	/// <summary>
	/// Moves to the repaired, waiting-for-pickup state and refreshes the buttons to match.
	/// </summary>
	public void SetRepairEndGetWaiting()
	{
		m_RepairState = ERepairState.Repaired;

		SetActiveButton();
	}


	public void ChangeWeaponIcon( string i_IconPath )
	{
		CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(i_IconPath, m_Icon_WeaponImage, false);
	}
	#endregion

	#region Event Methods
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	protected virtual void Update ()
	{
        // Only the Repairing and Repaired states need work each frame.
        if(m_RepairState == ERepairState.Repairing)
        {
            //まずは現在から何秒後が修理完了か?
            float RestTime = (float)(m_RepairEndTime - CMonoSingleton<CWebRequestManager>.Instance.NowTime).TotalSeconds;

            // Seconds are compared as whole numbers, so the text and price refresh once per
            // second: 10.9 left against a stored 11.2 is 10 against 11, which triggers a refresh.
            if((int)m_TimeLimitSec != (int)RestTime)
            {
                //Editor上でテストがしやすいように

                m_TimeLimitSec = RestTime;

                // When the countdown hits zero it is clamped to 0, and the end time is set to now
                // before the item moves to Repaired.
                if (m_TimeLimitSec <= 0)
                {
                    //0秒なら強制補正とDisable化をしておく
                    m_TimeLimitSec = 0;

                    m_RepairEndTime = CMonoSingleton<CWebRequestManager>.Instance.NowTime;

                    //修理完了案件おかわり

                    SetRepairEndGetWaiting();

                }
                else
                {

                    // Refreshes the countdown text, instant-repair price and fill for the new
                    // second.
                    SetRepairTime();
                } 
                
                
                
            }
            

        }else if(m_RepairState == ERepairState.Repaired)
        {
            //修理完了の場合のアニメーションの継続?
            if(m_RepairAnim.GetBool("repairFinish") == false)
            {
                // Keeps the finished animation flag set in case something has cleared it.
                m_RepairAnim.SetBool("repairFinish",true);
            }
            
        }
	}

	/// <summary>
	/// Makes the slot clickable again and sets gray scale to 0 on every target of the controller.
	/// </summary>
	public void SlotButtonEnable()
	{
		m_SlotButton.interactable = true;
		if(m_StateButton != null)
			m_StateButton.enabled = true;
		if(m_GrayScale != null)
		{
			for(int i = 0; i<m_GrayScale.TargetNumbers;++i)
            	m_GrayScale.setGrayScale(i,0.0f);
		}


	}

	/// <summary>
	/// Blocks clicks and sets gray scale to 1 on every target, so the slot looks grayed out.
	/// </summary>
	public void SlotButtonDisable()
	{
		m_SlotButton.interactable = false;
		if(m_StateButton != null)
			m_StateButton.enabled = false;
		if(m_GrayScale != null)
		{
			for(int i = 0; i<m_GrayScale.TargetNumbers;++i)
            	m_GrayScale.setGrayScale(i,1.0f);
		}
	}


	#endregion
}
