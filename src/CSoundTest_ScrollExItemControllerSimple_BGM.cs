/*
 * Base list controller fixed to sheet type 0, compact mode.
 */
using UnityEngine;

public class CSoundTest_ScrollExItemControllerSimple_BGM : CSoundTest_ScrollExItemControllerBase
{
	public CSoundTest_ScrollExItemControllerSimple_BGM() : base( 0, true ){ }
}
