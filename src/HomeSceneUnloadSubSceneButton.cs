/*
 * Unloads the current sub scene through HomeSceneManager after the inspector-set delay when
 * clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HomeSceneUnloadSubSceneButton : MonoBehaviour, IPointerClickHandler
{
	[SerializeField] private float delay;

	public virtual void OnPointerClick(PointerEventData peve)
	{
		HomeSceneManager.instance.UnLoadSubSceneDelay(delay);		
	}
}
