/*
 * Fills and shows a generic item detail popup with an icon, rarity marks, a name, the owned count
 * and an explanation; the close button only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUI_EtcDataWindow : CMonoBehaviour
{
	[SerializeField]
	private Image m_IconImage;

	[SerializeField]
	private GameObject m_RarityRoot;

	[SerializeField]
	private GameObject[] m_RarityList;

	[SerializeField]
	private Text m_NameText;

	[SerializeField]
	private Text m_StockText;

	[SerializeField]
	private Text m_ExplanationText;

	[SerializeField]
	private Button m_CloseButton;

	public void Set(string iconResPath, int rarety, string name, int stockNum, string explanation)
	{
		m_IconImage.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(iconResPath);
		// Rarity n shows the first n marks: with 5 marks and rarety 3, indices 0 to 2 show and 3
		// to 4 hide. A value of 0 or less hides the whole row.
		if (rarety > 0)
		{
			m_RarityRoot.SetActive(true);
			for (int i = 0; i < m_RarityList.Length; i++)
			{
				m_RarityList[i].SetActive(i < rarety);
			}
		}
		else
		{
			m_RarityRoot.SetActive(false);
		}
		m_NameText.text = name;
		// A negative count hides the owned-count line.
		if (stockNum < 0)
		{
			m_StockText.gameObject.SetActive(false);
		}
		else
		{
			m_StockText.gameObject.SetActive(true);
			m_StockText.text = "所持数×" + stockNum;
		}
		m_ExplanationText.text = explanation;
	}

	private void Start()
	{
		m_CloseButton.onClick.AddListener(delegate
		{
			base.gameObject.SetActive(false);
		});
	}

	public void Open()
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Popup);
		base.gameObject.SetActive(true);
	}
}
