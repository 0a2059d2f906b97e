using UnityEngine;

/// <summary>
/// レアリティ表示: the first i_Rarity star objects are shown
/// </summary>
public class CUIRaritySetter : MonoBehaviour
{
	[SerializeField] private GameObject[] m_RarityObjects = new GameObject[0];

	public void SetRarity( int i_Rarity )
	{
		for( int i = 0; i < m_RarityObjects.Length; ++i )
		{
			if( m_RarityObjects[i] != null ) m_RarityObjects[i].SetActive( i < i_Rarity );
		}
	}
}
