/*
 * A list item holding a display name and an integer value. Without a name Text, the value is still
 * kept, but NameValue returns an empty string.
 */
using DG;
using UnityEngine;
using UnityEngine.UI;

public class CUIListItem_CharaAnimCheck : AUIListItem {

	[UnityEngine.SerializeField]
	private Text m_NameText = null;

	private int m_ItemValue = 0;

	public string NameValue {
		get {
			if (m_NameText == null) {
				return string.Empty;
			}
			return m_NameText.text;
		}
	}

	public int ItemValue {
		get{
			return m_ItemValue;
		}
	}
	private void SetName(string i_Name)
	{
		if (m_NameText == null) {
			return;
		}
		m_NameText.text = i_Name;
	}

	public void SetupContent(string i_Name, int i_Value)
	{
		m_ItemValue = i_Value;

		this.SetName(i_Name);
	}

}
