using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スクロールの動作確認用データ: row texts set in the inspector
/// </summary>
public class ScrollTest : MonoBehaviour
{
	[SerializeField] private List<string> m_Contents = new List<string>();

	public int GetMaxItemLen()
	{
		return m_Contents.Count;
	}

	public string GetContent( int i_Index )
	{
		return ( 0 <= i_Index && i_Index < m_Contents.Count ) ? m_Contents[i_Index] : string.Empty;
	}
}
