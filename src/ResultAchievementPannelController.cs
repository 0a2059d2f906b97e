/*
 * Fills one row of the result reward list. An item reward shows its icon and name, while the
 * experience and medal variants hide the icon, show their badge object and print the amount.
 * SetMaterialDetails adds a rank text and a weapon-type sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultAchievementPannelController : MonoBehaviour
{
    [SerializeField] private Image icon;
    [SerializeField] private Text itemName;
    [SerializeField] private Text number;
    [SerializeField] private GameObject medal;
    [SerializeField] private GameObject exp;
    [SerializeField] private Text rankStar;
    [SerializeField] private Image weaponType;

    public void SetSingleReward(IndivisualResultRewardInterface reward){
        // A null reward leaves the row untouched; otherwise the icon arrives asynchronously and
        // the count text is hidden.
        if (reward == null) { return; }
        CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(reward.ItemIconPath, icon, false);
        itemName.text = reward.Name;
        number.gameObject.SetActive(false);

    }

    public void EXPReward(int exp){
        icon.gameObject.SetActive(false);
        this.exp.SetActive(true);
        itemName.text = "経験値";
        number.text = exp.ToString();

    }

    public void SetMaterialDetails(string RankName, Sprite weaponIcon) {
        rankStar.gameObject.SetActive(true);
        weaponType.gameObject.SetActive(true);

        rankStar.text = RankName;
        weaponType.sprite = weaponIcon;

    }

    /// <summary>
    /// The parameter named exp holds the medal amount shown in the number text.
    /// </summary>
    public void MedalReward(int exp){
        icon.gameObject.SetActive(false);
        medal.gameObject.SetActive(true);
        itemName.text = "Medal";
        number.text = exp.ToString();

    }
}
