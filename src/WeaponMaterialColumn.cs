/*
 * Handles one material row of an upgrade screen, where owned items are assigned either to
 * experience or to success-rate boosting. The row reports counts, points, success bonus and cost
 * derived from those assignments. Setdata binds the owned material, and Start wires the add and
 * remove buttons, which clamp the counts and then notify Manager. Update refreshes labels, gray
 * scale and button states every frame from the counts. Which count the buttons change depends on
 * the mode set by isUseSuccesPoint.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponMaterialColumn : MonoBehaviour
{
	[SerializeField]
	CUIWeaponUpgrade Manager;

	[SerializeField]
	Text CountText;

	[SerializeField]
	TemplateButtonController AddButton;

	[SerializeField]
	TemplateButtonController DecButton;

	[SerializeField]
	Image TypeIcon;

	[SerializeField]
	Text TotalText;

	UIGrayScaleController ScaleContoroller;

	CUIHoldButton Hold;
	IUserMaterialData MaterialData;

	int expItemCount;
	int succesItemCount;
	int toatalUseItemCount;
	/// <summary>
	/// Holds a copy of the bound material's id and count, or null when Setdata receives no
	/// material.
	/// </summary>
	public CUserMaterialData updateData;

	//false => 経験値
	//true => 確率アップ
	bool isSuccesPoint;
	bool CanAddItem;
	int HaveItem;

	private void Awake()
	{
		ScaleContoroller = this.GetComponent<UIGrayScaleController>();
	}

	public void Setdata(IUserMaterialData inData, EWeaponType inWeaponType)
	{
		MaterialData = inData;
		TypeIcon.sprite = IconPool.instance.weaponIcon[inWeaponType];
		if (MaterialData != null)
		{
			updateData = new CUserMaterialData();
			updateData.materialId = MaterialData.MaterialId;
			updateData.count = MaterialData.Count;

			HaveItem = MaterialData.Count;
			TotalText.text = "×" + HaveItem.ToString();
		}
		else {
			updateData = null;
		}
	}

	public void InitData()
	{
		MaterialData = null;
		expItemCount = 0;
		succesItemCount = 0;
		toatalUseItemCount = 0;
		HaveItem = 0;
		updateData = null;
		isSuccesPoint = false;
		CanAddItem = true;
		AddButton.interactable = true;
		DecButton.interactable = true;
	}

	public int GetUseItemCount()
	{
		return succesItemCount + expItemCount;
	}

	public int GetUseExpItemCount()
	{
		return expItemCount;
	}

	public int GetUseSuccesItemCount()
	{
		return succesItemCount;
	}

	public int GetMaterialId()
	{
		return MaterialDef.Id;
	}

	public IUserMaterialData GetUserMaterialData()
	{
		return MaterialData;
	}

	public float GetUpgradeSuccessUpPercent(ERarety i_eRarety)
	{
		if (MaterialDef.IsNull()) { return 0; }

		return succesItemCount * MaterialDef.GetReinforceSuccessUpPercent(i_eRarety);
	}

	public int GetUpgradePoint()
	{
		if (MaterialDef.IsNull()) { return 0; }

		return expItemCount * MaterialDef.ReinforcePoint;
	}

	/// <summary>
	/// Looks up the definition by the bound material id. A NullReferenceException, such as when no
	/// material is bound, yields null, which the getters above check with IsNull before use.
	/// </summary>
	public IMaterialDef MaterialDef
	{
		get
		{
			try
			{
				var materialMaster = CResourceManager.Instance.DB.GetMaterialDef(MaterialData.MaterialId);
				return materialMaster;
			}
			catch (System.NullReferenceException)
			{
				return null;
			}
		}
	}

	public int GetUpgradeCost(ERarety i_eRarety)
	{
		if (MaterialDef.IsNull()) { return 0; }

		return (expItemCount + succesItemCount) * MaterialDef.GetReinforcePriceGMoney(i_eRarety);
	}

	// Use this for initialization
	void Start()
	{
		//Addを押したら
		AddButton.onClick.AddListener(() =>
		{
			if(!CanAddItem) { return; }

			if (!isSuccesPoint)
			{
				expItemCount++;
				// This clamp keeps both counts together within the owned count. Owning 5 with 2
				// success items, going from 3 to 4 experience items gives 6, so experience is set
				// back to 5 - 2 = 3.
				if (GetUseItemCount() > MaterialData.Count)
				{
					expItemCount = MaterialData.Count - succesItemCount;
				}
			}
			else
			{
				succesItemCount++;
				if (GetUseItemCount() > MaterialData.Count)
				{
					succesItemCount = MaterialData.Count - expItemCount;
				}
			}

			Manager.UpdateWeapongauge();
			Manager.CheckChangeSuccesUpMode();
		});

		DecButton.onClick.AddListener(() =>
		{
			// In experience mode, or when no success items remain, the experience count drops
			// instead. The clamps below keep both counts from going under zero.
			if (!isSuccesPoint || succesItemCount <= 0)
			{
				expItemCount--;
			}
			else
			{
				succesItemCount--;
			}

			if (expItemCount <= 0)
			{
				expItemCount = 0;
			}

			if (succesItemCount <= 0)
			{
				succesItemCount = 0;
			}

			Manager.CheckReverceExpMode();
			Manager.UpdateWeapongauge();
		});

		// Hold is only fetched here, so EnabledAddButton calls made before Start return without
		// effect.
		Hold = AddButton.GetComponent<CUIHoldButton>();
	}

	void Update()
	{

		if (MaterialData == null || MaterialData.Count <= 0)
		{
			HaveItem = 0;
			CountText.text = HaveItem.ToString();
			TotalText.text = "×" + toatalUseItemCount.ToString();

			ScaleContoroller.ValidAction(scaler => scaler.grayScale = 1.0f);
			AddButton.interactable = false;
			DecButton.interactable = false;
			return;
		}

		ScaleContoroller.ValidAction(scaler => scaler.grayScale = 0.0f);
		var decbool = expItemCount == 0 && succesItemCount == 0 ? true : false;
		DecButton.interactable = !decbool;
		// The remaining count is the owned count minus both assigned counts. Add stays enabled
		// only while some items remain and adding is allowed.
		toatalUseItemCount = HaveItem - (expItemCount + succesItemCount);

		CountText.text = (expItemCount + succesItemCount).ToString();
		TotalText.text = "×" + toatalUseItemCount.ToString();

		var addbool = CanAddItem && toatalUseItemCount > 0 ? true : false;
		AddButton.interactable = addbool;
	}

	public void EnabledAddButton(bool inFlg)
	{
		if (Hold == null || AddButton == null) { return; }
		// The flag is inverted: passing true turns off both holding and adding.
		bool flg = inFlg ? false : true;
		Hold.enabled = flg;
		CanAddItem = flg;
	}

	//false => 経験値
	//true => 確率アップ
	public void isUseSuccesPoint(bool inFlg)
	{
		isSuccesPoint = inFlg;
	}

	public void ResetSuccesItem()
	{
		succesItemCount = 0;
	}
}
