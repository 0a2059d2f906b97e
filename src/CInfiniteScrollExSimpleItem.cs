/*
 * Item view that stores its index and def id through Set, shows a name in m_Text, and toggles an
 * optional object to mark the item active.
 */
using UnityEngine;
using UnityEngine.UI;

public class CInfiniteScrollExSimpleItem : CInfiniteScrollExItemBase
{
[SerializeField]
private Text m_Text;
[SerializeField]
private GameObject m_ActiveObj;
public void UpdateItem(int i_Index, int i_DefId, string i_Name, bool i_Active = false)
{
Set(i_Index, i_DefId);
m_Text.text = i_Name;
if (m_ActiveObj != null)
{
m_ActiveObj.SetActive(i_Active);
}
}

public string GetText()
{
return m_Text.text;
}

public CInfiniteScrollExSimpleItem GetThis()
{
return this;
}
}
