/// <summary>
/// レベルで使えるアイテム (the value is the item count the button starts with)
/// </summary>
public enum EUsedLevelItem
{
	GrenadeButton = 1,
}
