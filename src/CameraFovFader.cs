/*
 * Sets a camera's field of view, either at once through setDirectFov or by interpolating from the
 * current value toward a target in a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFovFader : MonoBehaviour
{

	[SerializeField] Camera camera;
	[SerializeField] float fovPeriod;

	float targetFov;

	public void SetTargetFov(float targ){
	}

	IEnumerator updateFovCoroutine(float targ){
		float startFov = camera.fov;
		float t = 0f;
		while (t < 1f) {
			t += Time.deltaTime;
			float fov = Mathf.Lerp(startFov, targ, t / fovPeriod);
			camera.fov = fov;
			yield return null;
		}
		camera.fov = targ;
	}

	public void setDirectFov(float targ){
		camera.fov = targ;
	}
}
