using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// バナーのページ表示(ドット): one mark per banner, the current one lit
/// </summary>
public class BannerLooperController : MonoBehaviour
{
	[SerializeField] private GameObject m_MarkTemplate = null;	// マーク(子の0番目が点灯表示)

	private readonly List<GameObject> m_Marks = new List<GameObject>();

	public void AddLooper()
	{
		if( m_MarkTemplate == null ) return;
		GameObject mark = Instantiate( m_MarkTemplate, m_MarkTemplate.transform.parent );
		mark.SetActive( true );
		m_Marks.Add( mark );
	}

	public void ClearLooper()
	{
		foreach( GameObject mark in m_Marks ) Destroy( mark );
		m_Marks.Clear();
	}

	/// <summary>
	/// Lights the mark at i_Index (an index outside the list lights none).
	/// </summary>
	public void SetValid( int i_Index )
	{
		for( int i = 0; i < m_Marks.Count; ++i )
		{
			Transform lit = ( m_Marks[i].transform.childCount > 0 ) ? m_Marks[i].transform.GetChild( 0 ) : null;
			if( lit != null ) lit.gameObject.SetActive( i == i_Index );
		}
	}
}
