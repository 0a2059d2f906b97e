/*
 * Moves the object's local position linearly from startPosition to endPosition over motionPeriod
 * seconds, then jumps back and repeats without end. Gizmos mark both ends in the scene view.
 */
using System.Collections;
using UnityEngine;

public class HomeBackgroundRingMotionController : MonoBehaviour {
	[SerializeField]
	private Vector3 startPosition;
	[SerializeField]
	private Vector3 endPosition;
	[SerializeField]
	private float motionPeriod;

	private Transform trans;

	private void Start () {
		trans = transform;
		StartCoroutine(motionCoroutine());
	}

	/// <summary>
	/// 背景リングのモーション動作のコルーチン
	/// </summary>
	/// <returns></returns>
	private IEnumerator motionCoroutine()
	{
		while (true)
		{
			var time = 0f;
			while (time < motionPeriod)
			{
				//線形補完して座標を設定
				var pos = Vector3.Lerp(startPosition, endPosition, time / motionPeriod);
				trans.localPosition = pos;
				// Waits about one frame's duration, then advances time by the current frame delta.
				yield return new WaitForSeconds(Time.deltaTime);
				
				time += Time.deltaTime;
			}
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(transform.TransformPoint(startPosition) , 0.02f);
		Gizmos.color = Color.cyan;
		Gizmos.DrawLine(transform.TransformPoint(startPosition) , transform.TransformPoint(endPosition));
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.TransformPoint(endPosition) , 0.02f);
	}
}
