/*
 * Base list controller fixed to sheet type 30, one cue per row.
 */
using UnityEngine;

public class CSoundTest_ScrollExItemController_Weapon : CSoundTest_ScrollExItemControllerBase
{
	public	CSoundTest_ScrollExItemController_Weapon() : base( 30 ){ }
}
