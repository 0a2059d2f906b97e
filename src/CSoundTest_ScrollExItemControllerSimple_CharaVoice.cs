/*
 * Base list controller fixed to sheet type 1010, compact mode.
 */
using UnityEngine;

public class CSoundTest_ScrollExItemControllerSimple_CharaVoice : CSoundTest_ScrollExItemControllerBase
{
	public	CSoundTest_ScrollExItemControllerSimple_CharaVoice() : base( 1010, true ){ }
}
