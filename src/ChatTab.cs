/*
 * Switches a chat tab between selected and unselected looks, toggling its target content and
 * front/back images.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatTab : Tab {
	[SerializeField] GameObject target;
	[SerializeField] Text text;
	[SerializeField] GameObject front;
	[SerializeField] GameObject back;

	[SerializeField] private Canvas canvas;

	public override void OnActive() {
		target.SetActive(true);

		front.SetActive(true);
		back.SetActive(false);

		text.color = Color.black;
		// The selected tab uses sorting order 11 against 10, so it draws above an unselected tab.
		canvas.sortingOrder = 11;
	}

	public override void OnInactive() {
		target.SetActive(false);

		front.SetActive(false);
		back.SetActive(true);

		text.color = Color.white;
		canvas.sortingOrder = 10;
	}
}
