/*
 * Product detail popup for the shop. OpenWithId and OpenWithData each pick one child panel by item
 * type and hand the item to it through IUIShopProductNodeBase. They then set the gold and medal
 * prices and buttons, evaluate the clan-level requirement, and finally call Open. The gold and
 * medal buttons go through the overridden OnButtonClick, which shows the too-low-rank window
 * instead of passing the click on while the player's clan level is below the requirement. Only
 * OpenWithId installs a click callback, and that callback closes the window and then runs the
 * caller's close event.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;

public class CUIShopProductDetailWin : AUIMessageWin
{
	#region constants

	public const int BUTTONID_CLOSE = 0;

	/// <summary>
	/// 金ボタンid
	/// </summary>
	public const int BUTTONID_GOLD = 2;

	/// <summary>
	/// メダルボタンid
	/// </summary>
	public const int BUTTONID_MEDAL = 1;

	#endregion constants

	/// <summary>
	/// Chooses the child panel that nodeBaseActive shows; chat maps to chatWin, and otherWin is the
	/// fallback for unrecognised item types.
	/// </summary>
	private enum nodeType
	{
		weaponWin,
		mapWin,
		costumeWin,
		chat,
		otherWin, 
	}

	[SerializeField]
	private GameObject weaponWin;

	[SerializeField]
	private GameObject mapWin;

	[SerializeField]
	private GameObject costumeWin;

	[SerializeField]
	private GameObject chatWin;

	[SerializeField]
	private GameObject otherWin;

	[SerializeField]
	private GameObject tooLowRankWin;

	[SerializeField]
	private Text currentClanLevelText;

	[SerializeField]
	private Text requiredClanLevelText;

	/// <summary>
	/// Component of the panel last activated by nodeBaseActive; both Open methods call SetData on
	/// it, so nodeBaseActive must run first.
	/// </summary>
	private IUIShopProductNodeBase nowActiveNodeBase;

	[SerializeField]
	private Text ItemName;		//商品名

	[SerializeField]
	private GameObject clanBase;
	[SerializeField]
	private Text clanText;
    
	[SerializeField]
	private CUIPriceObject GoldObj;		//価格
    [SerializeField]
	private CUIPriceObject MedalObj;		//価格
    
	[SerializeField]
	private TemplateButtonController CloseButton;

	[SerializeField]
	private TemplateButtonController GoldButotn;

	[SerializeField]
	private TemplateButtonController MedalButton;

    [SerializeField]
	private GameObject MaxObj;
    private bool m_MaxFlg = false;

    /// <summary>
    /// Recomputed by activeShopFlag on every open, and read by OnButtonClick to divert gold and
    /// medal clicks.
    /// </summary>
    private bool m_TooLowClanRank = false;

	/// <summary>
	/// Only displayed by activateTooLowClanRank; OpenWithId resets it to 0.
	/// </summary>
	private int requiredClanLevel;

	#region Monobehaviour functions

	protected override void Awake()
	{
		base.Awake();

		// The close button calls base.OnButtonClick directly, so it skips the override and is
		// never blocked by a low clan rank.
		CloseButton.onClick.AddListener(() =>
		{
			base.OnButtonClick(BUTTONID_CLOSE);
		});

		GoldButotn.onClick.AddListener(() => 
		{ 
			OnButtonClick(BUTTONID_GOLD);
		});

		MedalButton.ValidAction(btn => 
		{ 
			btn.onClick.AddListener(() => 
			{ 
				OnButtonClick(BUTTONID_MEDAL);
			});
		});
	}

    /// <summary>
    /// When the rank is too low and tooLowRankWin is assigned, the click only opens that window; if
    /// the window is unassigned, the click goes to the base handler even with a low rank.
    /// </summary>
    protected override void OnButtonClick(int buttonID)
    {
        if (m_TooLowClanRank && tooLowRankWin != null)
        {
            activateTooLowClanRank();
            return;
        }
        base.OnButtonClick(buttonID);
    }

    private void activateTooLowClanRank()
    {
        tooLowRankWin.SetActive(true);
        // Each label is a GameDef prefix followed by the number, e.g. a requirement of 5 gives the
        // prefix followed by "5".
        requiredClanLevelText.text = GameDef.requiredClanLevelMessage + requiredClanLevel.ToString();
        currentClanLevelText.text = GameDef.playerClanLevelMessage + AUIShopColumnBase.PlayerClanLevel;
    }

	#endregion Monobehaviour functions
	/// <summary>
	/// Maps ERewardItemType to a panel: weapon, costume and map get their own panels, and anything
	/// else gets otherWin. It then clears both prices, hides both purchase buttons and passes 0 as
	/// the clan requirement, so for a non-negative player level no lock applies and the clan label
	/// stays hidden.
	/// </summary>
	public void OpenWithId(int itemType, int itemId,System.Action  closeEvent = null )
	{
        IsVisible = true;
		
			// Any button index closes the window; the close event runs inside Close's completion
			// callback, before IsVisible is cleared.
			OnButtonClickCallback = (index) =>
			{
				Close(() =>
				{	
                    if(closeEvent != null)
                    {
                        closeEvent.Invoke();
                    }
					IsVisible = false;			
				});
			};

		switch((ERewardItemType)itemType)
		{
		case ERewardItemType.WEAPON:
			nodeBaseActive(nodeType.weaponWin);
			break;
		case ERewardItemType.COSTUME:
			nodeBaseActive(nodeType.costumeWin);
			break;
		case ERewardItemType.MAP:
			nodeBaseActive(nodeType.mapWin);
			break;
		default:
			nodeBaseActive(nodeType.otherWin);
			break;
		};

		// データ設定
		nowActiveNodeBase.SetData(itemType, itemId);

		GoldObj.SetPrice(-1);
		MedalObj.SetPrice(-1);
        
        GoldButotn.gameObject.SetActive(false);
        MedalButton.gameObject.SetActive(false);

        activeShopFlag(0);
		requiredClanLevel = 0;
        Open();
	}

	public void OpenWithData(CUIShopScrollData data)
	{
		// A product with more than one element always uses the generic panel; otherwise the first
		// valid element type found by GetShopItemType decides.
		if (data.ElementCount > 1) { nodeBaseActive(nodeType.otherWin); }
		else
		{
			switch (GetShopItemType(data))
			{
				case EShopItemType.Weapon:
					nodeBaseActive(nodeType.weaponWin);
					break;

				case EShopItemType.BaseMap:
					nodeBaseActive(nodeType.mapWin);
					break;

				case EShopItemType.Clothes:
					nodeBaseActive(nodeType.costumeWin);
					break;

                case EShopItemType.BoostItem:
                case EShopItemType.LimitIncreaser:
					nodeBaseActive(nodeType.otherWin);
					break;
                case EShopItemType.ChatMessage:
                    nodeBaseActive(nodeType.chat);
                    break;
				default:
					nodeBaseActive(nodeType.otherWin);
					break;
			}
		}

		// データ設定
		nowActiveNodeBase.SetData(data);

		// The RMoney price feeds the gold object and button, and the GMoney price the medal ones.
		// A button shows only when its price is zero or more, e.g. -1 hides it while 0 shows it.
		GoldObj.SetPrice(data.CellingPriceRMoney);
		MedalObj.SetPrice(data.CellingPriceGMoney);

		GoldButotn.gameObject.SetActive(0 <= data.CellingPriceRMoney);
		MedalButton.gameObject.SetActive(0 <= data.CellingPriceGMoney);

		activeShopFlag(data.requiredClanLevel);
		requiredClanLevel = data.RequiredClanLevel;
		Open();
	}

	/// <summary>
	/// Sets the lock flag before the early return, so the flag still holds when either level is
	/// zero. The label is shown only when both levels are non-zero; it is hidden first on every
	/// call, so a label from an earlier open does not stay visible.
	/// </summary>
	private void activeShopFlag(int requiredClanLevel)
	{
        int level = AUIShopColumnBase.PlayerClanLevel;
        bool isTooLow = level < requiredClanLevel;
        m_TooLowClanRank = isTooLow;

		clanBase.SetActive(false);
		if (requiredClanLevel == 0 || level == 0) { return; }
        // Example: player level 3 with required 5 makes isTooLow true, and the label becomes "Clan
        // LV " + the not-enough style + "3</color>/5".
        string enoughText = isTooLow ? GameDef.richTextStyleNotEnough : GameDef.richTextStyleEnough;
        clanBase.SetActive(true);
		clanText.text = "Clan LV " + enoughText + level + "</color>" + "/" + requiredClanLevel;
	}

	/// <summary>
	/// 現在のアクティブなノードベースか設定
	/// </summary>
	private void nodeBaseActive(nodeType type)
	{
		// Activates one panel and deactivates the rest; costumeWin and chatWin are touched only
		// through ValidAction, unlike the other three.
		weaponWin.SetActive(type == nodeType.weaponWin);
		mapWin.SetActive(type == nodeType.mapWin);
		otherWin.SetActive(type == nodeType.otherWin);
		costumeWin.ValidAction((win) => { win.SetActive(type == nodeType.costumeWin); });
        chatWin.ValidAction((win) => { win.SetActive(type == nodeType.chat); });

		if (type == nodeType.weaponWin) { nowActiveNodeBase = weaponWin.GetComponent<IUIShopProductNodeBase>(); }
		else if (type == nodeType.mapWin) { nowActiveNodeBase = mapWin.GetComponent<IUIShopProductNodeBase>(); }
		else if (type == nodeType.costumeWin) { nowActiveNodeBase = costumeWin.GetComponent<IUIShopProductNodeBase>(); }
        else if (type == nodeType.chat) { nowActiveNodeBase = chatWin.GetComponent<IUIShopProductNodeBase>(); }
		else { nowActiveNodeBase = otherWin.GetComponent<IUIShopProductNodeBase>(); }
	}

	/// <summary>
	/// Walks EShopItemType values in declaration order and returns the first whose element IsValid,
	/// or Unknown if none is; when several elements are valid, the earliest enum value wins.
	/// </summary>
	private EShopItemType GetShopItemType(IShopItemDef data)
	{
		foreach (EShopItemType type in Enum.GetValues(typeof(EShopItemType)))
		{
			var item = data.GetElement(type);
			if (item.IsValid()) { return type; }
		}

		return EShopItemType.Unknown;
	}
}
