/*
 * Provides empty receivers for two animation event names, so those events have a target.
 */
using UnityEngine;

public class EventCharacterDummyHandler : MonoBehaviour 
{
	
	public void AnimEvent_HandMesh(string i_Params) {}
	public void AnimEvent_SetEyeBlinkState(int i_State) {}
}
