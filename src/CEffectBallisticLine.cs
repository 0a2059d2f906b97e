/*
 * Moves a one-shot trail object to a target at a fixed speed, waits for its trail to fade, then
 * destroys it.
 */
using System.Collections;
using UnityEngine;

public class CEffectBallisticLine : MonoBehaviour
{
	#region Privates

	private TrailRenderer m_Trail;

	private IEnumerator MoveCoroutine(Vector3 i_vTargetPos, float i_Speed)
	{
		// Non-positive speeds become 1 so the loop still advances.
		if (i_Speed <= 0.0f) i_Speed = 1.0f;

		while (transform.position != i_vTargetPos)
		{
			transform.position = Vector3.MoveTowards(transform.position, i_vTargetPos, i_Speed * Time.deltaTime);
			yield return null;
		}

		// Waiting 1.5 times the trail time, e.g. 0.6 s for a 0.4 s trail, lets the tail finish
		// before destruction.
		float waitSec = m_Trail.time * 1.5f;
		yield return new WaitForSeconds(waitSec);

		Destroy(this.gameObject);

		yield break;
	}

	#endregion


	#region Publics

    [SerializeField]
    private float m_Speed = 200f;

	public void Fire(Vector3 i_vTargetPos)
	{
        StartCoroutine(MoveCoroutine(i_vTargetPos, m_Speed));
	}

	#endregion


	#region UnityMsgs
	protected virtual void Awake()
	{
		m_Trail = GetComponent<TrailRenderer>();
	}
	#endregion
}
//END OF FILE
