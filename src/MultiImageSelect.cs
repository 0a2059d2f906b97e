/*
 * Swaps a set of images between highlight sprites and their originals. Awake records each image's
 * current sprite into OriginalSwaps. Hilite applies the sprites from Swaps, and UnHilite restores
 * the recorded ones; each does nothing if already in that state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;


public class MultiImageSelect : MonoBehaviour {
	public List<Set> Swaps;

	public List<Set> OriginalSwaps;

	public bool IsHilited { get; private set; }

    void Awake()
	{
		OriginalSwaps = new List<Set>();

		foreach (var set in Swaps)
		{
			var set2 = new Set();
			set2.img = set.img;
			// Captured once at Awake, so UnHilite restores these sprites even if others were set
			// later.
			set2.sprite = set.img.sprite;
			OriginalSwaps.Add(set2);
		}
	}

	public void Hilite()
	{
		if (IsHilited)
		{
			return;
		}

		IsHilited = true;

		foreach (var set in Swaps)
		{
			set.img.sprite = set.sprite;
		}
	}

	public void UnHilite()
	{
		if( IsHilited == false)
        {
			return;
		}

		IsHilited = false;

		foreach (var set in OriginalSwaps)
		{
			set.img.sprite = set.sprite;
		}
	}


	[System.Serializable]
	public class Set
	{
		public Image img;
		public Sprite sprite;
	}

}
