/*
 * Draws a projectile path from this object toward a target each time updateLine is called, after a
 * short delay. The line and optional halo stay hidden until showCount, which advances by frame
 * time only while hidden, reaches 0.6 s. Enabling, disabling or ResetCount restarts that delay.
 * Once shown, the path comes from ProjectilHelper.CreateBelzierPath and the halo moves to its last
 * point.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(LineRenderer))]
public class WeaponProjectileLineRenderer : MonoBehaviour {
	[SerializeField] int maxSampling = 200;
	[SerializeField] float curveHeight = 2f;
	[SerializeField] int skipSampler = 3;

	[SerializeField] LineRenderer line;
	[SerializeField] Transform haloTransform;
    
	float showCount;
	private static float showDelay = 0.6f;

	Transform trans;
	Vector3 prevPosition;

	void OnEnable() {
		showCount = 0f;
	}

	void Start() {
		trans = transform;
		prevPosition = trans.position;
		showCount = 0f;
	}

	public void ResetCount() {
		showCount = 0f;
	}

	public void updateLine(Vector3 target) {
		// Returns early until Start has cached the transform.
		if(line == null || trans == null) { return; }
		if (showCount < showDelay) {
			showCount += Time.deltaTime;
			setLineState(false);
			setHaloState(false);
			return;

		} else {
			setLineState(true);
			setHaloState(true);

			Vector3 startPos = trans.position;
			List<Vector3> points = ProjectilHelper.CreateBelzierPath (startPos, target, curveHeight, 20);
			applyAllowLight(points[points.Count - 1]);
			line.SetVertexCount(points.Count);
			line.SetPositions(points.ToArray());
		}
	}

	void applyAllowLight(Vector3 position) {
		if (haloTransform == null) { return; }
		haloTransform.position = position;

	}

	void OnDisable() {
		showCount = 0f;
	}

	void setLineState(bool state) {
		line.enabled = state;
	}

	void setHaloState(bool state) {
		if (haloTransform == null) { return; }
		haloTransform.gameObject.SetActive (state);
	}
}
