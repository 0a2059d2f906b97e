/*
 * Base list controller fixed to sheet type 40, one cue per row.
 */
using UnityEngine;

public class CSoundTest_ScrollExItemController_Object : CSoundTest_ScrollExItemControllerBase
{
	public	CSoundTest_ScrollExItemController_Object() : base( 40 ){ }
}
