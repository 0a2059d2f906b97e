/*
 * Component whose only method, OnEnable, is empty.
 */
using UnityEngine;

public class RealtimeLayer : MonoBehaviour {

	void OnEnable () {
	}
}
