/*
 * Stores its serialized story select mode in the static CGameInfo_StorySelect.m_SelectMode on
 * click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StorySelectModeButton : MonoBehaviour, IPointerClickHandler {

	[SerializeField] private SelectStoryMode storymode ;

	public void OnPointerClick( PointerEventData eve )
	{
		CGameInfo_StorySelect.m_SelectMode = storymode;
	}

}
