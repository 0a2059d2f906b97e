/*
 * Shows a costume's picture, its name, a character who can wear it and its trade-in price, and
 * drives selling it. GetInstance keeps one shared window, instantiating the prefab on first use
 * and refilling it through Set on every call. Selling runs through the supplied
 * CUIBuyWindowController: first a confirmation, with a warning when the costume is equipped, then
 * the sale. FinishSell then reports the result to the caller's callback and hides the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUI_CostumeDataWindow : CMonoBehaviour
{
	/// <summary>
	/// Warning appended to the sell confirmation when the costume is equipped; {0} receives the
	/// wearing character's first name.
	/// </summary>
	private const string MESSAGE_SELL_EQUIPING_TO_DUST_OPTION = "\r\n<color=red>※この衣装は、{0}が装備中です。\r\n装備中の衣装を売却するとデフォルトに設定されます。</color>";

	/// <summary>
	/// Shared window reused by GetInstance calls until Delete destroys it.
	/// </summary>
	private static CUI_CostumeDataWindow m_Instance = null;

	[SerializeField]
	private Image m_ClothesImage;

	[SerializeField]
	private Text m_ClothesNameText;

	[SerializeField]
	private Text m_CharacterNameText;

	[SerializeField]
	private Button m_CloseButton;

	[SerializeField]
	private Button m_SellButton;

	[SerializeField]
	private Text m_SellPriceText;

	[SerializeField]
	private Button m_EntryBazaarButton;

	private EClothesPosition m_ClothesPosition = EClothesPosition.Tops;

	private System.Action<bool> m_FinishSellFunc;

	private int m_ClothesId;

	private string m_ClothesName;

	private int m_SellPrice;

	private int m_EquipCharacterId;

	private CUIBuyWindowController m_BuyWindowController;

	public static CUI_CostumeDataWindow GetInstance(IClothesDef i_ClothesDef, int i_EquipCharacterId, Transform i_Parent = null, CUIBuyWindowController i_BuyWindowController = null, System.Action<bool> i_FinishSellFunc = null)
	{
		// The prefab is instantiated only when no shared window exists; later calls reuse that
		// object, reparenting and refilling it. If the loaded prefab does not yield a GameObject,
		// null is returned and nothing is set.
		if (m_Instance == null)
		{
			GameObject gameObject = Object.Instantiate(CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/CostumeDataWindow"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			if (gameObject == null)
			{
				return null;
			}
			m_Instance = gameObject.GetComponent<CUI_CostumeDataWindow>();
		}
		if (i_Parent != null)
		{
			m_Instance.gameObject.transform.SetParent(i_Parent, false);
		}
		m_Instance.Set(i_ClothesDef, i_EquipCharacterId, i_BuyWindowController, i_FinishSellFunc);
		return m_Instance;
	}

	public void Delete()
	{
		if (m_Instance != null)
		{
			Object.Destroy(m_Instance.gameObject);
			m_Instance = null;
		}
	}

	public void Set(IClothesDef i_ClothesDef, int i_EquipCharacterId, CUIBuyWindowController i_BuyWindowController, System.Action<bool> i_FinishSellFunc)
	{
		m_EquipCharacterId = i_EquipCharacterId;
		m_ClothesImage.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(i_ClothesDef.PicResPath);
		m_ClothesNameText.text = i_ClothesDef.Name;
		CMonoSingleton<CResourceManager>.Instance.DB.ForEachCharacterDef(delegate (ICharacterDef characterDef)
		{
			// The name shown is that of the first character, in iteration order, who can wear it.
			if (CMonoSingleton<CResourceManager>.Instance.DB.CheckEquipment((int)characterDef.CharaType, i_ClothesDef))
			{
				m_CharacterNameText.text = characterDef.Name;
				return false;
			}
			return true;
		});
		m_BuyWindowController = i_BuyWindowController;
		m_SellPrice = i_ClothesDef.TradeInPriceGMoney;
		m_SellPriceText.text = m_SellPrice.ToString();
		m_ClothesId = i_ClothesDef.Id;
		m_ClothesPosition = i_ClothesDef.ClothesPosition;
		m_ClothesName = i_ClothesDef.Name;
		// The sell button and price (through the text's parent) appear only when a finish callback
		// is given, so a window opened without one cannot start a sale.
		if (i_FinishSellFunc != null)
		{
			m_SellPriceText.transform.parent.gameObject.SetActive(true);
			m_SellButton.gameObject.SetActive(true);
		}
		else
		{
			m_SellPriceText.transform.parent.gameObject.SetActive(false);
			m_SellButton.gameObject.SetActive(false);
		}
		m_FinishSellFunc = i_FinishSellFunc;
	}

	private void Start()
	{
		// Start runs once per object, so the reused window keeps a single set of these listeners;
		// Close only hides it for reuse.
		m_CloseButton.onClick.AddListener(delegate
		{
			base.gameObject.SetActive(false);
		});
		m_SellButton.onClick.AddListener(delegate
		{
			OnClick_SellButton();
		});
		if (m_EntryBazaarButton != null)
		{
			m_EntryBazaarButton.onClick.AddListener(delegate
			{
				OnClick_EntryBazaar();
			});
		}
	}

	public void OnClick_SellButton()
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Ok);
		m_BuyWindowController.gameObject.SetActive(true);
		// An equip character id of 0 means not equipped; otherwise the warning text is built from
		// that character's definition and passed to the confirmation.
		bool equipedFlag = m_EquipCharacterId != 0;
		string arg = (!equipedFlag) ? string.Empty : string.Format(MESSAGE_SELL_EQUIPING_TO_DUST_OPTION, CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(m_EquipCharacterId).FirstName);
		m_BuyWindowController.StartSellConf(m_ClothesName, m_SellPrice, delegate (bool i_SellStart)
		{
			if (i_SellStart)
			{
				// The wearer's slot for this costume's position is reset to default before the
				// sale starts.
				if (equipedFlag)
				{
					CUI_NewItemBoxCostume.SetClothesDefault(m_EquipCharacterId, m_ClothesPosition);
					StartSell();
				}
				else
				{
					StartSell();
				}
			}
			else
			{
				// Cancelled confirmation reports false.
				FinishSell(false);
			}
		}, arg);
	}

	public void StartSell()
	{
		m_BuyWindowController.StartSell(EShopItemType.Clothes, m_ClothesId, -1L, m_SellPrice, FinishSell);
	}

	private void FinishSell(bool i_SellEndFlag)
	{
		m_BuyWindowController.gameObject.SetActive(false);
		// The callback is cleared after its call, so a later FinishSell without a new Set reports
		// nothing.
		if (m_FinishSellFunc != null)
		{
			m_FinishSellFunc(i_SellEndFlag);
			m_FinishSellFunc = null;
		}
		base.gameObject.SetActive(false);
	}

	public void OnClick_EntryBazaar()
	{
		UnityEngine.Debug.Log("TODO-EntryBazaar_衣装：バザーへの登録処理は未実装です");
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Ok);
	}

	private void Update()
	{
	}

	public void Open()
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Popup);
		base.gameObject.SetActive(true);
	}
}
