using UnityEngine;

/// <summary>
/// Holds no behaviour; Awake is empty.
/// </summary>
public class StartUpRunner : MonoBehaviour {
	// Use this for initialization
	void Awake () {
	
	}
}
