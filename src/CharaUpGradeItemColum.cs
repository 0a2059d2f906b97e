/*
 * Runs one material-chip row of the upgrade screen. Setdata binds an owned chip stack, and the add
 * and subtract buttons move the chosen count between zero and the owned count, notifying the
 * detail window through UpdateParams. Update redraws counts and button states each frame. The
 * detail window can block adding with EnabledAddButton, lock the row with ALLButtonNotEnable, and
 * read the chosen count times the chip definition's values through the point and cost getters.
 * InitData clears MaterialData, so it has to run before Setdata, not after.
 */
using UnityEngine;

using UnityEngine.UI;

public class CharaUpGradeItemColum : MonoBehaviour
{
    [SerializeField] private CUICharacterUpgradeDetailWindow Manager;
    [SerializeField] private Text CountText;
    [SerializeField] private TemplateButtonController AddButton;
    [SerializeField] private TemplateButtonController DecButton;
    [SerializeField] private Text TotalCountText;

    private UIGrayScaleController ScaleContoroller;

	private CUIHoldButton		Hold;
    private IUserChipData MaterialData;//自分の保持する強化チップ情報

    /// <summary>
    /// Number of chips of this row chosen for the upgrade.
    /// </summary>
    private int expItemCount;
    /// <summary>
    /// Owned count minus chosen count, recomputed in Update.
    /// </summary>
    private int toatalUseItemCount;

	public CUserChipData			updateData;

    /// <summary>
    /// False while the detail window blocks further adding.
    /// </summary>
    private bool CanAddItem;
    private int HaveItem;

    /// <summary>
    /// Set by ALLButtonNotEnable and cleared only by InitData; while set, Update keeps both buttons
    /// disabled.
    /// </summary>
    private bool LevelLimit;

	private void Awake(){
		ScaleContoroller = GetComponent<UIGrayScaleController>();
    }

    public void Setdata(IUserChipData inData)
    {
        MaterialData = inData;

        if (MaterialData != null) 
        {
            // The copy takes its id and count from the bound data; a null argument leaves
            // updateData null, and Update then greys the row out.
            updateData = new CUserChipData (inData) ;
            updateData.chipId = MaterialData.ChipId;
            updateData.count = MaterialData.Count;

            // HaveItem is fixed at bind time, and the chosen count is left as it was.
            HaveItem = MaterialData.Count;
            TotalCountText.text= "×"+HaveItem;
        }
        
        else
        {
            Debug.Log("not-found-material");
            updateData = null;
        }
    }

	public void InitData()
    {
        MaterialData = null;
        expItemCount = 0;
        toatalUseItemCount= 0;
        HaveItem = 0;
        updateData = null;
        CanAddItem = true;
        AddButton.interactable = true;
        DecButton.interactable = true;
        LevelLimit = false;
    }

    public int GetUseItemCount()
    {
        return expItemCount;
    }

    public int GetMaterialId()
    {
        return this.MaterialDef.Id;
    }

    public IUserChipData GetUserMaterialData()
    {
        return MaterialData;
    }

    public int GetUpgradePoint()
    {
        if (MaterialDef.IsNull())
        {
            return 0;
        }
        // Example: 3 chosen chips worth 100 reinforce points each give 300 points.
        return expItemCount * this.MaterialDef.ReinforcePoint;
    }

    public IChipDef MaterialDef
    {
        get
        {
            // The definition is looked up again on each access; with no bound data the
            // NullReferenceException is caught and null is returned, which the getters turn into
            // 0.
            try
            {
                IChipDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetChipDef(MaterialData.ChipId);
                return def;
            }
            catch(System.NullReferenceException)
            {
                Debug.Log("not-found-material");
                return null;
            }
        }
    }

    public int GetUpgradeCost()
    {
        if (MaterialDef.IsNull())
        {
            return 0;
        }
        // Uses the definition's GMoney price, while GetUpgradeGoldCost uses its gold price; both
        // scale with the chosen count.
        return expItemCount * this.MaterialDef.ReinforcePriceGMoney;
    }

    public int GetUpgradeGoldCost()
    {
        if (MaterialDef.IsNull())
        {
            return 0;
        }
        return expItemCount * this.MaterialDef.ReinforcePriceGold;
    }

    private void Start()
    {
        this.AddButton.onClick.AddListener(() =>
        {
            if (!CanAddItem)
            {
                return;
            }
            ++expItemCount;
            // The count is raised first and then clamped, so with 5 owned a press at 5 stays at 5;
            // UpdateParams still runs either way.
            if (GetUseItemCount() >= MaterialData.Count)
            {
                expItemCount = MaterialData.Count;
            }
            this.Manager.UpdateParams();
        });

        this.DecButton.onClick.AddListener(() =>
        {
            --expItemCount;
            // Never goes below zero; a press at zero still calls UpdateParams.
            if (expItemCount <= 0)
            {
                expItemCount = 0;
            }
            this.Manager.UpdateParams();
        });
		

		// The hold-repeat component is read here, so EnabledAddButton does nothing before Start
		// has run.
		Hold = AddButton.GetComponent<CUIHoldButton>();
    }

    private void Update()
    {
        // No data or an empty stack greys the row, disables both buttons and skips the rest of the
        // frame.
        if (MaterialData == null || MaterialData.Count <= 0)
        {
            HaveItem = 0;
            CountText.text = HaveItem.ToString();
            ScaleContoroller.ValidAction(scaler => { scaler.grayScale = 1; });
            AddButton.interactable = false;
            DecButton.interactable = false;

            return;
        }

        // Example: 5 owned and 2 chosen show 2 and ×3; when all are chosen the remainder is 0 and
        // Add turns off.
        toatalUseItemCount = (HaveItem - expItemCount);
        CountText.text = expItemCount.ToString();
        TotalCountText.text = "×" + toatalUseItemCount.ToString();

        //ボタン機能は持たせているため、
        //ひとまず上でGrayScale消した場合は100%になるくらいの感じ。
        if (!LevelLimit)
        {
            // Grey is removed only while the row is not locked.
            ScaleContoroller.ValidAction(scaler => { scaler.grayScale = 0; });
        }

        DecButton.interactable = (!LevelLimit && expItemCount > 0);
        AddButton.interactable = (!LevelLimit && CanAddItem && toatalUseItemCount>0);
    }

    //上限到達したらPushできなくする
    public void EnabledAddButton(bool inFlg)
    {
		if (Hold == null || AddButton == null) {
			return;
		}
        // The flag is inverted: true blocks adding and disables the hold component, which stops
        // repeat clicks because a disabled MonoBehaviour gets no Update calls.
        this.Hold.enabled = this.CanAddItem = (inFlg == false) ? true : false;
    }

    public void ALLButtonNotEnable()
    {
        // Update overwrites this text with the chosen count on the next frame unless the row has
        // no data.
        CountText.text = (HaveItem).ToString();
        AddButton.interactable = false;
        DecButton.interactable = false;
        LevelLimit = true;
    }
}
