/*
 * Tracks whether the panel's slide-in has finished; once SlideInFinished sets the flag, nothing
 * here clears it.
 */
using UnityEngine;

public class RankingPanel : MonoBehaviour
{
	public bool hasSlidingFinished {
		get;
		private set;
	}

	public void SlideInFinished()
	{
		hasSlidingFinished = true;
	}
}
