/*
 * Fills one base map entry of the making menu with its name, trade-in price, sale prices, equipped
 * mark and selection frame. Set_SlotEquip, Set_ScrollItem and Set_ItemBoxScrollItem each set
 * visibility for their context and pass the map definition to SetCommon. SetCommon stores the id
 * in m_ItemData and writes the name and buy price. The two list setters replace m_ItemData with
 * the caller's object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メイキングメニューのマップ選択部品
/// </summary>
public class CUI_NCC_MyMapItem : CUI_NewDispItem
{
	// ユーザーマップ名表記テキスト
	[SerializeField] Text m_MyMapNameText;
	// 持っていない場合の売却価格表示ボタン
	[SerializeField] Button m_SalePriceButton;
	// 有効のアクティブフレーム
	[SerializeField] Image m_ActiveFrame;
	// 装備されているアイコン表記
	[SerializeField] GameObject m_EquipedObject;
	// アイテムデータ格納
	public CNCC_ItemData_Base m_ItemData = new CNCC_ItemData_Base();
	// 買うときの金額表記
	[SerializeField] CUIPriceObject m_BuyPriceText;
	[SerializeField] CUIPriceObject m_SaleRMoneyText;
    [SerializeField] CUIPriceObject m_SaleGMoneyText;
	[SerializeField] private GameObject m_ButtonBase = null;

	CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }
	CSaveDataManager SaveMan { get { return CMonoSingleton<CSaveDataManager>.Instance; } }

	/// <summary>
	/// 共通の表示設定
	/// </summary>
	public void SetCommon(IBaseMapDef i_BaseMapDef)
	{
		if (i_BaseMapDef != null)
		{
			SetCommon(i_BaseMapDef.Id, i_BaseMapDef.Name);
		}
		else
		{
			// なしボタンの場合
			SetCommon(-1, "---");
		}
	}
	public void SetCommon(int i_BaseMapDefId ,string i_Text) 
	{
		// itemId保存
		m_ItemData.m_DefId = i_BaseMapDefId;

		// テキスト
		m_MyMapNameText.text = i_Text;

		// 買うときの金額表記
		if (m_BuyPriceText.IsValid())
		{
			// The buy price is the map definition's G money trade-in value, or 0 for -1 or an id
			// with no definition.
			IBaseMapDef def = ResMan.DB.GetBaseMapDef(m_ItemData.m_DefId);
			int price = (def == null) ? 0 : def.TradeInPriceGMoney;
			m_BuyPriceText.SetPrice(price);
		}
	}
	
	/// <summary>
	/// スロットの装備用セット
	/// </summary>
	public void Set_SlotEquip(IBaseMapDef i_BaseMapDef, bool i_ButtonEffective = true)
	{
		// ノーマルの場合はアクティブ枠表記がされているのでここで切る
		SetActiveFrame(false);

		// 持っていないの場合があるので、一度ここでボタンを消す
		if ( m_SalePriceButton != null )
		{
			m_SalePriceButton.gameObject.SetActive(false);
		}
		
		// 共通処理
		SetCommon(i_BaseMapDef);
	}

	/// <summary>
	/// スクロールアイテム用セット
	/// </summary>
	public void Set_ScrollItem(CNCC_ItemData_Base i_ItemData, bool i_ActiveFrameFlag)
	{
		m_ItemData = i_ItemData;

		// 持っていない場合のみ
		if (! m_ItemData.IsHave() )
		{
			if ( m_SalePriceButton != null )
			{
				m_SalePriceButton.gameObject.SetActive(true);
			}

            // Sale prices are read by shop id and left unchanged when no shop item definition is
            // found.
            IShopItemDef Sdef = ResMan.DB.GetShopItemDef(i_ItemData.m_ShopId);
            if (Sdef != null)
            {
                m_SaleGMoneyText.ValidAction((obj) => { obj.SetPrice(Sdef.CellingPriceGMoney); });
                m_SaleRMoneyText.ValidAction((obj) => { obj.SetPrice(Sdef.CellingPriceRMoney); });
            }

        }
		else
		{
			// 持っている場合は念のため消しておく
			if (m_SalePriceButton != null)
			{
				m_SalePriceButton.gameObject.SetActive(false);
			}
		}

		// An InvalidId entry is only logged, so the name and buy price keep what they showed
		// before this call.
		if (i_ItemData.m_DefId == CCharacterDef.InvalidId)
		{
			Debug.Log("i_ItemData.m_DefId == CCharacterDef.InvalidId");
		}
		else
		{
			SetCommon(ResMan.DB.GetBaseMapDef(i_ItemData.m_DefId));
		}

		// アクティブ枠
		SetActiveFrame(i_ActiveFrameFlag);
	}
	/// <summary>
	/// Unlike Set_ScrollItem, this does not check ownership; visibility depends only on whether the
	/// map is a default one.
	/// </summary>
	public void Set_ItemBoxScrollItem(CNCC_ItemData_Base i_ItemData, bool i_ActiveFrameFlag, bool i_EquipedFlag)
	{
		m_ItemData = i_ItemData;

        // Default base maps in DefaultBaseMapIdList get no sale button and no button base; all
        // other maps get both.
        m_SalePriceButton.ValidAction((obj) => { obj.gameObject.SetActive(!CResourceManager.DefaultBaseMapIdList.Contains(m_ItemData.m_DefId)); });
		m_ButtonBase.ValidAction((obj) => { obj.SetActive(!CResourceManager.DefaultBaseMapIdList.Contains(m_ItemData.m_DefId)); });

        SetCommon(ResMan.DB.GetBaseMapDef(i_ItemData.m_DefId));

		// 装備表記
		if (m_EquipedObject != null)
		{
			m_EquipedObject.SetActive(i_EquipedFlag);
		}

        if (CResourceManager.DefaultBaseMapIdList.Contains(m_ItemData.m_DefId))
        {
			// This is appended after SetCommon has written the name, and notes that the map cannot
			// be sold and is not counted in the holding total.
			m_MyMapNameText.text += " (売却不可・所持数に含まれません）";
        }
	}
	
	public void SetActiveFrame(bool i_Active)
	{
		if (m_ActiveFrame != null)
		{
			m_ActiveFrame.gameObject.SetActive(i_Active);
		}
	}
	
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
