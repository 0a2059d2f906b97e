using UnityEngine;

/// <summary>
/// アイテムBOXのトップ: the category list (boost items, radio chat, chips)
/// </summary>
public class ItemBoxTopWindow : MonoBehaviour
{
	/// <summary>
	/// アイテムBOXのカテゴリ (set on each category node in the inspector)
	/// </summary>
	public enum ItemBoxCategory
	{
		None = 0,
		BoostItem,
		ChatMessage,
		Chip,
	}
}
