/*
 * Counts a Text from a start integer to a target integer over countPeriod seconds, then invokes
 * the serialized callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
 
public class UINumberCounter : MonoBehaviour
{
	[SerializeField]
	private Text numberText;
	[SerializeField]
	private UnityEvent callback;

	[SerializeField]
	float countPeriod = 0.5f;

	public float CurrentNumber { get; private set; }
	public float StartNumber { get; private set; }
	public bool hasSettingFinished { get; private set; }

	public float GetCountPeriod()
	{
		return countPeriod;
	}

	public void SetTargetNumber(int start, int target, string extraText = "")
	{
		CurrentNumber = start;
		StartNumber = start;
		StartCoroutine(countCoroutine(start, target, extraText));
	}

	IEnumerator countCoroutine(int start, int target, string extraText = "")
	{
		float t = 0.0f;
		hasSettingFinished = false;
		while (t < countPeriod)
		{
			// The lerped value is truncated, e.g. start 0, target 100, countPeriod 0.5 and t 0.2
			// show 40.
			int number = (int)Mathf.Lerp(start, target, t / countPeriod);
			CurrentNumber = number;
			numberText.text = number + extraText;
			t += Time.deltaTime;
			yield return null;
		}

		// The loop stops before t reaches countPeriod, so the exact target is written here;
		// hasSettingFinished stays false until then.
		numberText.text = target + extraText;
		hasSettingFinished = true;

		if (callback != null)
		{
			callback.Invoke();
		}
	}

	public void SetText(string text)
	{
		numberText.text = text;
	}
}
