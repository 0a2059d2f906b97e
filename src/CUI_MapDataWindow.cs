/*
 * Extends the small map data view into a detail popup for a base map, with sell and bazaar
 * buttons, an effect label and a list of placed field objects with their counts. Callers register
 * per-button callbacks in Set. The sell and bazaar listeners call them with the map's id, while
 * Close passes a buy flag instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUI_MapDataWindow : CUI_MapDataSmall
{
	public enum EMapDataButtonType
	{
		BUY_MEDAL,
		BUY_GOLD,
		VOTE,
		SELL,
		ENTRY_BAZZAR,
		CLOSE,
		TARMINATE
	}

	[SerializeField]
	private Button m_CloseButton;

	[SerializeField]
	private Button m_SellButton;

	[SerializeField]
	private Text m_SellPriceText;

	[SerializeField]
	private Button m_EntryBazaarButton;

	[SerializeField]
	private Text m_ObjectNameListText;

	[SerializeField]
	private Text m_ObjectNumListText;

	private IBaseMapDef m_BaseMapDef;

	/// <summary>
	/// Callbacks indexed by the enum value, with CLOSE in slot 5; a null slot is skipped when its
	/// button is clicked.
	/// </summary>
	private System.Action<int>[] m_ButtonActionList = new System.Action<int>[6];

	private bool m_BuyFlag;

	public static string GetMapEffectStr(IBaseMapDef i_BaseMapDef)
	{
		// With no effect, only the category name is returned; otherwise the value is appended, so
		// a value of 10 yields "<category> +10％".
		if (i_BaseMapDef.MapEffectType == EMapEffectType.None)
		{
			return CUI_NCC_SelectMyMapMenu.GetCategoryName((int)i_BaseMapDef.MapEffectType);
		}
		return string.Format("{0} +{1}％", CUI_NCC_SelectMyMapMenu.GetCategoryName((int)i_BaseMapDef.MapEffectType), i_BaseMapDef.MapEffectValue);
	}

	public void Set(IBaseMapDef i_BaseMapDef, System.Action<int> i_OnClickCloseButtonAction, System.Action<int> i_OnCliclSellButtonAction, System.Action<int> i_OnClickEntryBazzarButtonAction)
	{
		m_BaseMapDef = i_BaseMapDef;
		SetButtonAction(EMapDataButtonType.CLOSE, i_OnClickCloseButtonAction);
		SetButtonAction(EMapDataButtonType.SELL, i_OnCliclSellButtonAction);
		SetButtonAction(EMapDataButtonType.ENTRY_BAZZAR, i_OnClickEntryBazzarButtonAction);
		// The sell and bazaar controls are shown only when their callback is supplied; the price
		// text's parent follows the sell callback.
		if (m_SellButton != null)
		{
			m_SellButton.gameObject.SetActive(i_OnCliclSellButtonAction != null);
		}
		if (m_EntryBazaarButton != null)
		{
			m_EntryBazaarButton.gameObject.SetActive(i_OnClickEntryBazzarButtonAction != null);
		}
		if (m_SellPriceText != null)
		{
			m_SellPriceText.transform.parent.gameObject.SetActive(i_OnCliclSellButtonAction != null);
			m_SellPriceText.text = string.Format("{0}", m_BaseMapDef.TradeInPriceGMoney);
		}
		// The base Set runs before m_DataList is read below; both columns are cleared first so
		// that refilling the window does not append to the previous list.
		Set(m_BaseMapDef);
		m_ObjectNameListText.text = string.Empty;
		m_ObjectNumListText.text = string.Empty;
		foreach (CUserMapInfo.SBasemapPlaceData datum in m_DataList)
		{
			IFieldObjectDef fieldObjectDef = CMonoSingleton<CResourceManager>.Instance.DB.GetFieldObjectDef(datum.id);
			// Names and counts go into two parallel texts, one line per entry, so their rows line
			// up.
			m_ObjectNameListText.text += string.Format("・{0}\r\n", fieldObjectDef.Name);
			m_ObjectNumListText.text += string.Format("ｘ{0}\r\n", datum.count);
		}
	}

	protected override void Start()
	{
		base.Start();
		// Each button is optional in the prefab, hence the null checks.
		if (m_CloseButton != null)
		{
			m_CloseButton.onClick.AddListener(delegate
			{
				OnClick_Close();
			});
		}
		if (m_SellButton != null)
		{
			m_SellButton.onClick.AddListener(delegate
			{
				CallButtonAction(EMapDataButtonType.SELL);
			});
		}
		if (m_EntryBazaarButton != null)
		{
			m_EntryBazaarButton.onClick.AddListener(delegate
			{
				CallButtonAction(EMapDataButtonType.ENTRY_BAZZAR);
			});
		}
	}

	private void Update()
	{
	}

	public void Open()
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Popup);
		base.gameObject.SetActive(true);
		m_BuyFlag = false;
	}

	private void OnClick_Close()
	{
		base.gameObject.SetActive(false);
		if (m_ButtonActionList[5] != null)
		{
			// Close passes 1 when m_BuyFlag is set and 0 otherwise, rather than the map id; Open
			// resets the flag.
			m_ButtonActionList[5]((!m_BuyFlag) ? 0 : 1);
		}
	}

	public void SetButtonAction(EMapDataButtonType i_ButtonType, System.Action<int> i_Action)
	{
		m_ButtonActionList[(int)i_ButtonType] = i_Action;
	}

	private void CallButtonAction(EMapDataButtonType i_ButtonType)
	{
		UnityEngine.Debug.Log("CallButtonAction..." + i_ButtonType);
		if (m_ButtonActionList[(int)i_ButtonType] != null)
		{
			// The other buttons pass the Id of the inherited GetDef result.
			m_ButtonActionList[(int)i_ButtonType](GetDef().Id);
		}
	}

	public void OnClick_Next()
	{
		UnityEngine.Debug.Log("OnClick_Next");
	}

	public void OnClick_Prev()
	{
		UnityEngine.Debug.Log("OnClick_Prev");
	}
}
