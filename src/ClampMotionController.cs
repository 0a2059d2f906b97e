/*
 * Moves the object each frame by speed per second in world space, then clamps each axis into the
 * min–max box.
 */
using UnityEngine;

public class ClampMotionController : MonoBehaviour {
	[SerializeField]
	private Vector3 speed;
	[SerializeField]
	private Vector3 minPosition;
	[SerializeField]
	private Vector3 maxPosition;

	private Transform trans;

	private void Start () {
		trans = transform;
	}
	
	private void Update () {
		move();
		// Clamping after the move stops the object at the edges, e.g. x 9.9 plus 0.2 becomes 10.1,
		// clamped to 10.
		clamp();
	}

	/// <summary>
	/// 移動処理
	/// </summary>
	private void move()
	{
		trans.position += speed * Time.deltaTime;
	}

	/// <summary>
	/// 座標のClamp処理
	/// </summary>
	private void clamp()
	{
		var pos = trans.position;
		pos.x = Mathf.Clamp(pos.x, minPosition.x, maxPosition.x);
		pos.y = Mathf.Clamp(pos.y, minPosition.y, maxPosition.y);
		pos.z = Mathf.Clamp(pos.z, minPosition.z, maxPosition.z);
		trans.position = pos;
	}
}
