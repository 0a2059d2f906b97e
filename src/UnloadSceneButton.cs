/*
 * On pointer click, calls HomeSceneManager.UnLoadSubSceneDelay with delayTime, which is 0.30
 * unless set in the Inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UnloadSceneButton : MonoBehaviour, IPointerClickHandler
{
	[SerializeField]
	private float delayTime = 0.30f;

	public void OnPointerClick (PointerEventData eve)
	{
		HomeSceneManager.instance.UnLoadSubSceneDelay(delayTime);
	}
}
