// ゲーム全体の定義
public static class GameGlobal
{
	public static class Resource
	{
		// 所持アイテムの種別(値は報酬アイテム種別ERewardItemTypeと同じ)
		public enum EItemType
		{
			/// <summary>
			/// Casting between this enum and ERewardItemType keeps ChatMessage matched to RADIO.
			/// </summary>
			ChatMessage = ERewardItemType.RADIO,
		}
	}
}
