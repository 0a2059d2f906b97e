/*
 * Base list controller fixed to sheet type 30, compact mode.
 */
using UnityEngine;

public class CSoundTest_ScrollExItemControllerSimple_Weapon : CSoundTest_ScrollExItemControllerBase
{
	public CSoundTest_ScrollExItemControllerSimple_Weapon() : base( 30, true ){ }
}
