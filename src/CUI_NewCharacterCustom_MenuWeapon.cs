/*
 * Builds the weapon panel of the character customisation menu. Init reads the four equipment slots
 * of the given character, wraps each in a CDispWeaponData and fills the CUI_HaveWeaponItem at the
 * same index in m_ItemList with a weapon, empty or locked state. CDispWeaponData pairs a weapon id
 * with optional owned-weapon data and resolves its stats through the resource database on each
 * read, preferring the owned weapon's applied parameters over the definition's level-0 ones.
 * RemoveWeapon clears one slot of the playing character and updates that item and the home-scene
 * equipment only after the send reports success. GetTypeBullet maps a weapon type to one of nine
 * serialized sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUI_NewCharacterCustom_MenuWeapon : CMonoBehaviour
{
	/// <summary>
	/// Display wrapper for one weapon entry; every stat property goes through Params or Def on each
	/// read, so nothing is cached and each read repeats the database lookup.
	/// </summary>
	public class CDispWeaponData
	{
		public int m_WeaopnId;

		public int m_ShopId;

		public bool m_NewFlag;

		public IUserWeaponData m_UserWeaponData;

		public IWeaponStrengthParams StrengthParams => Params.StrengthParams;

		public float DamageToHuman => StrengthParams.DamageToHuman;

		public float DamageToMaterial => StrengthParams.DamageToMaterial;

		public int Rarity => (int)Def.Rarety;

		public int Weight => Def.Weight;

		public int BurstFireCount => StrengthParams.BurstFireCount;

		public int MaxMagazineAmmoCount => StrengthParams.MaxMagazineAmmoCount;

		public int MaxSpareAmmoCount => StrengthParams.MaxSpareAmmoCount;

		public float MaxRange => StrengthParams.MaxRange;

		public float FireInterval => StrengthParams.FiringRate(0f);

		public CDispWeaponData(int i_WeaopnId, IUserWeaponData i_UserWeaponData, int i_ShopId, bool i_NewFlag = false)
		{
			m_WeaopnId = i_WeaopnId;
			m_UserWeaponData = i_UserWeaponData;
			m_ShopId = i_ShopId;
			m_NewFlag = i_NewFlag;
		}

		/// <summary>
		/// A null m_UserWeaponData counts as not owned, and so does data whose BelongingId is -1.
		/// </summary>
		public bool IsUserHaveWeapon()
		{
			if (m_UserWeaponData != null && m_UserWeaponData.BelongingId != -1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Weapon id 0 marks an empty entry; Init creates such entries for slots whose belonging id
		/// resolves to no saved weapon.
		/// </summary>
		public bool IsInvalidWeapon()
		{
			int result;
			if (m_WeaopnId == 0)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result != 0;
		}

		/// <summary>
		/// Looked up in the resource manager's database on every access rather than stored.
		/// </summary>
		private IWeaponDef Def => CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(m_WeaopnId);

		/// <summary>
		/// With user data the owned weapon's applied parameters are returned; otherwise the
		/// definition's parameters at level 0, since argLevel stays 0 on that path.
		/// </summary>
		private IWeaponPerfParams Params
		{
			get
			{
				int argLevel = 0;
				if (m_UserWeaponData != null)
				{
					argLevel = m_UserWeaponData.Level;
					return m_UserWeaponData.GetAppliedPerfParams(false);
				}
				return Def.GetPerfParams(argLevel);
			}
		}

		/// <summary>
		/// Returns remaining condition as a percentage, 100 minus fatigue as a share of durability:
		/// Fatigue 30 with Durability 120 gives 100 - 25 = 75. Zero or negative durability reads as
		/// 100. Entries without user data get 101 when sorting ascending and -1 otherwise, values
		/// outside the 0–100 range on the far end of the chosen order.
		/// </summary>
		public float GetBreakDegree(bool i_AscendingOrderFlag)
		{
			float breakDegree = -1f;
			if (m_UserWeaponData != null)
			{
				breakDegree = ((!(Params.Durability > 0f)) ? 100f : (100f - m_UserWeaponData.Fatigue / Params.Durability * 100f));
			}
			else
			{
				breakDegree = ((!i_AscendingOrderFlag) ? (-1f) : 101f);
			}
			return breakDegree;
		}
	}

	/// <summary>
	/// Read by GetTypeBullet at fixed indices 0–8, so it needs at least nine sprites in that order.
	/// </summary>
	[SerializeField]
	private Sprite[] m_BulletsSprite;

	/// <summary>
	/// Init addresses items by list position 0–3, so the list needs at least four items; GetItem
	/// instead matches on the slot each item reports.
	/// </summary>
	[SerializeField]
	private List<CUI_HaveWeaponItem> m_ItemList = new List<CUI_HaveWeaponItem>();

	/// <summary>
	/// Rebuilt on each Init with exactly four entries, one per equipment slot index 0–3.
	/// </summary>
	private List<CDispWeaponData> m_CurrentWeaponDataList = new List<CDispWeaponData>();

	/// <summary>
	/// Linear search by the slot each item reports; returns null when no item carries that slot.
	/// </summary>
	public CUI_HaveWeaponItem GetItem(CPlayerPawn.EWeaponSlot i_Slot)
	{
		foreach (CUI_HaveWeaponItem item in m_ItemList)
		{
			if (item.GetSot() == i_Slot)
			{
				return item;
			}
		}
		return null;
	}

	private CSaveDataManager SaveMan => CMonoSingleton<CSaveDataManager>.Instance;

	private CResourceManager ResMan => CMonoSingleton<CResourceManager>.Instance;

	public void Init(IUserCharacterData i_IUserCharacterData, CUI_NewCharacterCustom_Menu.OnClickCallMethod_SelectWeapon i_OnClickCallMethod_SelectWeapon)
	{
		// Clearing first keeps the list at four entries across repeated Init calls.
		m_CurrentWeaponDataList.Clear();
		for (int i = 0; i < 4; i++)
		{
			// A belonging id that resolves to no saved weapon yields an entry with weapon id 0 and
			// null user data, which IsInvalidWeapon reports as invalid.
			long weaponBelongingId = i_IUserCharacterData.GetWeaponBelongingId(i);
			IUserWeaponData weaponData = SaveMan.UserData.GetWeaponData(weaponBelongingId);
			if (weaponData != null)
			{
				m_CurrentWeaponDataList.Add(new CDispWeaponData(weaponData.WeaponId, weaponData, 0));
				continue;
			}
			int weaponId;
			if (weaponData != null)
			{
				weaponId = weaponData.WeaponId;
			}
			else
			{
				weaponId = 0;
			}
			m_CurrentWeaponDataList.Add(new CDispWeaponData(weaponId, weaponData, 0));
		}
		// Every item is hidden first; only the first four are re-shown below, so any extra items
		// stay hidden.
		for (int j = 0; j < m_ItemList.Count; j++)
		{
			m_ItemList[j].gameObject.SetActive(false);
		}
		// totalWeight adds up the weight of equipped weapons; firstLockedSlotIndex holds the first locked slot index,
		// -999 until one is found.
		int totalWeight = 0;
		int firstLockedSlotIndex = -999;
		for (int k = 0; k < m_CurrentWeaponDataList.Count; k++)
		{
			m_ItemList[k].SlotButtonEnable();
			// Slots below WeaponSlotCount are unlocked and show their weapon, or an empty state
			// when the id has no definition; only found definitions add to the weight.
			if (k < i_IUserCharacterData.WeaponSlotCount)
			{
				IWeaponDef weaponDef = ResMan.DB.GetWeaponDef(m_CurrentWeaponDataList[k].m_WeaopnId);
				if (weaponDef != null)
				{
					m_ItemList[k].Set_CharacterCustomTop((CPlayerPawn.EWeaponSlot)k, weaponDef, m_CurrentWeaponDataList[k].m_UserWeaponData);
					totalWeight += weaponDef.Weight;
				}
				else
				{
					m_ItemList[k].Set_CharacterCustomTop((CPlayerPawn.EWeaponSlot)k, null, null);
				}
			}
			else
			{
				// The first locked slot keeps its button enabled and only later locked slots are
				// disabled: with WeaponSlotCount 2, slot 2 stays clickable and slot 3 is disabled.
				if (firstLockedSlotIndex >= 0)
				{
					m_ItemList[k].SlotButtonDisable();
				}
				firstLockedSlotIndex = ((firstLockedSlotIndex >= 0) ? firstLockedSlotIndex : k);
				m_ItemList[k].Set_Empty((CPlayerPawn.EWeaponSlot)k);
			}
			m_ItemList[k].gameObject.SetActive(true);
		}
		// Works out the playing character's level from its experience and fetches its performance
		// parameters for that level.
		ICharacterDef characterDef = ResMan.DB.GetCharacterDef(SaveMan.UserData.PlayCharacterId);
		uint exp = SaveMan.UserData.GetCharacterData(SaveMan.UserData.PlayCharacterId).Exp;
		int level = characterDef.CalcLevel(exp);
		ICharacterPerfParams perfParams = characterDef.GetPerfParams(level);
	}

	/// <summary>
	/// Each listed type maps to a fixed sprite index from 0 to 8; any other value returns null.
	/// </summary>
	public Sprite GetTypeBullet(EWeaponType inWeaponType)
	{
		switch (inWeaponType)
		{
		case EWeaponType.Unknown:
			return m_BulletsSprite[0];
		case EWeaponType.AssaultRifle:
			return m_BulletsSprite[1];
		case EWeaponType.Shotgun:
			return m_BulletsSprite[2];
		case EWeaponType.Handgun:
			return m_BulletsSprite[3];
		case EWeaponType.RocketLauncher:
			return m_BulletsSprite[4];
		case EWeaponType.HandGrenade:
			return m_BulletsSprite[5];
		case EWeaponType.GrenadeLauncher:
			return m_BulletsSprite[6];
		case EWeaponType.SniperRifle:
			return m_BulletsSprite[7];
		case EWeaponType.SubmachineGun:
			return m_BulletsSprite[8];
		default:
			return null;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// The equip is removed locally before the send; the item view and home-scene equipment refresh
	/// only on success, so on failure nothing on screen changes.
	/// </summary>
	public void RemoveWeapon(CUI_HaveWeaponItem inSlot)
	{
		IUserCharacterData characterData = SaveMan.UserData.GetCharacterData(SaveMan.UserData.PlayCharacterId);
		characterData.RemoveEquipWeapoon((int)inSlot.GetSot());
		characterData.SendWeaponData(delegate(bool success)
		{
			if (success)
			{
				inSlot.Set_CharacterCustomTop(inSlot.GetSot(), null, null);
				HomeSceneManager.instance.CharacterController.RefreshEquipment();
			}
		}, this);
	}
}
