/*
 * Return button that plays the cancel sound, fires and then clears any listeners added through
 * RegisterReturnEvent, and goes back to the home scene. When a HomeSceneManager exists it
 * delegates with delayTime; otherwise it fades to the loading screen and loads the home scene
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class HomeSceneReturnButton : MonoBehaviour, IPointerClickHandler
{
	[SerializeField] private float delayTime = 0.01f;
	UnityEvent returnEvent;

	public void RegisterReturnEvent(UnityAction action)
	{
		if(returnEvent == null)
		{
			returnEvent = new UnityEvent();
		}

		returnEvent.AddListener(action);
	}

	public void RemoveAllReturnEvent()
	{
		if(returnEvent != null)
		{
			returnEvent.RemoveAllListeners();
		}
	}

	public void OnPointerClick(PointerEventData eve)
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Cancel);

		if (returnEvent != null)
		{
			returnEvent.Invoke();
			// Listeners are one-shot: they are removed right after firing, so callers must
			// register again for the next click.
			returnEvent.RemoveAllListeners();
		}

		if(HomeSceneManager.instance != null)
		{
			HomeSceneManager.instance.returnToHomeScene(delayTime);
		}
		else
		{
			StartCoroutine(loadScene());
		}
	}

	IEnumerator loadScene()
	{
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(global::EScreenFadeType.NowLoading, delayTime, false);

		CMonoSingleton<CSystemManager>.Instance.LoadScenes(new List<string> { "home" });
	}
}
