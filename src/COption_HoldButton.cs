/*
 * Repeats a named method on the linked sensitivity component while the button is held. It calls
 * once on press, then, after m_HoldDelay seconds, once for each further m_HoldUnit seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class COption_HoldButton : MonoBehaviour 
{
	[SerializeField]
	private float m_HoldDelay = 0.5f;
	[SerializeField]
	private float m_HoldUnit = 0.05f;
	[SerializeField]
	private COption_Sentensitivity m_Sentensitivity;
	[SerializeField]
	private string m_MethodName;

	private bool m_OnDown = false;
	private float m_PassTime = 0f;
	private int m_PassNum = 0;

	public void Update()
	{
		if (m_OnDown) 
		{
			m_PassTime += Time.deltaTime;

			if (m_PassTime >= m_HoldDelay) 
			{
				// With the defaults 0.5 and 0.05, at 0.62 seconds num is 2, so calls fire one per
				// frame until m_PassNum catches up.
				int num = (int)((m_PassTime - m_HoldDelay) / m_HoldUnit);
				if (num > m_PassNum) 
				{
					CallMethod ();
					m_PassNum++;
				}
			}
		}
	}

	protected void CallMethod()
	{
		if (m_MethodName == null || m_MethodName == null || m_MethodName == string.Empty)
			return;

		// GetMethod finds only public methods. A name that is not found does nothing, and a name
		// with overloads throws AmbiguousMatchException.
		System.Reflection.MethodInfo mi = m_Sentensitivity.GetType().GetMethod(m_MethodName);
		if (mi != null)
		{
			mi.Invoke(m_Sentensitivity, null);
		}
	}

	public void OnMouseDown()
	{
		CallMethod ();

		m_OnDown = true;
		m_PassTime = 0f;
		m_PassNum = 0;
	}

	public void OnMouseUp()
	{
		m_OnDown = false;
	}
}
