/*
 * Polls keys every frame. Escape toggles the UI root, and W or L asks the scene manager to play
 * the WIN or Lose pose.
 */
using UnityEngine;

public class EventCharacterSceneInputManager : MonoBehaviour 
{
	[SerializeField]
	private GameObject UIRoot;

	void Update ()
	{
		onEscapeDown ();
		onWDown ();
		onLDown ();
	}

	private void onEscapeDown()
	{
		if (!Input.GetKeyDown (KeyCode.Escape))
		{
			return;
		}
		UIRoot.SetActive (!UIRoot.activeSelf);
	}

	private void onWDown()
	{
		if (!Input.GetKeyDown (KeyCode.W))
		{
			return;
		}

		EventCharacterSceneManager.instance.PlayCharacterPose ("WIN");
	}

	private void onLDown()
	{
		if (!Input.GetKeyDown (KeyCode.L))
		{
			return;
		}
		EventCharacterSceneManager.instance.PlayCharacterPose ("Lose");
	}


}
