/*
 * Material row with name and count setters that skip an unassigned Text; SetCount clamps negatives
 * to zero, so -1 shows "0".
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AUIListItem_Material : AUIListItem
{
	#region [[ (Unity X ނƂ͊FȂϐ( ]]
	[SerializeField]
	private Image		m_IconImage;
	[SerializeField]
	private Text		m_NameText;
	[SerializeField]
	private Text		m_CountText;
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
}
