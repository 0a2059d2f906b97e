/*
 * Base list controller fixed to sheet type 10, one cue per row.
 */
using UnityEngine;

public class CSoundTest_ScrollExItemController_System : CSoundTest_ScrollExItemControllerBase
{
	public	CSoundTest_ScrollExItemController_System() : base( 10 ){ }
}
