using UnityEngine;

/// <summary>
/// Shows and hides one optional overlay object, and both calls do nothing when no object is
/// assigned.
/// </summary>
public class CGacha_OverlapObject : MonoBehaviour {
	
	[SerializeField] private GameObject m_OverlapObject = null;

	public void OnOverlap() {
		if(m_OverlapObject == null) {
			return;
		}

		m_OverlapObject.SetActive(true);
	}

	public void OnRelease() {
		if(m_OverlapObject == null) {
			return;
		}

		m_OverlapObject.SetActive(false);
	}

}
