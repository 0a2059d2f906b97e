/*
 * Puts the home scene to sleep after a stretch without input. Enabling starts a coroutine that
 * waits duration seconds, then switches HomeSceneManager to its sleep state and shows the
 * force-wake panel. Every frame with a touch or a held mouse button restarts that wait, and Wake
 * steps the state back and hides the panel.
 */
using System.Collections;
using UnityEngine;

public class HomeSceneSleepController : CMonoSingleton<HomeSceneSleepController>
{
	/// <summary>
	/// Hides Behaviour.enabled. Setting the same value does nothing, true starts the timer and
	/// false stops it. Update runs only while enabled, so input does not restart the timer while
	/// disabled.
	/// </summary>
	public bool enabled
	{
		set
		{
			if (base.enabled == value)
			{
				return;
			}

			base.enabled = value;
			if (value)
			{
				StartCoroutine_AutoSleep();
			}
			else
			{
				TryStopCoroutine(autoSleep);
			}
		}
	}

	[SerializeField] GameObject ForceWakePanelRoot;
	[SerializeField] float duration = 15.0f;
	Coroutine autoSleep;

	bool tryingToSleep;

	void Start()
	{
		this.enabled = true;
	}

	void Update()
	{
		if(Input.touchCount == 0 && !Input.GetMouseButton(0) && !Input.GetMouseButton(1) && !Input.GetMouseButton(2))
		{
			return;
		}

		StartCoroutine_AutoSleep();
	}

	public void Sleep()
	{
		HomeSceneManager.instance.TryChangeState(HomeSceneManager.instance.sleep);
		ForceWakePanelRoot.SetActive(true);
		tryingToSleep = false;
	}

	public void Wake()
	{
		HomeSceneManager.instance.TryChangeStateBack();
		ForceWakePanelRoot.SetActive(false);
	}

	public void StartCoroutine_AutoSleep()
	{
		tryingToSleep = true;
		TryStopCoroutine(autoSleep);
		autoSleep = StartCoroutine(AutoSleep());
	}

	private bool TryStopCoroutine(Coroutine coroutine)
	{
		if(autoSleep != null)
		{
			StopCoroutine(autoSleep);
			return true;
		}

		return false;
	}

	private IEnumerator AutoSleep()
	{
		yield return new WaitForSeconds(duration);
		Sleep();
	}
}
