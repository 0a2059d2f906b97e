/*
 * Starts a screen fade of the configured type, with a 0.25 argument, on each click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FadeOutButtonController : MonoBehaviour, IPointerClickHandler {
	[SerializeField]
	EScreenFadeType fadeType;
	
	public void OnPointerClick(PointerEventData eve)
	{
		CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOutCall(fadeType, 0.25f);
	}
}
