/*
 * Drives the character animation check screen. It fills list windows with characters, expressions,
 * postures, weapons and clothes from the resource database and from enums. Each item click becomes
 * a call on a callback that the owning scene assigns through the setter properties or the public
 * Action fields. Awake wires each list's back button to hide its own root, and Start builds every
 * list. UsePCCharacter switches between the event character and the PC character and reports the
 * choice.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class CUICharaAnimCheck : AUIScene {
	//***********************************************************************
	// ç°¡æç·æ°´
	//***********************************************************************


	[UnityEngine.SerializeField]
	private GameObject m_CharacterListRoot = null;

	[UnityEngine.SerializeField]
	private GameObject m_PCCharacterListRoot = null;

	[UnityEngine.SerializeField]
	private CUIItemList_CharaAnimCheck m_UICharacterList = null;

	[UnityEngine.SerializeField]
	private CUIItemList_CharaAnimCheck m_UIPCCharacterList = null;

	[UnityEngine.SerializeField]
	private GameObject m_ExpressionListRoot = null;
	[UnityEngine.SerializeField]
	private CUIItemList_CharaAnimCheck m_UIExpressionList = null;

	[UnityEngine.SerializeField]
	private GameObject m_PostureListRoot = null;
	[UnityEngine.SerializeField]
	private GameObject m_PCPostureListRoot = null;

	[UnityEngine.SerializeField]
	private CUIItemList_CharaAnimCheck m_UIPostureList = null;
	[UnityEngine.SerializeField]
	private CUIItemList_CharaAnimCheck m_UIPCPostureList = null;

	[UnityEngine.SerializeField]
	private List<CUIItemList_WeaponCheck> weaponWindowList = new List<CUIItemList_WeaponCheck>();
	[UnityEngine.SerializeField]
	private List<CUIItemList_WeaponCheck> pcWeaponWindowList = new List<CUIItemList_WeaponCheck>();

	[UnityEngine.SerializeField]
	private List<CUIItemList_ClothCheck> ClothWindowList = new List<CUIItemList_ClothCheck>();
	[UnityEngine.SerializeField]
	private List<CUIItemList_ClothCheck> PCClothWindowList = new List<CUIItemList_ClothCheck>();



	[UnityEngine.SerializeField]
	private Canvas m_Canvas = null;

	[UnityEngine.SerializeField]
	private RectTransform m_CharaCtrlAreaRT = null;

	/// <summary>
	/// These are set only through the write-only properties below. The Start click handlers read
	/// them at click time and check for null, so a click before a callback is assigned does
	/// nothing.
	/// </summary>
	private System.Action<int> m_OnCharacterItemClickCallback = null;
	private System.Action<int> m_OnPCCharacterItemClickCallback = null;
	private System.Action<CEventPlayerAnimator.EExpression> m_OnExpressionItemClickCallback = null;
	private System.Action<CEventPlayerAnimator.EPosture> m_OnPostureItemClickCallback = null;


	private System.Action<int> m_OnPCPostureItemClickCallback = null;
	//***********************************************************************
	// ãã­ãã£
	//***********************************************************************
	public bool usingPC { get; private set; } = false;

	/// <summary>
	/// Casts the shared AUIScene.s_Current, so it is null when the active scene UI is another
	/// AUIScene type.
	/// </summary>
	public static CUICharaAnimCheck Current {
		get {
			return (AUIScene.s_Current as CUICharaAnimCheck);
		}
	}

	/// <summary>
	/// Each visibility property reads and writes activeSelf on one root object. With the root
	/// unassigned, the getter reports false and the setter does nothing.
	/// </summary>
	public bool IsCharacterListVisible {
		get {
			return (m_CharacterListRoot != null && m_CharacterListRoot.activeSelf);
		}
		set {
			if (m_CharacterListRoot != null) {
				m_CharacterListRoot.SetActive(value);
			}
		}
	}
	public bool IsPCCharacterListVisible {
		get {
			return (m_PCCharacterListRoot != null && m_PCCharacterListRoot.activeSelf);
		}
		set {
			if (m_PCCharacterListRoot != null) {
				m_PCCharacterListRoot.SetActive(value);
			}
		}
	}
	public bool IsExpressionListVisible {
		get {
			return (m_ExpressionListRoot != null && m_ExpressionListRoot.activeSelf);
		}
		set {
			if (m_ExpressionListRoot != null) {
				m_ExpressionListRoot.SetActive(value);
			}
		}
	}

	public bool IsPostureListVisible {
		get {
			return (m_PostureListRoot != null && m_PostureListRoot.activeSelf);
		}
		set {
			if (m_PostureListRoot != null) {
				m_PostureListRoot.SetActive(value);
			}
		}
	}
	public bool IsPCPostureListVisible {
		get {
			return (m_PCPostureListRoot != null && m_PCPostureListRoot.activeSelf);
		}
		set {
			if (m_PCPostureListRoot != null) {
				m_PCPostureListRoot.SetActive(value);
			}
		}
	}

	public System.Action<int> OnCharacterItemClickCallback {
		set {
			m_OnCharacterItemClickCallback = value;
		}
	}
	public System.Action<int> OnPCCharacterItemClickCallback {
		set {
			m_OnPCCharacterItemClickCallback = value;
		}
	}
	public System.Action<CEventPlayerAnimator.EExpression> OnExpressionItemClickCallback {
		set {
			m_OnExpressionItemClickCallback = value;
		}
	}
	public System.Action<CEventPlayerAnimator.EPosture> OnPostureItemClickCallback {
		set {
			m_OnPostureItemClickCallback = value;
		}
	}

	public System.Action<int> OnPCPostureItemClickCallback {
		set {
			m_OnPCPostureItemClickCallback = value;
		}
	}

	/// <summary>
	/// Unlike the click callbacks above, these public fields are invoked without a null check. They
	/// must be assigned before UsePCCharacter is called or before a weapon or cloth item is
	/// clicked.
	/// </summary>
	public System.Action<bool> m_PCEventSwitchCallBack = null;

	public System.Action<int> OnChangeWeaponClickCallback = null;

	public System.Action<int> OnChangePCWeaponClickCallback = null;


	public System.Action<int,EClothesPosition> OnChangeClothCallback = null;
	public System.Action<int,EClothesPosition> OnChangePCClothCallback = null;

	//***********************************************************************
	// æ©è½
	//***********************************************************************

	public bool CheckCharacterControlArea(Vector2 i_vScreenPos) {
		// Without a canvas or a rectangle, every screen point counts as inside the control area.
		if (m_Canvas == null || m_CharaCtrlAreaRT == null) {
			return true;
		}
		// The screen point is converted through the canvas's worldCamera before the rectangle
		// test.
		return RectTransformUtility.RectangleContainsScreenPoint(m_CharaCtrlAreaRT, i_vScreenPos, m_Canvas.worldCamera);
	}


	//***********************************************************************
	// MonoBehaviourã¡ãã»ã¼ã¸
	//***********************************************************************

	protected override void Awake()
	{
		base.Awake();

		// Each back button only hides its own list root. Items are not cleared, so reopening a
		// list shows the same entries.
		if (m_UICharacterList != null) {
			m_UICharacterList.OnBackButtonClickCallback = delegate() {
				this.IsCharacterListVisible = false;
			};
		}
		if (m_UIPCCharacterList != null) {
			m_UIPCCharacterList.OnBackButtonClickCallback = delegate () {
				this.IsPCCharacterListVisible = false;
			};
		}
		if (m_UIExpressionList != null) {
			m_UIExpressionList.OnBackButtonClickCallback = delegate() {
				this.IsExpressionListVisible = false;
			};
		}
		if (m_UIPostureList != null) {
			m_UIPostureList.OnBackButtonClickCallback = delegate ()
				{
				this.IsPostureListVisible = false;
			};
		}
		if (m_UIPCPostureList != null) {
			m_UIPCPostureList.OnBackButtonClickCallback = delegate () {
				this.IsPCPostureListVisible = false;
			};
		}
	}
	/// <summary>
	/// Builds all lists once. Each list root is switched on while its items are added and switched
	/// off afterwards. The exception is the PC posture root, which is left active.
	/// </summary>
	protected virtual void Start()
	{
		//********************************************
		// ConpornentÑ
		//********************************************
		this.IsCharacterListVisible = true;
		if (m_UICharacterList != null) {
			// The callback is looked up when the item is clicked, so assigning
			// OnCharacterItemClickCallback after Start still takes effect. ItemValue is the
			// character definition Id set below.
			m_UICharacterList.OnItemClickCallback = delegate(AUIListItem item) {
				if (m_OnCharacterItemClickCallback != null) {
					CUIListItem_CharaAnimCheck castedItem = (item as CUIListItem_CharaAnimCheck);
					m_OnCharacterItemClickCallback((castedItem.ItemValue));
				}
			};

			// Adds one item per character definition, labelled as first name, a space, then last
			// name.
			CMonoSingleton<CResourceManager>.Instance.DB.ForEachCharacterDef((ICharacterDef def) =>
			{
				var baseListItem = m_UICharacterList.AddNewListItem();
				CUIListItem_CharaAnimCheck item = (baseListItem as CUIListItem_CharaAnimCheck);
				item.SetupContent(def.FirstName + " " + def.LastName, def.Id);
				return true;
			});
		}



		if (m_UIPCCharacterList != null) {
			m_UIPCCharacterList.OnItemClickCallback = delegate(AUIListItem item) {
				if (m_OnPCCharacterItemClickCallback != null) {
					CUIListItem_CharaAnimCheck castedItem = (item as CUIListItem_CharaAnimCheck);
					m_OnPCCharacterItemClickCallback((castedItem.ItemValue));
				}
			};

			// Filled from the same definitions, so both character lists hold identical items and
			// differ only in which callback a click reaches.
			CMonoSingleton<CResourceManager>.Instance.DB.ForEachCharacterDef((ICharacterDef def) =>
			{
				var baseListItem = m_UIPCCharacterList.AddNewListItem();
				CUIListItem_CharaAnimCheck item = (baseListItem as CUIListItem_CharaAnimCheck);
				item.SetupContent(def.FirstName + " " + def.LastName, def.Id);
				return true;
			});
		}


		// Hides only the event character list; the PC character list root is not touched here.
		this.IsCharacterListVisible = false;

		//********************************************
		// Expressionsåã­ãã¹ãã®ã»ãã¢ãã
		//********************************************
		this.IsExpressionListVisible = true;
		if (m_UIExpressionList != null) {
			m_UIExpressionList.OnItemClickCallback = delegate(AUIListItem item) {
				if (m_OnExpressionItemClickCallback != null) {
					CUIListItem_CharaAnimCheck castedItem = (item as CUIListItem_CharaAnimCheck);
					m_OnExpressionItemClickCallback.Invoke((CEventPlayerAnimator.EExpression)(castedItem.ItemValue));
				}
			};
			// Adds one item per EExpression value, labelled with its enum name and carrying its
			// integer value. The click handler casts that value back to EExpression.
			foreach (CEventPlayerAnimator.EExpression checkBit in System.Enum.GetValues(typeof(CEventPlayerAnimator.EExpression))) {
				var baseListItem = m_UIExpressionList.AddNewListItem();
				CUIListItem_CharaAnimCheck item = (baseListItem as CUIListItem_CharaAnimCheck);
				item.SetupContent(checkBit.ToString(), (int)checkBit);
			}
		}
		this.IsExpressionListVisible = false;


		//********************************************
		// Eventå§¿å¢åã­ãã¹ãã®ã»ãã¢ãã
		//********************************************
		this.IsPostureListVisible = true;
		if (m_UIPostureList != null) {
			m_UIPostureList.OnItemClickCallback = delegate(AUIListItem item) {
				if (m_OnPostureItemClickCallback != null) {
					CUIListItem_CharaAnimCheck castedItem = (item as CUIListItem_CharaAnimCheck);
					m_OnPostureItemClickCallback((CEventPlayerAnimator.EPosture)(castedItem.ItemValue));
				}
			};
			// GetNames and GetValues are both ordered by underlying value, so index i pairs a name
			// with its own value.
			var names = System.Enum.GetNames(typeof(CEventPlayerAnimator.EPosture));
			var values = System.Enum.GetValues(typeof(CEventPlayerAnimator.EPosture));
			for (int i = 0; i < names.Length; ++i) {
				var name = names[i];
				var value = (int)values.GetValue(i);
				// Members whose name starts with '_' get no item; for example, a member named
				// _Count would be left out.
				if (name[0] == '_') {//'_'ã¾ãã¯'-'ã§å§ã¾ãååæåã¯ç¡è¦
					continue;
				}
				var baseListItem = m_UIPostureList.AddNewListItem();
				CUIListItem_CharaAnimCheck item = (baseListItem as CUIListItem_CharaAnimCheck);
				item.SetupContent(name, value);
			}
		}

		//********************************************
		// PCPosture
		//********************************************
		this.IsPCPostureListVisible = true;
		if (m_UIPCPostureList != null) {
			m_UIPCPostureList.OnItemClickCallback = delegate (AUIListItem item) {
				if (m_OnPCPostureItemClickCallback != null) {
					CUIListItem_CharaAnimCheck castedItem = (item as CUIListItem_CharaAnimCheck);
					m_OnPCPostureItemClickCallback((castedItem.ItemValue));
				}
			};
			// PC posture items carry animator state hashes rather than enum values. stateName
			// labels each hash by index, so both arrays must keep the same order and length (six
			// each).
			var stateValue = new int[] {
				CPlayerAnimator.StateHash_BaseLayer_CrouchingCover_IdleR,
				CPlayerAnimator.StateHash_BaseLayer_CrouchingCover_IdleL,
				CPlayerAnimator.StateHash_BaseLayer_Move,
				CPlayerAnimator.StateHash_BaseLayer_StandingAim_Idle,
				CPlayerAnimator.StateHash_BaseLayer_CrouchingCover_ClimbOverR,
				CPlayerAnimator.StateHash_BaseLayer_CrouchingCover_ClimbOverL,
			};
			var stateName = new string[] {
				"右隠れる",
				"左隠れる",
				"走る",
				"構える",
				"右飛び越える",
				"左飛び越える"
			};

			for (int i = 0; i < stateValue.Length; ++i) {
				var name = stateName[i];
				var value = stateValue[i];
				// This is the same '_' filter as above. None of the six labels starts with '_', so
				// all six are added.
				if (name[0] == '_') {//'_'ã¾ãã¯'-'ã§å§ã¾ãååæåã¯ç¡è¦
					continue;
				}
				var baseListItem = m_UIPCPostureList.AddNewListItem();
				CUIListItem_CharaAnimCheck item = (baseListItem as CUIListItem_CharaAnimCheck);
				item.SetupContent(name, value);
			}
		}

		this.IsPostureListVisible = false;

		// Weapon and cloth definitions are first copied into lists so that every window can loop
		// over them.
		var weaponDefs = new List<IWeaponDef>();
		CMonoSingleton<CResourceManager>.Instance.DB.ForEachWeaponDef(def => {
			weaponDefs.Add(def);
			return true;
		});

		// Windows with the same index in weaponWindowList and pcWeaponWindowList are filled
		// together, so pcWeaponWindowList needs at least as many entries. AddItem returns null for
		// weapons of another type, and those are skipped.
		for (int i = 0; i < weaponWindowList.Count; ++i) {

			for (int j = 0; j < weaponDefs.Count; ++j) {

				var newItem = weaponWindowList[i].AddItem(weaponDefs[j].WeaponType);
				var PCnewItem = pcWeaponWindowList[i].AddItem(weaponDefs[j].WeaponType);


				if (newItem != null) {
					var item = (newItem as CUIListItem_WeaponCheck);
					item.SetupContent(weaponDefs[j].Name, weaponDefs[j].Id);
				}
				if (PCnewItem != null) {
					var item = (PCnewItem as CUIListItem_WeaponCheck);
					item.SetupContent(weaponDefs[j].Name, weaponDefs[j].Id);
				}
			}

			// Forwards the WeaponID that SetupContent stored to the owner's callback.
			weaponWindowList[i].OnItemClickCallback = (AUIListItem item) => {
				var weapon = (item as CUIListItem_WeaponCheck);
				this.OnChangeWeaponClickCallback(weapon.WeaponID);
			};
			pcWeaponWindowList[i].OnItemClickCallback = (AUIListItem item) => {
				var weapon = (item as CUIListItem_WeaponCheck);
				this.OnChangePCWeaponClickCallback(weapon.WeaponID);
			};
		}

		var clothList = new List<IClothesDef>();
		CMonoSingleton<CResourceManager>.Instance.DB.ForEachClothesDef(def => {
			clothList.Add(def);
			return true;
		});

		// Each cloth window keeps only the definitions its AddItem accepts for their clothes
		// position. A null item means the position did not match.
		for (int i = 0; i < ClothWindowList.Count; ++i) {
			for (int j = 0; j < clothList.Count; ++j) {
				var newItem = ClothWindowList[i].AddItem(clothList[j].ClothesPosition);
				if (newItem == null) {
					continue;
				}

				var clothItem = (newItem as CUIListItem_ClothCheck);

				clothItem.SetupContent(clothList[j].Name, clothList[j].Id,clothList[j].EquippableChara, clothList[j]);
			}
			// Reports the cloth Id together with the position read from the stored definition.
			ClothWindowList[i].OnItemClickCallback = (AUIListItem item) => {
				var cloth = (item as CUIListItem_ClothCheck);
				this.OnChangeClothCallback(cloth.ClothID,cloth.ClothDef.ClothesPosition);
			};
		}
		// Filled the same way from the same list, but clicks report through
		// OnChangePCClothCallback.
		for (int i = 0; i < PCClothWindowList.Count; ++i) {
			for (int j = 0; j < clothList.Count; ++j) {
				var newItem = PCClothWindowList[i].AddItem(clothList[j].ClothesPosition);
				if (newItem == null) {
					continue;
				}
				var clothItem = (newItem as CUIListItem_ClothCheck);
				clothItem.SetupContent(clothList[j].Name, clothList[j].Id,clothList[j].EquippableChara, clothList[j]);
			}
			PCClothWindowList[i].OnItemClickCallback = (AUIListItem item) => {
				var cloth = (item as CUIListItem_ClothCheck);
				this.OnChangePCClothCallback(cloth.ClothID, cloth.ClothDef.ClothesPosition);
			};
		}
	}

	[UnityEngine.SerializeField]
	private GameObject eventCharacterNode;
	[UnityEngine.SerializeField]
	private GameObject pcCharacterNode;
	/// <summary>
	/// Shows exactly one of the two character nodes, records the choice in usingPC, then passes it
	/// to m_PCEventSwitchCallBack. Both nodes and the callback must be assigned.
	/// </summary>
	public void UsePCCharacter(bool pc) {

		this.usingPC = pc;
		this.pcCharacterNode.SetActive(pc);
		this.eventCharacterNode.SetActive(!pc);
		this.m_PCEventSwitchCallBack(pc);
	}




}
