/*
 * Animates an image fill toward a target level and rate, rolling through whole levels before
 * settling on the final rate. SetImmediate jumps to a level and rate without animating. SetDetails
 * sets the target and starts the animation, which Update advances each frame until the state
 * reaches Finish.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterUpgradeExpBar : MonoBehaviour
{
	[SerializeField]
	Image percentage = null;

	public int CurrentLevel { get; private set; }
	int targetLevel;
	float currentRate;
	float targetRate;

	int MaxLevel;

	[SerializeField]
	float sameLevelPeriod = 1.00f;

	[SerializeField]
	float differentLevelPeriod = 0.35f;

	[SerializeField]
	float fadePeriod = 0.30f;

	enum GuageState
	{
		DifferentLevel = 1,
		SameLevel,
		Finish
	};
	GuageState state = GuageState.Finish;

	void Update()
	{
		if(state == GuageState.Finish)
		{
			return;
		}

		// State is recomputed every frame. If DifferentLevelUpdate reaches the target level, it
		// switches to SameLevel, so SameLevelUpdate also runs in that same frame.
		var rateDiff = targetLevel - CurrentLevel;
		if (rateDiff != 0)
		{
			state = GuageState.DifferentLevel;
		}
		else { state = GuageState.SameLevel; }

		DifferentLevelUpdate();
		SameLevelUpdate();
	}

	public void SetImmediate(int level, float rate, int maxLevel)
	{
		MaxLevel = maxLevel;
		CurrentLevel = level;
		updateCurrentRate(rate);
	}

	public void SetDetails(int level, float rate)
	{
		targetLevel = level;
		targetRate = rate;
		var rateDiff = targetLevel - CurrentLevel;

		if (rateDiff != 0)
		{
			state = GuageState.DifferentLevel;
		}
		else { state = GuageState.SameLevel; }
	}

	void DifferentLevelUpdate()
	{
		if (state != GuageState.DifferentLevel) { return; }

		var rateDiff = targetLevel - CurrentLevel;
		if (rateDiff == 0) {
			state = GuageState.SameLevel;
			return;
		}

		if (rateDiff > 0)
		{
			// Speed scales with the levels still to go. With two levels left, differentLevelPeriod
			// 0.35 and a 0.016 s frame, t = 0.016*3*2/0.35 ≈ 0.27. Mathf.Lerp clamps any t above
			// 1.
			var newCurrentRate = Mathf.Lerp(currentRate, 1.0f, Time.deltaTime * 3.0f * Mathf.Abs(rateDiff) / differentLevelPeriod);
			updateCurrentRate(newCurrentRate);
			// Lerp only approaches 1 and never reaches it, so this 0.95 threshold is what ends
			// each level. The fill then wraps to empty for the next level.
			if (newCurrentRate > 0.95f)
			{
				updateCurrentRate(0.0f);
				++CurrentLevel;
				if (CurrentLevel == targetLevel) { state = GuageState.SameLevel; }
			}
		}
		else
		{
			var newCurrentRate = Mathf.Lerp(currentRate, 0.0f, Time.deltaTime * 3.0f * Mathf.Abs(rateDiff) / differentLevelPeriod);
			updateCurrentRate(newCurrentRate);
			if (newCurrentRate < 0.05f)
			{
				updateCurrentRate(1.0f);
				--CurrentLevel;
				if (CurrentLevel == targetLevel) { state = GuageState.SameLevel; }
			}
		}
	}

	void SameLevelUpdate()
	{
		if (state != GuageState.SameLevel) { return; }

		var newCurrentRate = Mathf.Lerp(currentRate, targetRate, Time.deltaTime * 3.0f / sameLevelPeriod);
		updateCurrentRate(newCurrentRate);
		// The 0.02 window lets the same kind of approach finish; the rate then snaps to the exact
		// target and the animation stops.
		bool isNear = Mathf.Abs(currentRate - targetRate) <= 0.02f;
		if (isNear)
		{
			updateCurrentRate(targetRate);
            state = GuageState.Finish;
		}
	}

	void updateCurrentRate(float rate)
	{
		currentRate = rate;
		percentage.fillAmount = rate;
	}
}
