/*
 * Rematch wait window that refills a gauge every frame from the counter's current number divided
 * by its start number, so 15 of 30 gives half fill. It also shows one cloned grayscale icon per
 * player. SetPlayerNumbers must run before SetRematchRequestedPlayers because it creates the icon
 * list. Icons start at grayscale 1, and the first N requested icons are set to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaitForRematchWindowController : MonoBehaviour
{
	[SerializeField]
	private UIGrayScaleController iconModel;

	[SerializeField]
	private UINumberCounter leftTimer;

	[SerializeField]
	private Image TimerGuage;

	private List<UIGrayScaleController> playerIconList;

	private float timer;
	private float maxTime;

	void Start ()
	{
		maxTime = leftTimer.StartNumber;
		UpdateGuage();
	}

	void Update ()
	{
		UpdateGuage();
	}

	private void UpdateGuage()
	{
		timer = leftTimer.CurrentNumber;
		TimerGuage.fillAmount = timer/maxTime;
	}

	public void SetPlayerNumbers(int numbers)
	{
		playerIconList = new List<UIGrayScaleController> ();
		for (int i = 0; i < numbers; i++) {
			var icon = Instantiate (iconModel, this.transform);
			icon.gameObject.SetActive (true);
			playerIconList.Add (icon);
			icon.grayScale = 1;
		}
	}

	public void SetRematchRequestedPlayers(int numbers)
	{
		for(int i = 0; i < numbers;i++)
		{
			// A request count larger than the number of icons stops at the last icon.
			if(playerIconList.Count <= i)
				break;
			playerIconList[i].grayScale = 0;
		}
	}
}
