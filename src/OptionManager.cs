/*
 * Enables the back key on start and sends the back button to the back-history action.
 */
using UnityEngine;

public class OptionManager : MonoBehaviour {

	public void OnClicKBackButton () {
		BackHistoryManager.Instance.InvokeAction ();
	}

	// Use this for initialization
	void Start () {
		
		BackKeyContoroller.Instance.EnableBackKey ();
	}
}
