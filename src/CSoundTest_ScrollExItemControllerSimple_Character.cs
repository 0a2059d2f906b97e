/*
 * Base list controller fixed to sheet type 20, compact mode.
 */
using UnityEngine;

public class CSoundTest_ScrollExItemControllerSimple_Character : CSoundTest_ScrollExItemControllerBase
{
	public CSoundTest_ScrollExItemControllerSimple_Character() : base( 20, true ){ }
}
