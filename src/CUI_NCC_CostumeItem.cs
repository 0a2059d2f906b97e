/*
 * Fills one costume entry of the character customize menu with its name, icon, prices, new mark,
 * wearer badge and selection frame. Set_SlotEquip prepares an equipped-slot entry and
 * Set_ScrollItem prepares a list entry. Both end in SetCommon, which writes the definition id into
 * m_ItemData and draws the name, icon and buy price. Set_ScrollItem keeps the caller's object as
 * m_ItemData, so later SetCommon writes change that object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャラカスタマイズメニューの衣装アイテム部品
/// </summary>
public class CUI_NCC_CostumeItem : CUI_NewDispItem
{
	// 衣装アイコン
	[SerializeField] Image m_IconImage;
	// 衣装名表記テキスト
	[SerializeField] Text m_CostumeNameText;
	// 装備のスロット(衣装タイプIndex)
	[SerializeField] int m_Slot;
	// ボタン
	[SerializeField] Button m_ThisButton;
	// 持っていない場合の売却価格表示ボタン
	[SerializeField] Button m_SalePriceButton;
	// 有効のアクティブフレーム
	[SerializeField] Image m_ActiveFrame;
	// 装備されているキャラ毎
	[SerializeField] GameObject m_EquipObject;
	[SerializeField] Image m_EquipCharaIcon;
	int m_EquipCharacterId = 0;
	// 衣装商品格納
	public CNCC_ItemData_Base m_ItemData = new CNCC_ItemData_Base();
	// 買うときの金額表記
	[SerializeField] CUIPriceObject m_BuyPriceText;
	[SerializeField] CUIPriceObject m_SaleRMoneyText;
    [SerializeField] CUIPriceObject m_SaleGMoneyText;

	public int GetSotIndex()
	{
		return m_Slot;
	}

	public int EquipCharacterId { get { return m_EquipCharacterId; } }
	private void SetEquipCharaIcon(int i_CharacterId = 0)
	{
		m_EquipCharacterId = i_CharacterId;
		if (m_EquipObject == null) return;

		// Id 0 hides the wearer badge; any other id shows it only if the character definition is
		// found, otherwise the badge keeps its previous state.
		if (i_CharacterId == 0)
		{
			if (m_EquipObject != null)
			{
				m_EquipObject.SetActive(false);
			}
			return;
		}
		ICharacterDef CharaData = ResMan.DB.GetCharacterDef(i_CharacterId);
		if (CharaData != null)
		{
			if (m_EquipCharaIcon != null) { m_EquipCharaIcon.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(CharaData.IconResPath); }
			if (m_EquipObject != null) { m_EquipObject.SetActive(true); }
		}
	}

	CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }
	CSaveDataManager SaveMan { get { return CMonoSingleton<CSaveDataManager>.Instance; } }

	/// <summary>
	/// 共通の表示設定
	/// </summary>
	public void SetCommon(IClothesDef i_ClothesDef)
	{
		if (i_ClothesDef != null)
		{
			SetCommon(i_ClothesDef.Id, i_ClothesDef.Name, i_ClothesDef.IconResPath);
		}
		else
		{
			// なしボタンの場合
			SetCommon(-1, "---", string.Empty);
		}
	}
	public void SetCommon(int i_DefId, string i_Text, string i_IconPath)
	{
		// itemId保存
		m_ItemData.m_DefId = i_DefId;

		// テキスト
		m_CostumeNameText.text = i_Text;

		// アイコン
		if (m_IconImage != null)
		{
			bool isSpriteChange = false;
			// With no real definition (-1 or InvalidId), an empty path hides the icon; every other
			// case loads the sprite from the path.
			if (i_DefId == -1 || i_DefId == CCharacterDef.InvalidId)
			{
				if (i_IconPath == string.Empty)
				{
					m_IconImage.gameObject.SetActive(false);
					isSpriteChange = false;
				}
				else
				{
					isSpriteChange = true;
				}
			}
			else
			{
				isSpriteChange = true;
			}
			if (isSpriteChange)
			{
				Sprite sp = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(i_IconPath);
				// A failed load is logged with id, name and path, and the old sprite stays, yet
				// the icon is still shown.
				if (sp.CheckValid())
				{
					m_IconImage.sprite = sp;
				}
				else {
					Debug.Log(string.Format("ID=={0}, Name=={1}, Path=={2}", i_DefId, i_Text, i_IconPath));
				}
				m_IconImage.gameObject.SetActive(true);
				isSpriteChange = false;
			}
		}

		// 買うときの金額表記
		if (m_BuyPriceText.IsValid())
		{
			// The buy price is the clothes definition's G money trade-in value, or 0 when the id
			// has no definition, such as -1.
			IClothesDef def = ResMan.DB.GetClothesDef(m_ItemData.m_DefId);
			int price = (def == null) ? 0 : def.TradeInPriceGMoney;
			m_BuyPriceText.SetPrice(price);
		}
	}

	/// <summary>
	/// スロットの装備用セット
	/// </summary>
	public void Set_SlotEquip(int i_Slot, IClothesDef i_ClothesDef, bool i_ButtonEffective = true)
	{
		m_Slot = i_Slot;

		// ノーマルの場合はアクティブ枠表記がされているのでここで切る
		SetActiveFrame(false);

		// 持っていないの場合があるので、一度ここでボタンを消す
		m_SalePriceButton.gameObject.SetActive(false);

		// ボタン処理
		if (m_ThisButton != null)
		{
			// Only the Button component is toggled, so a disabled entry stays visible but ignores
			// clicks.
			m_ThisButton.enabled = i_ButtonEffective;
		}
		
		// 共通処理
		SetCommon(i_ClothesDef);
	}

	/// <summary>
	/// スクロールアイテム用セット
	/// </summary>
	public void Set_ScrollItem(CNCC_ItemData_Base i_ItemData, bool i_ActiveFrameFlag, int i_EquipCharacterId = 0)
	{
		m_ItemData = i_ItemData;

		// 持っていない場合のみ
		if (!m_ItemData.IsHave())
		{
            // 持っていない場合は売却価格表示ボタンを出す
            m_SalePriceButton.gameObject.SetActive(true);

            // Sale prices are read by shop id; when there is no shop item definition, the price
            // texts keep their earlier values.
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
		
		// スロットの何もなしボタンの場合
		if (i_ItemData.m_DefId == CCharacterDef.InvalidId)
		{
			// The none entry is drawn with id 0 and the menu's none text, which also sets the
			// caller's m_DefId to 0.
			SetCommon(0, CUI_NewCharacterCustom_MenuCostume.COSTUME_NONE_STR, string.Empty);
		}
		else
		{
			// A null definition from the lookup falls back to the '---' display with id -1.
			SetCommon(ResMan.DB.GetClothesDef(i_ItemData.m_DefId));
		}

		// 新規フラグ
		SetActiveNewIcon(i_ItemData.m_NewFlag, i_ItemData.IsHave() ? NEW_MARK_TYPES.NONE : NEW_MARK_TYPES.SALE);

		// 装備されているキャラ表記
		SetEquipCharaIcon(i_EquipCharacterId);

		// アクティブ枠
		SetActiveFrame(i_ActiveFrameFlag);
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
