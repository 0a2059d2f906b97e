/*
 * Fills a comment row's player name and comment text from the "name" and "comment" entries,
 * writing each label only when it is assigned.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Pb;

public class CClan_CommentUnit : CMonoBehaviour
{
	[SerializeField] protected Text m_PlayerName = null;
	[SerializeField] protected Text m_Comment = null;

	public void SetUnitData(Hashtable unitData)
	{
		if (m_PlayerName) {
			m_PlayerName.text = unitData["name"].ToString();
		}
		if (m_Comment) {
			m_Comment.text = unitData["comment"].ToString();
		}
	}
}
