/*
 * Shows or hides one object to mirror a button or toggle. Awake copies the starting isOn of the
 * Toggle on the same object, and then the click, release and value-change events switch the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CClan_ButtonToggle: MonoBehaviour {

	[SerializeField]
	private GameObject m_OnObject = null;

	public void Awake() {
		this.OnValueChange(gameObject.GetComponent<Toggle>());
	}

	public void OnClick()
	{
		if (!this.m_OnObject)
		{
			return;
		}
		this.m_OnObject.SetActive(true);
	}

	public void OnRelease()
	{
		if (!this.m_OnObject)
		{
			return;
		}
		this.m_OnObject.SetActive(false);
	}

	public void OnValueChange(Toggle toggle)
	{
		// A missing toggle or object is ignored, so the script can sit on an object that has no
		// Toggle.
		if (!toggle || !this.m_OnObject)
		{
			return;
		}
		this.m_OnObject.SetActive(toggle.isOn);
		
	}

}
