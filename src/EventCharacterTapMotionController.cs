/*
 * Treats a press released within 0.25 seconds as a tap. When a line from the main camera to the
 * tapped point hits the character layer, the assigned pawn is asked to change pose.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventCharacterTapMotionController : MonoBehaviour,IPointerDownHandler, IPointerClickHandler {
	private CEventPlayerPawn playerPawn;
	private float touchTime;
	private System.Random rnd = new System.Random();

	public void setPlayerPawn(CEventPlayerPawn p)
	{
		playerPawn = p;
	}

	public void OnPointerDown(PointerEventData eve)
	{
		touchTime = Time.realtimeSinceStartup;
	}

	public void OnPointerClick(PointerEventData eve)
	{
		var deltaTime = Time.realtimeSinceStartup - touchTime;

		if ((playerPawn == null) || 
		    (deltaTime >= 0.25f))
		{
			return;
		}

		//タップしたのはキャラクターかをチェック
		var mousePos = (Vector3)eve.position;
		var pos = playerPawn.trans.position;
		mousePos.z = pos.z * 2;
		var worldMousePos = Camera.main.ScreenToWorldPoint(mousePos);
		// Moves the end point to the pawn's depth so the linecast ends level with the character.
		worldMousePos.z = playerPawn.trans.position.z;
		var mask = GameDef.LayerMask_Character;

		var isHit = Physics.Linecast(
			Camera.main.transform.position,
			worldMousePos,
			mask);

		if (!isHit)
		{
			return;
		}
		
		playerPawn.changePoseOnTap(isHit);

	}
}
