/*
 * Character row with setters for name and level text that skip when their Text is unassigned.
 * SetLevel shows a negative level as "--" and otherwise one more than the level, capped at 99, so
 * 0 shows "1" and 120 shows "99".
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AUIListItem_Character : AUIListItem
{
	#region [[ (Unity X ނƂ͊FȂϐ( ]]
	[SerializeField]
	private Image		m_IconImage;
	[SerializeField]
	private Text		m_NameText;
	[SerializeField]
	private Text		m_LevelValueText;
	#endregion

	protected void SetName(string i_Name)
	{
		if(m_NameText == null)
			return;
		m_NameText.text = i_Name;
	}

	protected void SetCharacter(ECharacter i_eCharacter)
	{
		if(m_IconImage == null)
			return;
	}

	protected void SetLevel(int i_Level)
	{
		if(m_LevelValueText == null)
			return;
		if(i_Level < 0)
			m_LevelValueText.text = "--";
		else
			m_LevelValueText.text = Mathf.Min(i_Level + 1, 99).ToString();
	}
}
