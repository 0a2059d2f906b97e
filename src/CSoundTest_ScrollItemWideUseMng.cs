/*
 * Holds the row-width variants of one list row. GetToSetActive shows the variant at the given
 * index, hides all the others and returns it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSoundTest_ScrollItemWideUseMng : MonoBehaviour 
{
	[SerializeField] private List<CSoundTest_ScrollItemWideUse> m_list = new List<CSoundTest_ScrollItemWideUse>();
	
	/// <summary>
	/// The index must lie within the list, or the lookup throws after every variant has been
	/// hidden.
	/// </summary>
	public CSoundTest_ScrollItemWideUse GetToSetActive( int index )
	{
		for( int i = 0; i < m_list.Count; i++ )
		{
			m_list[i].gameObject.SetActive( ( i == index ) ? true : false );
		}
		return m_list[index];
	}
	
	public List<CSoundTest_ScrollItemWideUse> list { get { return m_list; } }
	
	void Start()
	{
	
	}

	void Update()
	{
	
	}
}
