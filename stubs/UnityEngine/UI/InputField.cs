// Stand-in for the Unity engine UI: InputField (text and its events; no keyboard)
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }
		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }

		[SerializeField] protected string m_Text = string.Empty;
		[SerializeField] protected Graphic m_Placeholder;
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; } }
		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		[Obsolete("onValueChange has been renamed to onValueChanged")]
		public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }

		public string text
		{
			get { return m_Text; }
			set
			{
				// The text is stored as given, with no character limit or validation, unlike
				// Unity's InputField.
				string v = value ?? string.Empty;
				if (m_Text == v) return;
				m_Text = v;
				m_OnValueChanged.Invoke(m_Text);
			}
		}

		// Nothing takes focus here, so there is no edit to end
		public void DeactivateInputField() { }
	}
}
