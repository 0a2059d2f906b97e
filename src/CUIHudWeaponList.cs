/*
 * Shows the weapon list HUD: six panels (current weapon, four weapons and a skill) and one
 * CSlotInfo per CPlayerPawn.EWeaponSlot value. Each CSlotInfo records which panel displays that
 * slot; Awake starts slot i on panel i, and only SwapPanel changes that mapping afterwards.
 * SetSlotWeapon copies a weapon's data into its slot and redraws whichever panel shows the slot.
 * SetCurrentWeaponSlot swaps the chosen slot onto the WeaponCurrent panel. m_aSlotInfos is built
 * in Awake, so the slot methods need Awake to have run, and Start hides the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIHudWeaponList : AUIClickableObject
{
	/// <summary>
	/// Panel ordinals double as the starting panel for slot i; _MAX is the panel count (6).
	/// </summary>
	public enum EPanel
	{
		WeaponCurrent,
		Weapon1,
		Weapon2,
		Weapon3,
		Weapon4,
		Skill,

		_MAX,
		Invalid = -1,
	}

	/// <summary>
	/// The UI references of one panel; each setter silently skips a reference that is not assigned.
	/// </summary>
	[System.Serializable]
	private class CPanelData
	{
		public RectTransform rootRT = null;
		public Text nameText = null;
		public Text magazineAmmoText = null;
		public Text spareAmmoText = null;
		public Text antiObjCatText = null;
		public Image antiMaterialIconImage = null;
		public Image antiHumanIconImage = null;
		public Image enableMarkImage = null;
		public Image gaugeImage = null;

		/// <summary>
		/// 텍스트 설정 함수
		/// </summary>
		public void SetName(string i_Name)
		{
			if (nameText == null)
				return;

			if (string.IsNullOrEmpty(i_Name))
			{
				nameText.gameObject.SetActive(false);
			}
			else
			{
				nameText.gameObject.SetActive(true);
				nameText.text = i_Name;
			}
		}
		public void SetAntiObjectCategoryName(string i_Name)
		{
			if (antiObjCatText == null)
				return;

			if (string.IsNullOrEmpty(i_Name))
			{
				antiObjCatText.gameObject.SetActive(false);
			}
			else
			{
				antiObjCatText.gameObject.SetActive(true);
				antiObjCatText.text = i_Name;
			}
		}

		/// <summary>
		/// 이미지 설정 함수
		/// </summary>
		public void SetAntiObjectCategoryIcon(EObjectCategory i_eCat)
		{
			if(antiHumanIconImage != null)
				antiHumanIconImage.gameObject.SetActive(i_eCat == EObjectCategory.Human);
			if(antiMaterialIconImage != null)
				antiMaterialIconImage.gameObject.SetActive(i_eCat == EObjectCategory.Material);
		}

		/// <summary>
		/// 수치 설정 함수
		/// </summary>
		public void SetMagazineAmmoCount(int i_Count)
		{
			if (magazineAmmoText == null)
				return;

			// Unlike the HUD button, 0 shows "0" here; -1 shows "---", int.MaxValue "∞", and
			// larger counts are capped at 999.
			if(i_Count < 0)
			{
				magazineAmmoText.text = "---";
			}
			else if(i_Count == int.MaxValue)
			{
				// 무한대
				magazineAmmoText.text = "∞";
			}
			else
			{
				magazineAmmoText.text = Mathf.Clamp(i_Count, 0, 999).ToString();
			}
		}
		public void SetSpareAmmoCount(int i_Count)
		{
			if (spareAmmoText == null)
				return;

			if (i_Count < 0)
			{
				spareAmmoText.text = "---";
			}
			else if (i_Count == int.MaxValue)
			{
				spareAmmoText.text = "∞";
			}
			else
			{
				spareAmmoText.text = Mathf.Clamp(i_Count, 0, 999).ToString();
			}
		}
		public void SetEnableMarkVisible(bool i_bVisible)
		{
			if (enableMarkImage == null)
				return;

			enableMarkImage.gameObject.SetActive(i_bVisible);
		}
		public void SetGaugeRatio(float i_Ratio)
		{
			if (gaugeImage == null)
				return;

			// The fill is clamped, e.g. 1.4 fills fully.
			gaugeImage.fillAmount = Mathf.Clamp01(i_Ratio);
		}

		/// <summary>
		/// 정보 설정 함수
		/// </summary>
		public void SetContents(CSlotInfo i_Info)
		{
			if(i_Info == null)
			{
				SetName(string.Empty);
				SetAntiObjectCategoryName(string.Empty);
				SetMagazineAmmoCount(-1);
				SetSpareAmmoCount(-1);
				SetEnableMarkVisible(false);
				SetGaugeRatio(0f);
			}
			else
			{
				SetName(i_Info.name);
				SetAntiObjectCategoryName(CResourceManager.Instance.GetString_AntiObjectCategory(CResourceManager.ELanguage.Localized, i_Info.eAntiObjCat));
				SetAntiObjectCategoryIcon(i_Info.eAntiObjCat);
				SetMagazineAmmoCount(i_Info.magazineAmmoCount);
				// The spare text shows the total ammo, e.g. magazine 12 plus spare 48 shows "60",
				// and either count infinite shows "∞". For a no-ammo weapon, -1 plus -1 gives -2,
				// which shows "---".
				bool bInfinite = i_Info.spareAmmoCount == int.MaxValue || i_Info.magazineAmmoCount == int.MaxValue;
				SetSpareAmmoCount(bInfinite ? int.MaxValue : i_Info.spareAmmoCount + i_Info.magazineAmmoCount);
				// The enable mark appears while any ammo is left; weapon panels keep an empty
				// gauge.
				SetEnableMarkVisible(0 < i_Info.magazineAmmoCount || 0 < i_Info.spareAmmoCount);
				SetGaugeRatio(0f);
			}
		}
	}

	/// <summary>
	/// One weapon slot's displayed data plus the panel currently showing it.
	/// </summary>
	private class CSlotInfo
	{
		public EPanel ePanel;

		public int weaponId;
		public int magazineAmmoCount;
		public int spareAmmoCount;
		public EObjectCategory eAntiObjCat;
		public string name;

		public CSlotInfo()
		{
			ePanel = EPanel.Invalid;
			weaponId = 0;
			magazineAmmoCount = -1;
			spareAmmoCount = -1;
			eAntiObjCat = EObjectCategory.None;
			name = string.Empty;
		}

		public void SetByWeapon(AWeapon i_Weapon)
		{
			if(i_Weapon == null || i_Weapon.WeaponDef == null)
			{
				// 해당 슬롯의 정보 초기화
				weaponId = 0;
				magazineAmmoCount = -1;
				spareAmmoCount = -1;
				eAntiObjCat = EObjectCategory.None;
				name = string.Empty;
			}
			else
			{
				// 슬롯의 정보를 수정
				IUseAmmoWeapon eUsingAmmoWeapon = i_Weapon as IUseAmmoWeapon;
				weaponId = i_Weapon.WeaponDef.Id;
				if(eUsingAmmoWeapon != null)
				{
					// A negative count from the weapon means unlimited and is stored as
					// int.MaxValue, so -1 here keeps meaning a weapon without ammo.
					magazineAmmoCount = (eUsingAmmoWeapon.MagazineAmmoCount < 0) ? int.MaxValue : eUsingAmmoWeapon.MagazineAmmoCount;
					spareAmmoCount = (eUsingAmmoWeapon.SpareAmmoCount < 0) ? int.MaxValue : eUsingAmmoWeapon.SpareAmmoCount;
				}
				else
				{
					// 탄약을 사용하지 않는 무기인 경우(k-bar, m84)
					magazineAmmoCount = -1;
					spareAmmoCount = -1;
				}
				eAntiObjCat = i_Weapon.WeaponDef.AntiObjCat;
				name = i_Weapon.WeaponDef.Name;
			}
		}
	}

	/// <summary>
	/// 레이아웃 참조
	/// </summary>
	[SerializeField] private CPanelData m_WeaponPanel0 = null;
	[SerializeField] private CPanelData m_WeaponPanel1 = null;
	[SerializeField] private CPanelData m_WeaponPanel2 = null;
	[SerializeField] private CPanelData m_WeaponPanel3 = null;
	[SerializeField] private CPanelData m_WeaponPanel4 = null;
	[SerializeField] private CPanelData m_SkillPanel = null;
	[SerializeField] private GameObject m_SlotRoot = null;

	/// <summary>
	/// 데이터 참조
	/// </summary>
	private CSlotInfo[] m_aSlotInfos = null;
	public static readonly int PanelCount = (int)EPanel._MAX;
	/// <summary>
	/// The slot count follows the length of the CPlayerPawn.EWeaponSlot enum.
	/// </summary>
	public static readonly int SlotCount = System.Enum.GetValues(typeof(CPlayerPawn.EWeaponSlot)).Length;

	private CPanelData GetPanelDataByPanel(EPanel i_ePanel)
	{
		switch(i_ePanel)
		{
		case EPanel.WeaponCurrent:		return m_WeaponPanel0;
		case EPanel.Weapon1:			return m_WeaponPanel1;
		case EPanel.Weapon2:			return m_WeaponPanel2;
		case EPanel.Weapon3:			return m_WeaponPanel3;
		case EPanel.Weapon4:			return m_WeaponPanel4;
		case EPanel.Skill:				return m_SkillPanel;
		default:						return null;
		}
	}
	private CPanelData GetPanelDataBySlot(int i_Slot)
	{
		CSlotInfo eInfo = GetSlotInfoBySlot(i_Slot);
		if (eInfo == null)
			return null;

		return GetPanelDataByPanel(eInfo.ePanel);
	}

	private CSlotInfo GetSlotInfoByPanel(EPanel i_ePanel)
	{
		// A linear search for the slot shown on a panel; it returns null for Invalid, _MAX or a
		// panel with no slot.
		if (i_ePanel == EPanel.Invalid || i_ePanel == EPanel._MAX)
			return null;

		foreach (CSlotInfo eInfo in m_aSlotInfos)
		{
			if(eInfo.ePanel == i_ePanel)
			{
				return eInfo;
			}
		}
		return null;
	}
	private CSlotInfo GetSlotInfoBySlot(int i_Slot)
	{
		// Out-of-range slots give null, which every caller treats as a no-op.
		if (i_Slot < 0 || SlotCount <= i_Slot)
			return null;
		return m_aSlotInfos[i_Slot];
	}

	/// <summary>
	/// 기능성 함수
	/// </summary>
	public EPanel CheckHitPanel(Vector2 i_vScreenPos)
	{
		// Panels are tested in enum order and the first hit wins.
		for(int iLoop = 0; iLoop < PanelCount; ++iLoop)
		{
			EPanel ePanel = (EPanel)iLoop;
			var eData = GetPanelDataByPanel(ePanel);
			if(CheckHitRectTransform(eData.rootRT, i_vScreenPos, true))
			{
				return ePanel;
			}
		}
		return EPanel.Invalid;
	}
	public int GetPanelWeaponSlot(EPanel i_ePanel)
	{
		for(int iLoop = 0; iLoop < SlotCount; ++iLoop)
		{
			CSlotInfo eInfo = m_aSlotInfos[iLoop];
			if (eInfo.ePanel == i_ePanel)
				return iLoop;
		}
		// -1 when no slot is shown on that panel.
		return -1;
	}
	/// <summary>
	/// 연출성 함수
	/// </summary>
	public void SwapPanel(EPanel i_ePanelA, EPanel i_ePanelB)
	{
		// The skill panel holds no slot and is never swapped; swapping a panel with itself does
		// nothing.
		if (i_ePanelA == i_ePanelB || i_ePanelA == EPanel.Skill || i_ePanelB == EPanel.Skill)
			return;

		// The info now on panel A is held as eInfoB and vice versa, so after the two assignments
		// each name matches the panel it moves to. Both must exist or nothing changes.
		CSlotInfo eInfoB = GetSlotInfoByPanel(i_ePanelA);
		CSlotInfo eInfoA = GetSlotInfoByPanel(i_ePanelB);
		if (eInfoA == null || eInfoB == null)
			return;

		eInfoA.ePanel = i_ePanelA;
		eInfoB.ePanel = i_ePanelB;

		CPanelData ePanelDataA = GetPanelDataByPanel(i_ePanelA);
		CPanelData ePanelDataB = GetPanelDataByPanel(i_ePanelB);
		ePanelDataA.SetContents(eInfoA);
		ePanelDataB.SetContents(eInfoB);
	}
	public void SetCurrentWeaponSlot(int i_Slot)
	{
		CSlotInfo eSlotInfo = GetSlotInfoBySlot(i_Slot);
		if (eSlotInfo == null)
			return;

		// E.g. slot 2 on Weapon2 while slot 0 is current: afterwards slot 2 shows on WeaponCurrent
		// and slot 0 on Weapon2. A slot that is already current is left alone.
		SwapPanel(EPanel.WeaponCurrent, eSlotInfo.ePanel);
	}
	public void SetSlotWeapon(int i_Slot, AWeapon i_Weapon)
	{
		CSlotInfo eSlotInfo = GetSlotInfoBySlot(i_Slot);
		if (eSlotInfo == null)
			return;
		eSlotInfo.SetByWeapon(i_Weapon);

		// The panel is looked up through the slot's current mapping, so the data lands wherever
		// the slot is shown now.
		CPanelData eSlotPanel = GetPanelDataBySlot(i_Slot);
		if(eSlotPanel != null)
		{
			eSlotPanel.SetContents(eSlotInfo);
		}
	}

	public void SetSkillPanelClass(EClass i_eClass)
	{
		string strClassName = CResourceManager.Instance.GetString_ClassAction(CResourceManager.ELanguage.Localized, i_eClass);

		CPanelData ePanelSkill = GetPanelDataByPanel(EPanel.Skill);
		ePanelSkill.SetName(strClassName);
	}
	public void SetSkillPanelGaugeRatio(float i_Ratio)
	{
		CPanelData ePanelSkill = GetPanelDataByPanel(EPanel.Skill);
		ePanelSkill.SetGaugeRatio(i_Ratio);
		// The skill mark shows only once the gauge is full.
		ePanelSkill.SetEnableMarkVisible(1f <= i_Ratio);
	}

	/// <summary>
	/// 펼치기/닫기 함수
	/// </summary>
	public void OpenList()
	{
		if (m_SlotRoot != null)
			m_SlotRoot.SetActive(true);
	}
	public void CloseList()
	{
		if (m_SlotRoot != null)
			m_SlotRoot.SetActive(false);
	}
	public bool IsListShowing()
	{
		// True only when the component is visible and the slot root is active in the hierarchy.
		if (IsVisible == true && m_SlotRoot != null && m_SlotRoot.activeInHierarchy == true)
			return true;
		return false;
	}
	#region Base
	protected override void Awake()
	{
		base.Awake();

		// Slot i starts on panel i, with every slot empty.
		m_aSlotInfos = new CSlotInfo[SlotCount];
		for (int iLoop = 0; iLoop < SlotCount; ++iLoop)
		{
			CSlotInfo eInfo = new CSlotInfo();
			eInfo.ePanel = (EPanel)iLoop;
			eInfo.weaponId = 0;
			eInfo.magazineAmmoCount = -1;
			eInfo.spareAmmoCount = -1;
			eInfo.eAntiObjCat = EObjectCategory.None;
			eInfo.name = string.Empty;
			m_aSlotInfos[iLoop] = eInfo;
		}
	}

	protected override void Start()
	{
		base.Start();

		// The list starts closed; OpenList shows it.
		CloseList();
	}
	#endregion Base
}
