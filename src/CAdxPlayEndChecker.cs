/*
 * Watches one CAdxSourceWrapper each frame. Once the source is no longer playing, it moves this
 * object back under the given parent, calls the optional callback with the cue id, disables itself
 * and, if asked, destroys its GameObject. OnDestroy calls the callback if it has not run yet, so
 * the callback still fires when the object goes away early.
 */
using UnityEngine;

public class CAdxPlayEndChecker : CMonoBehaviour
{
	int m_cueId = -1;

	CSourceAndCallBackMng m_mng = null;
	Transform m_createrParent = null;
	bool m_playEndDestroyFlag = false;

	public delegate void CallBackDelegate(int cueId);
	public class CSourceAndCallBackMng
	{
		public CSourceAndCallBackMng(CAdxSourceWrapper i_Source, GameObject i_CallbackGameObject = null, CallBackDelegate i_CallbackDelegate = null)
		{
			m_Source = i_Source;
			m_CallbackGameObject = i_CallbackGameObject;
			m_CallbackDelegate = i_CallbackDelegate;
		}

		/// <summary>
		/// The callback counts only while the callback GameObject still exists and a delegate is
		/// set, so a destroyed listener is never called.
		/// </summary>
		public bool IsCallBackEffective()
		{
			if (!m_CallbackGameObject || m_CallbackDelegate == null)
			{
				return false;
			}
			return true;
		}

		public CAdxSourceWrapper m_Source;
		public GameObject m_CallbackGameObject;
		public CallBackDelegate m_CallbackDelegate;
	}

	public void Init(int cueId, CAdxSourceWrapper resource, Transform createrParent, bool playEndDestroy, GameObject callBackGameObject, CallBackDelegate callBackDelegate)
	{
		m_mng = new CSourceAndCallBackMng(resource, callBackGameObject, callBackDelegate);
		m_cueId = cueId;
		m_createrParent = createrParent;
		m_playEndDestroyFlag = playEndDestroy;
	}

	/// <summary>
	/// Clearing m_mng makes Update do nothing and makes OnDestroy skip the callback.
	/// </summary>
	public void Init()
	{
		m_mng = null;
		m_createrParent = null;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (m_mng != null && m_mng.m_Source != null)
		{
			if (m_mng.m_Source.isPlaying == false)
			{
				this.gameObject.transform.parent = m_createrParent;
				if (m_mng.IsCallBackEffective() == true)
				{
					m_mng.m_CallbackDelegate(m_cueId);
					// Clearing the delegate makes IsCallBackEffective false, so OnDestroy cannot
					// fire the callback a second time.
					m_mng.m_CallbackDelegate = null;
				}
				enabled = false;

				if (m_playEndDestroyFlag)
				{
					Destroy(this.gameObject);
				}
			}
		}
	}

	void OnDestroy()
	{
		if (m_mng != null)
		{
			if (m_mng.IsCallBackEffective() == true)
			{
				m_mng.m_CallbackDelegate(m_cueId);
				m_mng.m_CallbackDelegate = null;
			}
		}
		m_cueId = -1;
	}

}
