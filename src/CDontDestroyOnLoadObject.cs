/*
 * Keeps one persistent object per identifier across scene loads: the first to wake is kept, and
 * later copies with the same identifier destroy themselves.
 */
using System.Collections.Generic;
using UnityEngine;

public class CDontDestroyOnLoadObject : CMonoBehaviour
{

//instance
	private static Dictionary<int,GameObject>	s_GameObjects 	= new Dictionary<int,GameObject>();
	public	string m_DNDOLOIdentifier;

	
	protected override void Awake()
	{
		int	HashCode	= m_DNDOLOIdentifier.GetHashCode();
		if( !s_GameObjects.ContainsKey( HashCode ) )
		{
			DontDestroyOnLoad(gameObject);
			s_GameObjects.Add(HashCode, gameObject);
		} else
		{
			Destroy(gameObject);
		}
	}
}
