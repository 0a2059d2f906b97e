/*
 * Moves this object's local position toward a target over movingPeriod seconds, one move at a
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveToTargetController : MonoBehaviour
{
	Transform trans;

	[SerializeField] float movingPeriod = 0.6f;
	public float MovingPeriod
	{
		get
		{
			return movingPeriod;
		} 
	}

	void Start ()
	{
		trans = transform;
	}

	public void ResetPosition(Vector3 extraPositon)
	{
		// transform, not the cached trans, so a reset before Start does not throw.
		transform.localPosition = extraPositon;
	}

	public void moveToTarget(Vector3 target)
	{
		// trans is cached in Start, so a move requested before Start is ignored.
		if (this.trans == null)
		{
			return;
		}
		
		// Cancels any move in progress so the newest target wins.
		StopAllCoroutines();

		StartCoroutine(moveToTargetCoroutine(target));
	}
	
	IEnumerator moveToTargetCoroutine(Vector3 target)
	{
		float t = 0.0f;

		while (t < movingPeriod)
		{
			// Lerps from the current position with a rising fraction, so motion slows near the
			// target. The line after the loop snaps exactly to the target.
			this.trans.localPosition = Vector3.Lerp(this.trans.localPosition, target, t / movingPeriod);

			t += Time.deltaTime;
			
			yield return null;
		}
		this.trans.localPosition = target;
	}
}
