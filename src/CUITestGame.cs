/*
 * Handlers for a test scene: one loads the start-up scene, and the other switches the main
 * camera's components on or off to match a toggle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CUITestGame : CMonoBehaviour
{
	//========================================================================
	// 関数
	//========================================================================
	public void LoadTestMenu()
	{
        // Loads by scene name in single mode, which replaces the scenes now open.
        SceneManager.LoadScene("Startup");
    }

	public void OnPostEffectEnableChanged()
	{
		GameObject TogglePostEffectGO = GameObject.Find("TogglePostEffect");
		Toggle TogglePostEffectToggle = (TogglePostEffectGO != null) ? TogglePostEffectGO.GetComponent<Toggle>() : null;
		if ((TogglePostEffectToggle != null) && (Camera.main != null)) {
			// Every MonoBehaviour on the main camera follows the toggle's isOn; nothing happens if
			// the toggle or the main camera cannot be found.
			MonoBehaviour[] monos = Camera.main.GetComponents<MonoBehaviour>();
			foreach (MonoBehaviour mono in monos) {
				// CCameraControllerをOFFにしてしまうとカメラが正しく動作しなくなるため除外
				CCameraController cameraController = (mono as CCameraController);
				if (cameraController == null) {
					mono.enabled = TogglePostEffectToggle.isOn;
				}
			}
		}
	}
}
