/*
 * Shows download progress on a gauge fill and a whole-number percent label, and can hide or show
 * the whole canvas object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssetbundleDownLoadCanvas : MonoBehaviour {

	[SerializeField] private Image guageFill;
	[SerializeField] private Text downLoadPercentage;

	[SerializeField] private Text timeText;

	void Start () {
		
	}

	public void SetVisible(bool visible){
		gameObject.SetActive (visible);
	}

	public void SetPercentage(float percentage){
		guageFill.fillAmount = percentage;
		// The cast truncates rather than rounds, so 0.999 shows "99%".
		downLoadPercentage.text = (int)(percentage * 100f) + "%";
	}

	public void SetTimeText(int time){
	}
}
