/*
 * Sub scene root that, in Start, registers itself with HomeSceneManager, re-enables the back key
 * and pushes BackHome onto the back history. BackHome plays the exit animation on every listed
 * animator and returns to the home scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class HomeSubScene : MonoBehaviour
{
	[SerializeField] private string currentSceneName;
	public string SceneName
	{
		get
		{
			return currentSceneName;
		}
	}

	[SerializeField] GameObject SceneRoot;
	[SerializeField] List<Animator> targetAnim;

	void Awake()
	{
		// Falls back to the owning Unity scene's name when none is set in the inspector.
		if (string.IsNullOrEmpty(currentSceneName))
		{
			currentSceneName = gameObject.scene.name;
		}
	}

	private void Start()
	{
		HomeSceneManager.instance.addSubScene(this);
		BackKeyContoroller.Instance.EnableBackKey();
		BackHistoryManager.Instance.AddAction(BackHome);
	}

	public void destroySceneObjects()
	{
		Destroy(SceneRoot);
	}

	public void BackHome()
	{
		for (int i = 0; i < targetAnim.Count; i++)
		{
			targetAnim[i].Play(GameDef.ExitSubSceneAnimationName); 
		}

		HomeSceneManager.instance.returnToHomeScene();
	}
}
