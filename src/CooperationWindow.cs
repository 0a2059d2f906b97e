using UnityEngine;

/// <summary>
/// 連携(引き継ぎ)ウィンドウ: one instance loaded from its prefab and shown under i_Parent
/// </summary>
public class CooperationWindow : MonoBehaviour
{
	private static CooperationWindow m_Instance = null;

	/// <summary>
	/// Null when the prefab does not load (the next call tries again).
	/// </summary>
	public static CooperationWindow GetInstance( Transform i_Parent )
	{
		if( m_Instance == null )
		{
			GameObject item = Instantiate( CMonoSingleton<CResourceManager>.Instance.Load( @"Prefabs/UI/OutGame/CooperationWindow" ) ) as GameObject;
			if( item == null ) return null;
			m_Instance = item.GetComponent<CooperationWindow>();
		}
		if( i_Parent != null ) m_Instance.transform.SetParent( i_Parent, false );
		m_Instance.transform.localPosition = Vector3.zero;
		m_Instance.gameObject.SetActive( true );
		return m_Instance;
	}
}
