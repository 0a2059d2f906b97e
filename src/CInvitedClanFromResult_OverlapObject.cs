/*
 * Turns the assigned highlight object on in OnOverlap and off in OnRelease. Both do nothing when
 * no object is assigned.
 */
using UnityEngine;

public class CInvitedClanFromResult_OverlapObject : MonoBehaviour 
{
	[SerializeField]
	private GameObject m_OverlapObject;
	[SerializeField]
	public int m_Index;

	public void OnOverlap()
	{
		if (!m_OverlapObject)
			return;

		m_OverlapObject.SetActive(true);
	}

	public void OnRelease()
	{
		if (!m_OverlapObject)
			return;

		m_OverlapObject.SetActive(false);
	}
}
