/*
 * Base list controller fixed to sheet type 1010, one cue per row.
 */
using UnityEngine;

public class CSoundTest_ScrollExItemController_CharaVoice : CSoundTest_ScrollExItemControllerBase
{
	public	CSoundTest_ScrollExItemController_CharaVoice() : base( 1010 ){ }
}
