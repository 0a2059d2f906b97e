/*
 * Base list controller fixed to sheet type 10, compact mode.
 */
using UnityEngine;

public class CSoundTest_ScrollExItemControllerSimple_System : CSoundTest_ScrollExItemControllerBase
{
	public CSoundTest_ScrollExItemControllerSimple_System() : base( 10, true ){ }
}
