/*
 * Builds the reward panels for the result screen. CreateRewardData instantiates one EXP panel, one
 * panel for "gmoney" plus "baseMedal", and one panel per non-treasure reward. Start reveals them
 * after delayShow, but only if CreateRewardData had already created the list by then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;
 
public class ReultAchievementController : MonoBehaviour
{
	[SerializeField]
	GameObject pannelModel;
	[SerializeField]
	Transform targetTransform;

	List<GameObject> createdPannel;

	[SerializeField]
	float delayShow = 0.30f;

	void Start()
	{
		if (createdPannel == null)
			return;
		StartCoroutine(DelayActiveHelper.DelayActiveCoroutine(createdPannel, delayShow));
	}

	public void CreateRewardData(CIndivisualResultData resultData)
	{
		if (resultData == null)
			return;

		createdPannel = new List<GameObject>();
		var resultTable = resultData.resultDataTable;

		int score = GetValueTable(resultTable, "score");
		int expReward = GetValueTable(resultTable, "baseExp");
		int gMoneyReward = GetValueTable(resultTable, "gmoney");
		int medalReward = GetValueTable(resultTable, "baseMedal");

		int expMedalCount = expReward;
		// Worked case: "gmoney" 120 and "baseMedal" 30 make one medal panel showing 150.
		int gMoneyMedalCount = gMoneyReward + medalReward;

		// create EXP pannel
		var expPannel = createPannel();
		expPannel.EXPReward(expMedalCount);

		// create Medal
		var medalPannel = createPannel();
		medalPannel.MedalReward(gMoneyMedalCount);

		// create Rewards
		for (int i = 0; i < resultData.rewardList.Count; i++)
		{
			// Treasure rewards get no panel here.
			bool treasure = resultData.rewardList[i].GetType() == typeof(CIndivisualResultRewardTreasure);
			if (treasure)
				continue;

			var pannel = createPannel();
			pannel.SetSingleReward(resultData.rewardList[i]);

			// Material rewards also show a level text and the icon for the weapon type that
			// RewardUtility derives from the material ID.
			if (resultData.rewardList[i].RewardType == ERewardItemType.MATERIAL)
			{
				// 武器素材ならレベル表示など
				int materialId = resultData.rewardList[i].RewardID;
				var materialType = RewardUtility.GetMaterialWeaponType(ERewardItemType.MATERIAL, materialId);
				string level = RewardUtility.GetRewardLevelText(ERewardItemType.MATERIAL, materialId);
				pannel.SetMaterialDetails(level, IconPool.instance.weaponIcon[materialType]);
			}
		}
	}

	/// <summary>
	/// Returns 0 for a missing key; a value that is present must be an int or the cast fails.
	/// </summary>
	int GetValueTable(Hashtable table, string name)
	{
		if (!table.ContainsKey(name))
			return 0;
		return (int)table[name];
	}

	ResultAchievementPannelController createPannel()
	{
		GameObject pannel = GameObject.Instantiate(pannelModel, targetTransform);
		createdPannel.Add(pannel);
		return pannel.GetComponent<ResultAchievementPannelController>();
	}
}
