/*
 * Float extensions: an inclusive range test, and a rounding that moves up at a chosen fractional
 * threshold.
 */
using UnityEngine;

/// <summary>
/// 数学（Mathf）による拡張メソッド  [使用方法＝＞ ( 調べる数値 ).メソッド名なりで呼ぶだけ]
/// </summary>
public static class MeldarixMathExtension
{
    /// <summary>
    /// 調べる値が「指定する数値１」から「指定する数値2」の間かどうか[ true :  間の場合、 false : 失敗]
    /// 使用例： 調べる数値.isBetween(指定する数値１,指定する数値2)
    /// </summary>
    public static bool isBetween(this float number, float min, float max)
    {
        // Both ends count as inside. If min exceeds max, no number passes.
        return min <= number && number <= max;
    }

    /// <summary>
    /// 指定したポイントで数字を四捨五入。誤差を調整する
    /// 規定値では0.5がポイントの値で、0.5以上であれば1桁数値を大きくする
    /// 例.1.5は2扱い
    /// 例.2.4は2扱い
	/// 使用例： 調べる数値.Round(何を基準に繰り上げるか)
    /// </summary>
	public static int Round(this float number, float RoundPoint = 0.5f)
	{
		// Rounding compares the fraction above the floor with RoundPoint. For -1.5 the floor is -2
		// and the fraction 0.5, so the result is -1. With RoundPoint 0.3, 2.4 becomes 3.
		return Mathf.FloorToInt(number-Mathf.Floor(number) < RoundPoint ? Mathf.Floor(number) : Mathf.Floor(number) + 1);
	}
}
