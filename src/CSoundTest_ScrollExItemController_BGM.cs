/*
 * Base list controller fixed to sheet type 0, one cue per row.
 */
using UnityEngine;

public class CSoundTest_ScrollExItemController_BGM : CSoundTest_ScrollExItemControllerBase
{
	public	CSoundTest_ScrollExItemController_BGM() : base( 0 ){ }
}
