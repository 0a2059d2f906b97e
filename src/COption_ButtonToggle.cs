/*
 * Switches between two objects: m_OnObject shows while the button is pressed or the Toggle is on,
 * and m_OffObject shows otherwise. Awake matches them to the Toggle on the same GameObject.
 */
using UnityEngine;

using UnityEngine.UI;

public class COption_ButtonToggle : MonoBehaviour 
{
	[SerializeField]
	private GameObject m_OnObject;
	[SerializeField]
	private GameObject m_OffObject;

	public void Awake()
	{
		OnValueChange(gameObject.GetComponent<Toggle>());
	}

	public void OnClick()
	{
		if (!m_OnObject || !m_OffObject)
			return;

		m_OnObject.SetActive (true);
		m_OffObject.SetActive (false);
	}

	public void OnRelease()
	{
		if (!m_OnObject || !m_OffObject)
			return;

		m_OnObject.SetActive (false);
		m_OffObject.SetActive (true);
	}

	public void OnValueChange(Toggle toggle)
	{
		// Only m_OnObject is checked here, so m_OffObject must be assigned.
		if (!toggle || !m_OnObject)
			return;

		m_OnObject.SetActive(toggle.isOn);
		m_OffObject.SetActive(!toggle.isOn);
	}
}
