/// <summary>
/// リザルトで獲得した報酬1つ (item or treasure)
/// </summary>
public interface IndivisualResultRewardInterface
{
	string ItemIconPath { get; set; }
	bool IsNew { get; set; }
	ERewardItemType RewardType { get; set; }
	string Name { get; set; }
	string ItemImagePath { get; set; }
	int RewardID { get; set; }
}
