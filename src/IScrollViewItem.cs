using UnityEngine;

/// <summary>
/// Iscroll viewを参照しているアイテムが継承するクラス.
/// </summary>
public interface IScrollViewItem<T> {
	/// <summary>
	/// Sets the data.
	/// </summary>
	/// <param name="count">Count.</param>
	/// <param name="data">Data.</param>
	void	SetData(int count,T data);
}
