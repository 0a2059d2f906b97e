/*
 * Maps a value to its 0–1 position within a range, clamped at both ends.
 */
using UnityEngine;

public static class CMathUtil{
	/// 
	/// 値から割合を算出する
	/// 例) RangeRatio( 15.0f, 10.0f, 30.0f ); → 0.25f
	/// 
	public static float RangeRatio( float i_Value, float i_RangeBegin, float i_RangeEnd )
	{ 
		float Begin = i_RangeBegin < i_RangeEnd ? i_RangeBegin: i_RangeEnd;
		float End	= i_RangeBegin < i_RangeEnd ? i_RangeEnd  : i_RangeBegin;
		
		float Ratio;
		
		if( i_Value < Begin )
		{ 
			Ratio = 0.0f;
		}else
		if( End <= i_Value )
		{
			Ratio = 1.0f;
		}else
		{ 
			Ratio = ( i_Value - Begin ) / ( End - Begin );
		}
		
		// A reversed range gives the mirrored ratio: RangeRatio(15, 30, 10) sorts the range to
		// 10..30, gets 0.25, and returns 0.75.
		if( i_RangeEnd < i_RangeBegin )
		{ 
			Ratio = 1.0f - Ratio;
		}
		return Ratio;
	}
}
