/*
 * Plays gacha result animations on one Animator. LoadData must run first, because it builds the
 * table of GachaRarityMotionChance definitions keyed by id that SetRarityMotion looks up by
 * rarity.
 */
using System.Collections.Generic;
using UnityEngine;

public class GachaRarityMotionController : MonoBehaviour {
	private List<GachaRarityMotionChance> rarityMotionList;

	[SerializeField]
	private Animator gachaLaterAnimation;

	private Dictionary<int, GachaRarityMotionChance> rarityMotionDictionary;

	public void LoadData() {
		rarityMotionList = new List<GachaRarityMotionChance>();

		List<GachaRarityMotionChance> datas = new List<GachaRarityMotionChance>();
		rarityMotionDictionary = new Dictionary<int, GachaRarityMotionChance>();

		CMonoSingleton<CResourceManager>.Instance.DB.ForEachDef<GachaRarityMotionChance>((chance) => {
			datas.Add(chance);
			// Dictionary.Add throws if two definitions share an id.
			rarityMotionDictionary.Add(chance.id, chance);
			return true;
		});

		rarityMotionList.AddRange(datas.ToArray());
	}

	public void SetRarityMotion(int rarity, float normalizedTime) {
		// A rarity with no definition throws KeyNotFoundException.
		var motionChance = rarityMotionDictionary[rarity];
		var motion = motionChance.GetMotion();

		gachaLaterAnimation.Play(motion, 0, normalizedTime);
	}

	public void PlayAnimation(string animationName) {
		gachaLaterAnimation.Play(animationName);
	}

	public bool IsAnimationFinish() {

		var now = gachaLaterAnimation.GetCurrentAnimatorStateInfo(0);
		// Finished means layer 0's current state has reached a normalizedTime of 1, measured from
		// whatever state is playing now.
		return now.normalizedTime >= 1f;
	}
}
