/*
 * Base list controller fixed to sheet type 40, compact mode.
 */
using UnityEngine;

public class CSoundTest_ScrollExItemControllerSimple_Object : CSoundTest_ScrollExItemControllerBase
{
	public CSoundTest_ScrollExItemControllerSimple_Object() : base( 40, true ){ }
}
