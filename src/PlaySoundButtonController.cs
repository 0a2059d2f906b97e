/*
 * Plays the system sound effect named by seName whenever this object is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[DisallowMultipleComponent]
public class PlaySoundButtonController : MonoBehaviour, IPointerClickHandler
{
	public string seName;

	public void OnPointerClick(PointerEventData eve)
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(seName);
	}
}
