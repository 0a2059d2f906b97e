/*
 * Base button that asks HomeSceneManager to switch to its serialized state when clicked, then
 * locks itself for lockTime seconds. It drives a TemplateButtonController or, when none is
 * attached, a plain Button. Clicks during the lock are ignored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HomeSceneUIStatusButton : MonoBehaviour, IPointerClickHandler {

	[SerializeField] HomeSceneState _state = null;
	public HomeSceneState state
	{
		get
		{
			return _state;
		}
	}

	const float lockTime = 0.8f;
	bool _isLocked = false;
	public bool IsLocked
	{
		private set
		{
			_isLocked = value;
		}
		get
		{
			return _isLocked;
		}
	}

	Button button = null;
	TemplateButtonController templateButton = null;

	void Awake()
	{
		templateButton = GetComponent<TemplateButtonController>();

		if (templateButton == null)
		{
			button = GetComponent<Button>();
		}
	}

	/// <summary>
	/// Unity stops coroutines when the object is disabled, so a cooldown may never finish.
	/// Resetting here keeps the button from staying locked.
	/// </summary>
	void OnEnable()
	{
		SetButtonInteractable(true);
		IsLocked = false;
	}

	public virtual void OnPointerClick(PointerEventData peve)
	{
		if (IsLocked)
		{
			return;
		}

		HomeSceneManager.instance.TryChangeState(state);

		// A coroutine cannot start on an inactive object, and the state change may have hidden
		// this button.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(CoolDown());
		}
	}

	private IEnumerator CoolDown()
	{
		SetButtonInteractable(false);
		IsLocked = true;
		float time = 0.0f;
		// Counts frame time, so the 0.8 s lock spans about 48 frames at 60 fps.
		while (time < lockTime)
		{
			time += Time.deltaTime;
			yield return null;
		}
		SetButtonInteractable(true);
		IsLocked = false;
	}

	void SetButtonInteractable(bool interactable)
	{
		if (templateButton != null)
		{
			templateButton.interactable = interactable;
		}
		else if (button != null)
		{
			button.interactable = interactable;
		}
	}
}
