/*
 * Drives a player pawn straight from keyboard and controller input with root motion on, for free
 * movement and crouching-cover animation. The coroutine reads input each frame and sets the
 * animator's action state and direction values from it. Turning rotates the object's own
 * transform. The start RPC carries no parameters, so remote peers start the action with null
 * parameters.
 */
using UnityEngine;
using System.Collections;

public class CPPA_DebugFreeMove : APlayerPawnAction
{
	/// <summary>
	/// Replaces any action, and any action can replace it.
	/// </summary>
	public override bool CanOverrideActionWith(int i_NewActionId) { return true; }
	public override bool CanOverrideAction(int i_CurrentActionId) { return true; }

	public override void ActionStarted(int i_PrevActionId, IStartParams i_Params)
	{
		// Root motion drives the transform for the whole action, and ActionEnded turns it off
		// again.
		this.PlayerAnimator.IsApplyRootPosition = true;
		this.PlayerAnimator.IsApplyRootRotation = true;
	}
	
	public override void ActionEnded(int i_NextActionId)
	{
		this.PlayerAnimator.IsApplyRootPosition = false;
		this.PlayerAnimator.IsApplyRootRotation = false;
	}

	protected override IEnumerator ActionCoroutine()
	{
		bool bCover = false;
		bool bCoverDirR = false;

		while (true)
		{
			// Without a player controller, nothing is updated, but the loop keeps running.
			if (this.PlayerController != null)
			{
				CPlayerAnimator.EActionState eActionState = CPlayerAnimator.EActionState.Idle;
				
				// Either Control key toggles cover mode on the frame it goes down.
				if (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl))
				{
					bCover = !bCover;
				}
				if (bCover)
				{
					// The cover side is latched: it changes only when MoveR or MoveL is detected,
					// and otherwise keeps its last value, starting on the left.
					if (CMonoSingleton<CInputManager>.Instance.PlayerControlDevice.IsPressed(
						APlayerControlDevice.EButton.MoveR))
					{
						bCoverDirR = true;
					}
					else if (CMonoSingleton<CInputManager>.Instance.PlayerControlDevice.IsPressed(
						APlayerControlDevice.EButton.MoveL))
					{
						bCoverDirR = false;
					}
					if (bCoverDirR) this.PlayerAnimator.MoveDirX = 1f;
					else this.PlayerAnimator.MoveDirX = -1f;
						
					// MoveF takes priority over MoveB when both are on, and with neither on the
					// pawn idles in cover.
					if (CMonoSingleton<CInputManager>.Instance.PlayerControlDevice.IsOn(
						APlayerControlDevice.EButton.MoveF))
					{
						eActionState = CPlayerAnimator.EActionState.CrouchingCoverMove;
						this.PlayerAnimator.MoveDirZ = 1f;
					}
					else if (CMonoSingleton<CInputManager>.Instance.PlayerControlDevice.IsOn(
						APlayerControlDevice.EButton.MoveB))
					{
						eActionState = CPlayerAnimator.EActionState.CrouchingCoverMove;
						this.PlayerAnimator.MoveDirZ = -1f;
					}
					else
					{
						eActionState = CPlayerAnimator.EActionState.CrouchingCoverIdle;
						this.PlayerAnimator.MoveDirZ = 0f;
					}
				}
				else
				{
					Vector2 vMoveDelta = CMonoSingleton<CInputManager>.Instance.PlayerControlDevice.PlayerMoveDelta;
					// Only forward input moves the pawn, and the forward amount becomes the move
					// speed. Zero or backward input gives Idle.
					if (0f < vMoveDelta.y)
					{
						eActionState = CPlayerAnimator.EActionState.Move;
						this.PlayerAnimator.MoveDirX = 0f;
						this.PlayerAnimator.MoveDirZ = 1f;
						this.PlayerAnimator.MoveSpeed = vMoveDelta.y;
					}
					else
					{
						eActionState = CPlayerAnimator.EActionState.Idle;
						this.PlayerAnimator.MoveDirX = 0f;
						this.PlayerAnimator.MoveDirZ = 0f;
						this.PlayerAnimator.MoveSpeed = 0f;
					}
					// Turning is 90 degrees per second at full sideways input, about 1.5 degrees
					// per frame at 60 fps. It applies only outside cover mode.
					transform.rotation *= Quaternion.AngleAxis(
						90f * vMoveDelta.x * Time.deltaTime, Vector3.up);
				}
				
				this.PlayerAnimator.ActionState = eActionState;
			}

			yield return null;
		}
	}

	public override bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart,
		int i_PrevActionId, IStartParams i_Params)
	{
		if (CNetworkManager.IsLocalTarget(i_eTargets) && !i_bExcludeLocal)
		{
			this.Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, this.ActionId, i_Params);
		}
		if (this.NetworkID != -1 && i_eTargets != ENetTargets.Local)
		{
			this.NetworkView.RPC("RPC_StartAction_DebugFreeMove", i_eTargets, true, i_bForceStart, i_PrevActionId);
		}
		return true;
	}
	
	[PunRPC]
	[RPC]
	protected void RPC_StartAction_DebugFreeMove(bool i_bForceStart, int i_PrevActionId)
	{
		this.Pawn.StartActionOverNetwork(i_bForceStart, i_PrevActionId, this.ActionId, null);
	}
}
