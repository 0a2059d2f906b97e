/*
 * Makes sure its GameObject has a CriAtomListener, adding one if needed, and registers it with
 * CAdxManager on Awake; it unregisters on destroy.
 */
using UnityEngine;

public class CAudioListener : MonoBehaviour
{
	private CriAtomListener m_Listener;

	protected virtual void Awake()
	{
		m_Listener = GetComponent<CriAtomListener>();
		if ( null == m_Listener )
		{
			m_Listener = this.gameObject.AddComponent<CriAtomListener>();
		}
		CAdxManager.RegisSceneAudioListner(m_Listener);
	}

	protected virtual void OnDestroy()
	{
		CAdxManager.UnregisSceneAudioListner();
	}
}
