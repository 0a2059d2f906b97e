/*
 * Pairs an animation name with a chance. isChance is true when f is below Chance plus baseChance,
 * for example below 0.7 for 0.2 and 0.5.
 */
using UnityEngine;

///レアリティに対してのアニメーション
[System.Serializable]
public class GachaRarityMotion  {


	///段階ごとのアニメーション名
	public string MotionName;

	///そのアニメーションの排出確率
	public float Chance;

	///ベースの確率から見たら当たりを引いてるかどうか
	public bool isChance(float f, float baseChance) {
		return f < Chance + baseChance;
	}
}
