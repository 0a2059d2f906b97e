using UnityEngine;

/// <summary>
/// UIのScrollExのカテゴリーマネージャークラスが継承するインターフェース.
/// </summary>
public interface IUIScrollExCategoryManager  {

	/// <summary>
	/// Gets the name of the category.
	/// スクロールビューで指定された位置に見えているカテゴリー名を i_CategoryIdで,
	/// どのカテゴリーに属しているかを出力.
	/// </summary>
	/// <returns>The category name.</returns>
	/// <param name="i_ItemIndex">I item index.</param>
	/// <param name="i_CategoryId">I category identifier.</param>
	string GetCategoryName(int i_ItemIndex,out int i_CategoryId,out bool i_Active);
}
