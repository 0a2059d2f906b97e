/*
 * Steps the home scene back one state on click and pops the latest back-history action to match.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HomeSceneResetStateButton : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick(PointerEventData eve)
	{
		HomeSceneManager.instance.TryChangeStateBack();

		BackHistoryManager.Instance.PopAction();
	}
}
