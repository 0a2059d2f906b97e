/*
 * Base list controller fixed to sheet type 20, one cue per row.
 */
using UnityEngine;

public class CSoundTest_ScrollExItemController_Character : CSoundTest_ScrollExItemControllerBase
{
	public	CSoundTest_ScrollExItemController_Character() : base( 20 ){ }
}
