/*
 * Abstract row holding only a name Text; SetName writes the string and does nothing when the Text
 * is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AUIListItem_Expantion : AUIListItem
{
	#region [[ (Unity X ނƂ͊FȂϐ( ]]
	[SerializeField]
	private Text		m_NameText;
	#endregion

	#region // - - - - - - - - (protected) [Set]名前
	/// <summary>
	/// [Set]名前
	/// </summary>
	/// <param name="i_Name">I_ name.</param>
	protected void SetName(string i_Name)
	{
		if(m_NameText == null)
			return;
		m_NameText.text = i_Name;
	}
	#endregion// - - - - - - - - (protected) [Set]名前
}
