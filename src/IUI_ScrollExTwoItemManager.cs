using UnityEngine;

/// <summary>
/// Iui scroll ex item manager.
/// UI_ScrollExでXYで２つ並べて置く一番外側のスクロールで表示するアイテムの全ての情報を扱うインターフェース.
/// </summary>
public interface IUI_ScrollExTwoItemManager
{
	/// <summary>
	/// Gets the scroll item data.
	/// UI_ScrollExでソートやフィルタリングしていない状態のindexを数値を渡したらそのindexの情報全てを出力.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="data_01">Data 01.</param>
	/// <param name="data_02">Data 02.</param>
	void GetScrollItemData( int index , out CHaveBasicItemData data_01 , out CHaveBasicItemData data_02);

	/// <summary>
	/// Gets the now scroll data count.
	/// ソートやフィルタリングしたら数が変わるためここで覚えているソートやフィルタリングが
	/// 変わったタイミングで呼んで覚える事で実行中に数を参照する.
	/// </summary>
	/// <returns>The now scroll data count.</returns>
	int GetNowScrollDataCount();
}
