using System;
using System.Collections.Generic;

/// <summary>
/// A value that tells its listeners the new value each time it changes.
/// </summary>
public class CObservableObject<T>
{
	private T m_Value;
	private Action<T> m_OnChanged;

	public CObservableObject()
	{
	}

	public CObservableObject(T i_Value)
	{
		m_Value = i_Value;
	}

	public T Value
	{
		get { return m_Value; }
		set
		{
			if (EqualityComparer<T>.Default.Equals(m_Value, value)) {
				return;
			}
			m_Value = value;
			if (m_OnChanged != null) {
				m_OnChanged(m_Value);
			}
		}
	}

	public void AddListner(Action<T> i_Listener)
	{
		m_OnChanged += i_Listener;
	}
}
