/*
 * Drives one HUD weapon button. It shows a weapon's name, icon, anti-object category icon and
 * magazine and spare ammo counts. For the player's current weapon it also raises or clears an
 * out-of-ammo notice on the in-game HUD. Pointer down and up set a pressed flag; while the button
 * is not held, Update closes the weapon-select window, and releasing it forwards the release to
 * that window. The reload and weapon-change flags decide which areas CheckHitPanel can report.
 * OnWeaponChanged is meant to come before the next SetWeapon so the out-of-ammo notice is shown
 * again for the new weapon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CUIHudWeaponButton :
	AUIClickableObject
	, IPointerDownHandler
	, IPointerUpHandler
{
	/// <summary>
	/// Result of CheckHitPanel; Invalid (-1) means neither button area was hit.
	/// </summary>
	public enum EPanel
	{
		WeaponChangeButton,
		ReloadButton,
		Invalid = -1,
	}


	[SerializeField] private RectTransform m_WeaponButtonRT = null;
	[SerializeField] private RectTransform m_WeaponChangeButtonRT = null;

	[SerializeField] private Image m_WeaponIconImage = null;
	[SerializeField] private Text m_WeaponNameText = null;
	[SerializeField] private Text m_MagazineAmmoCountText = null;
	[SerializeField] private Text m_SpareAmmoCountText = null;
	[SerializeField] private Color m_AmmoEmptyTextColor = Color.black;
	[SerializeField] private GameObject m_AntiMaterialIcon = null;
	[SerializeField] private GameObject m_AntiHumanIcon = null;

	[SerializeField] private RectTransform m_ReloadButtonRT = null;
	[SerializeField] private Image m_ReloadButtonImage = null;
	[SerializeField] private Color m_ButtonDisableColor = Color.white;

	[SerializeField]private Image weaponImage;

	[SerializeField]private GameObject outOfAmmoButtonBG;

	private UIAmmoCount m_AmmoCount = null;

	/// <summary>
	/// Finds the UIAmmoCount in the children on first access and caches it. If none exists, the
	/// search runs again on every access, so callers null-check the result.
	/// </summary>
	private UIAmmoCount AmmoCount
	{
		get
		{
			if (m_AmmoCount == null)
				m_AmmoCount = gameObject.GetComponentInChildren<UIAmmoCount>();
			return m_AmmoCount;
		}
	}

	private bool m_IsPressed = false;

	/// <summary>
	/// The last sprite path requested, so SetWeaponIcon does not reload the same sprite again.
	/// </summary>
	private string m_WeaponIconPath = null;

	private bool m_bHudState = false;
	/// <summary>
	/// The last ratio applied by SetEnableRatio, used to skip repeated calls with the same value.
	/// </summary>
	private float m_fEnableRatio = 0f;
	private float m_fEnablePosY = 0f;
	private float m_fDisablePosY = 0f;
	private bool m_bWeaponChangeButtonState = false;
	private bool m_bReloadButtonState = false;
	/// <summary>
	/// outOfAmmoNotified is true while the out-of-ammo message, background and reticle are shown.
	/// weaponChanaged, set by OnWeaponChanged, forces them to be shown again.
	/// </summary>
	private bool outOfAmmoNotified = false;
	private bool weaponChanaged = false;

	private void SetWeaponName(string i_Name)
	{
		if (m_WeaponNameText == null)
			return;

		if (string.IsNullOrEmpty(i_Name))
		{
			m_WeaponNameText.gameObject.SetActive(false);
		}
		else
		{
			m_WeaponNameText.gameObject.SetActive(true);
			m_WeaponNameText.text = i_Name;
		}
	}
	private void SetWeaponIcon(string i_Path)
	{
		if (m_WeaponIconImage == null)
			return;

		if (string.IsNullOrEmpty(i_Path))
		{
			m_WeaponIconImage.gameObject.SetActive(false);
		}
		else
		{
			m_WeaponIconImage.gameObject.SetActive(true);
			// Hiding on an empty path leaves m_WeaponIconPath unchanged, so a later call with the
			// same path only reactivates the image.
			if (m_WeaponIconPath != i_Path)
			{
				CResourceManager.Instance.SetSpriteAsync(i_Path, m_WeaponIconImage, false);
				m_WeaponIconPath = i_Path;
			}
		}
	}
	/// <summary>
	/// None or any other category hides both icons.
	/// </summary>
	private void SetAntiObjectCategory(EObjectCategory i_eCat)
	{


		if (m_AntiHumanIcon != null)
			m_AntiHumanIcon.SetActive(i_eCat == EObjectCategory.Human);

		if (m_AntiMaterialIcon != null)
			m_AntiMaterialIcon.SetActive(i_eCat == EObjectCategory.Material);
	}

	private void SetMagazineAmmoCount(int i_Count)
	{
		if (AmmoCount != null)
		{
			AmmoCount.SetCount(i_Count);
		}

		if (m_MagazineAmmoCountText == null)
			return;

		Color eTextColor;
		string strCount;
		// Both -1 (no ammo) and 0 give red with empty text, int.MaxValue gives "∞", and other
		// counts are capped, e.g. 1500 shows "999". The weapon name takes the same colour.
		if (i_Count <= 0)
		{
			eTextColor = Color.red;
			strCount = string.Empty;
		}
		else if (i_Count == int.MaxValue)
		{
			// 무한대
			eTextColor = Color.white;
			strCount = "∞";
		}
		else
		{
			strCount = Mathf.Clamp(i_Count, 0, 999).ToString();
			if (0 < i_Count)
			{
				eTextColor = Color.white;
			}
			else
			{
				eTextColor = m_AmmoEmptyTextColor;
			}
		}

		m_WeaponNameText.color = eTextColor;
		m_MagazineAmmoCountText.color = eTextColor;
		m_MagazineAmmoCountText.text = strCount;
	}
	private void SetSpareAmmoCount(int i_Count)
	{
		if (m_SpareAmmoCountText == null)
			return;

		Color eTextColor;
		// The text always starts with "／": -1 gives "／---" in white, 0 gives "／" in red, 42 gives
		// "／42". This runs after the magazine setter, so its colour wins for the weapon name; e.g.
		// magazine 0 and spare 30 leave the name white.
		string strCount = "／";
		if (i_Count < 0)
		{
			eTextColor = Color.white;
			strCount += "---";
		}
		else if(i_Count == 0)
		{
			eTextColor = Color.red;
		}
		else if (i_Count == int.MaxValue)
		{
			// 무한대
			eTextColor = Color.white;
			strCount += "∞";
		}
		else
		{
			strCount += Mathf.Clamp(i_Count, 0, 999).ToString();
			if (0 < i_Count)
			{
				eTextColor = Color.white;
			}
			else
			{
				eTextColor = m_AmmoEmptyTextColor;
			}
		}
		m_WeaponNameText.color = eTextColor;
		m_SpareAmmoCountText.color = eTextColor;
		m_SpareAmmoCountText.text = strCount;
	}

	public void SetWeapon(AWeapon i_Weapon)
	{
		var eWeaponDef = i_Weapon ? i_Weapon.WeaponDef : null;
		// A missing weapon or definition resets every display, with -1 as the no-ammo value.
		if(eWeaponDef == null)
		{
			SetWeaponName(null);
			SetWeaponIcon(null);
			SetAntiObjectCategory(EObjectCategory.None);
			SetMagazineAmmoCount(-1);
			SetSpareAmmoCount(-1);
		}
		else
		{
			if (AmmoCount != null)
			{
				AmmoCount.SetWeapon(i_Weapon);
			}

			SetWeaponName(eWeaponDef.Name);
			SetWeaponIcon(eWeaponDef.PicResPath);
			SetAntiObjectCategory(eWeaponDef.AntiObjCat);

			// Weapons that do not implement IUseAmmoWeapon show as having no ammo.
			IUseAmmoWeapon eAmmo = i_Weapon as IUseAmmoWeapon;
			if(eAmmo == null)
			{
				SetMagazineAmmoCount(-1);
				SetSpareAmmoCount(-1);
			}
			else
			{
				SetMagazineAmmoCount(eAmmo.MagazineAmmoCount);
				SetSpareAmmoCount(eAmmo.SpareAmmoCount);
				// Text is updated for any weapon, but the notice logic only runs for the player's
				// current weapon.
				if (CPlayerController.instance.PlayerPawn.CurrentWeapon != i_Weapon) return;
				CUIInGameHud currentHud = CUIInGameHud.Current;
				// With nothing left, hand grenades never get a notice. Other weapons show it once,
				// or again after a weapon change, clearing the information message first.
				if (eAmmo.MagazineAmmoCount == 0 && eAmmo.SpareAmmoCount == 0)
				{
					if (eWeaponDef.WeaponType == EWeaponType.HandGrenade)
					{
						return;
					}
					else if(outOfAmmoNotified == false || weaponChanaged == true)
					{
						currentHud.UIInformation.ClearMessage();
						currentHud.UIInformation.ShowOutOfAmmoMessage();
						outOfAmmoButtonBG.SetActive(true);
						currentHud.outOfAmmoReticle.SetActive(true);
						outOfAmmoNotified = true;
						weaponChanaged = false;
					}
				}
				else if (eAmmo.MagazineAmmoCount > 0 || eAmmo.SpareAmmoCount > 0)
				{
					if (outOfAmmoNotified == true)
					{
						currentHud.UIInformation.ClearMessage();

						outOfAmmoButtonBG.SetActive(false);
						currentHud.outOfAmmoReticle.SetActive(false);
						outOfAmmoNotified = false;
					}
				}
			}
		}
	}

	public void OnWeaponChanged()
	{
		weaponChanaged = true;
	}

	public void SetButtonState(bool i_bState, bool i_bImmediate)
	{
		m_bHudState = i_bState;
		base.SetButtonState(i_bState, i_bImmediate);
	}

	public void SetWeaponChangeButtonState(bool i_bState)
	{
		m_bWeaponChangeButtonState = i_bState;
	}
	public bool GetWeaponChangeButtonState()
	{
		return m_bWeaponChangeButtonState;
	}

	/// <summary>
	/// A CanvasGroup is added if missing; disabled dims the button to alpha 0.1, but only when
	/// m_ReloadButtonImage is assigned. The flag also gates CheckHitPanel.
	/// </summary>
	public void SetReloadButtonState(bool i_bState)
	{
		m_bReloadButtonState = i_bState;

		CanvasGroup eReloadButtonCG = m_ReloadButtonRT.GetOrAddComponent<CanvasGroup>();
		if (m_ReloadButtonImage != null)
		{
			if (m_bReloadButtonState)
			{
				eReloadButtonCG.alpha = 1f;
			}
			else
			{
				eReloadButtonCG.alpha = 0.1f;
			}
		}
	}
	public bool GetReloadButtonState()
	{
		return m_bReloadButtonState;
	}

	public EPanel CheckHitPanel(Vector2 i_vScreenPos)
	{
		// The weapon-change area is tested first, so an overlap resolves to WeaponChangeButton. A
		// disabled button is never reported.
		if (GetWeaponChangeButtonState() && CheckHitRectTransform(m_WeaponChangeButtonRT, i_vScreenPos, true))
		{
			return EPanel.WeaponChangeButton;
		}
		else if (GetReloadButtonState() && CheckHitRectTransform(m_ReloadButtonRT, i_vScreenPos, true))
		{
			return EPanel.ReloadButton;
		}
		return EPanel.Invalid;
	}
	private void SetEnableRatio(float i_Ratio, bool i_bForce)
	{
		// The ratio is clamped to 0..1 and ignored when unchanged unless forced. Both buttons show
		// only at full ratio, e.g. 0.99 hides them.
		i_Ratio = Mathf.Clamp01(i_Ratio);
		if (!i_bForce && m_fEnableRatio == i_Ratio)
		{
			return;
		}
		m_fEnableRatio = i_Ratio;
		if (m_WeaponButtonRT != null)
		{
			m_WeaponChangeButtonRT.gameObject.SetActive(1f <= m_fEnableRatio);
			m_ReloadButtonRT.gameObject.SetActive(1f <= m_fEnableRatio);
		}
	}

	#region Base
	protected override void Awake()
	{
		// The reload button starts disabled, so it is dimmed and not hittable until enabled.
		SetReloadButtonState(false);

		base.Awake();
	}
	protected virtual void Update()
	{
		// Each frame the button is not held, an opening or opened weapon-select window is closed,
		// so it stays open only while pressed.
		if(m_IsPressed == false)
		{
			if (CUIInGameHud.Current.UIWeaponSelect.WindowState == CUIHudWeaponSelect.EWindowState.Opened ||
				CUIInGameHud.Current.UIWeaponSelect.WindowState == CUIHudWeaponSelect.EWindowState.Opening)
			{
				CUIInGameHud.Current.UIWeaponSelect.Close(null);
			}
		}
	}

	#endregion Base

	#region Event
	public void OnPointerDown(PointerEventData eventData)
	{
		m_IsPressed = true;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		m_IsPressed = false;
		CUIInGameHud.Current.UIWeaponSelect.MouseUp();
	}

	#endregion Event
}
