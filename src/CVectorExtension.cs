/*
 * Vector helpers: the invalid marker value for Vector3 and Vector2, and angle measurement between
 * 2D directions.
 */
using UnityEngine;

public static class CVectorExtension
{
	// 無効な座標を表す値
	public static readonly Vector3 InvalidVector3 = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);

	/// <summary>
	/// All three components must be float.MaxValue; a partly set vector counts as valid.
	/// </summary>
	public static bool IsInvalid(this Vector3 i_v)
	{
		return i_v.x == float.MaxValue && i_v.y == float.MaxValue && i_v.z == float.MaxValue;
	}

	// 無効な2D座標はNaN(CInputManagerのタッチ情報)
	public static bool IsInvalid(this Vector2 i_v)
	{
		return float.IsNaN(i_v.x) || float.IsNaN(i_v.y);
	}

	// i_vFromからi_vToへの符号付き角度(反時計回りが正、-180～180度)
	public static float GetSignedAngle(this Vector2 i_vFrom, Vector2 i_vTo)
	{
		return Vector2.SignedAngle(i_vFrom, i_vTo);
	}

	// i_vBaseから時計回りに測ったi_vDirの角度(0～360度)
	public static float GetAngle(Vector2 i_vDir, Vector2 i_vBase)
	{
		// Atan2(x, y) measures from the +y axis. Example: base (0,1) and direction (1,0) give 90 -
		// 0 = 90, and Repeat wraps a negative result into 0 to 360.
		float angle = (Mathf.Atan2(i_vDir.x, i_vDir.y) - Mathf.Atan2(i_vBase.x, i_vBase.y)) * Mathf.Rad2Deg;
		return Mathf.Repeat(angle, 360f);
	}
}
