/*
 * Shows rarity stars one after another. Open destroys the earlier stars, makes numberOfStars fresh
 * clones of the prototype and starts a coroutine that plays them starPeriod apart; a count of zero
 * or less hides the controller and calls the callback at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;
using UnityEngine;

public class RarityStarController : MonoBehaviour
{
	[SerializeField]
	private RectTransform rarityStarParent;

    [SerializeField]
    private RarityStar prototype;

	[SerializeField]
	private float starPeriod = 0.5f;

	private Action callback;
	private List<RarityStar> rarityStarList = new List<RarityStar>();

	public void Open(int numberOfStars) => Open(numberOfStars, () => {});

	public void Open(int numberOfStars, Action callback)
	{
		this.callback = callback;
		if (numberOfStars <= 0)
		{
			Exit();
			callback?.Invoke();
			return;
		}
		gameObject.SetActive(true);

		// The old stars are dropped from the list before new ones are added, so the coroutine
		// plays only the new stars.
		rarityStarList
			.Select(x => x.gameObject)
            .ToArray()
			.ForEach(x => Destroy(x));
		rarityStarList.Clear();

		for (int i = 0; i < numberOfStars; i++)
		{
			rarityStarList.Add(Instantiate(prototype, rarityStarParent));
		}

        StartCoroutine(animationCoroutine());
	}

	private IEnumerator animationCoroutine()
	{
		for (int i = 0; i < rarityStarList.Count; i++)
		{
			rarityStarList[i].Play();
			yield return new WaitForSeconds(starPeriod);
		}
		// The callback runs one starPeriod after the last star starts, so three stars at 0.5
		// seconds finish at 1.5 seconds.
		callback?.Invoke();
	}

	public void Exit() => gameObject.SetActive(false);
}
