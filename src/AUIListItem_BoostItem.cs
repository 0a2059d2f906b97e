/*
 * Boost-item row with setters for name, count and description that each skip when their Text is
 * unassigned. SetCount shows a negative count as zero, so -3 displays "0".
 */
using UnityEngine;
using UnityEngine.UI;

public class AUIListItem_BoostItem : AUIListItem
{
	#region [[ (Unity X ނƂ͊FȂϐ( ]]
	[SerializeField]
	private Image		m_IconImage;
	[SerializeField]
	private Text		m_NameText;
	[SerializeField]
	private Text		m_CountText;
	[SerializeField]
	private Text		m_DescriptionText;
	#endregion

	protected void SetName(string i_Name)
	{
		if(m_NameText == null)
			return;
		m_NameText.text = i_Name;
	}

	protected void SetCount(int i_Count)
	{
		if(m_CountText == null)
			return;
		if(i_Count < 0)
			i_Count = 0;
		m_CountText.text = i_Count.ToString();
	}

	protected void SetDescription(string i_Str)
	{
		if(m_DescriptionText == null)
			return;
		m_DescriptionText.text = i_Str;
	}
}
