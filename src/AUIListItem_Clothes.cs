/*
 * List row for clothes that sets name text and chooses its icon by matching a character type
 * number against the database's character defs.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AUIListItem_Clothes : AUIListItem
{
	#region [[ (Unity X ނƂ͊FȂϐ( ]]
	[SerializeField]
	private Image		m_IconImage;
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
	#endregion

    #region // - - - - - - - - (protected) [Set]キャラクター
    /// <summary>
    /// [Set]キャラクター
    /// </summary>
    /// <param name="i_eCharacter">I_e character.</param>
	protected void SetCharacter(int i_eCharacter)
    {
		if(m_IconImage == null)
			return;

        string iconPath = null;
        // A value of 0 skips the lookup and leaves iconPath null, so the icon is hidden below.
        if (i_eCharacter != 0)
        {
            // Stores the IconResPath of the def whose CharaType, cast to int, equals the argument;
            // the lambda returns false on that match and true otherwise.
            CMonoSingleton<CResourceManager>.Instance.DB.ForEachCharacterDef((def) =>
            {
                if ((int)def.CharaType == i_eCharacter)
                {
                    iconPath = def.IconResPath;
                    return false;
                }
                return true;
            });
        }

        // When nothing matches or the path is empty, the icon object is deactivated rather than
        // left showing its previous sprite.
        if (!string.IsNullOrEmpty(iconPath))
        {
            m_IconImage.gameObject.SetActive(true);

            var sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(iconPath);
            m_IconImage.sprite = sprite;
        }
        else
        {
            m_IconImage.gameObject.SetActive(false);
        }
    }
    #endregion
}
