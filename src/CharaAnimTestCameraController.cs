/*
 * Moves a camera along world z while the arrow keys are held. Down adds and Up subtracts zoomSpeed
 * units per second; for example, 1 unit per second is 1/60 per frame at 60 fps.
 */
using UnityEngine;

public class CharaAnimTestCameraController : MonoBehaviour {

	[SerializeField]
	private Transform camerTrans;

	[SerializeField]
	private float zoomSpeed = 1f;

	private void Update() {
		var cameraPosition = this.camerTrans.position;
		if (Input.GetKey(KeyCode.DownArrow)) {
			cameraPosition.z += zoomSpeed * Time.deltaTime;
		}
		if (Input.GetKey(KeyCode.UpArrow)) {
			cameraPosition.z -= zoomSpeed * Time.deltaTime;
		}
		this.camerTrans.position = cameraPosition;
	}
}
