/*
 * Drives an event player pawn's reactions on the menu screen, once per frame. After five seconds
 * in the menu idle animator state the pawn plays an idle reaction. A touch that begins on this
 * pawn, and not on UI, becomes a zero-damage hit that is handed to the pawn's TakeDamage.
 * OnPawnTakeDamage plays the touch reaction only while the base layer is in menu idle. Both paths
 * stay off until their flags are set.
 */
using UnityEngine;

//
public class CMenuPawnController : AEventPlayerPawnController {
	//
	bool m_bCanReactIdle = false;
	bool m_bCanReactTouch = false;
	/// <summary>
	/// Seconds spent without a break in menu idle. It goes back to zero when reactions are turned
	/// off, when the state changes, and after each reaction.
	/// </summary>
	float m_IdleTime = 0;

	//
	public bool CanReactIdle {
		get { return this.m_bCanReactIdle; }
		set { this.m_bCanReactIdle = value; }
	}

	//
	public bool CanReactTouch {
		get { return this.m_bCanReactTouch; }
		set { this.m_bCanReactTouch = value; }
	}

	//
	public override void OnPawnTakeDamage( ref SDamageInfo i_Info ) {
		base.OnPawnTakeDamage( ref i_Info );

		//
		CAnimatorController.ILayerInfo kLayerInfo = this.EventPlayerPawn.PlayerAnimator.GetLayerInfo( this.EventPlayerPawn.PlayerAnimator.LayerIndex_BaseLayer );
		// A hit that lands during any other base-layer state gets only the base handling.
		if ( kLayerInfo.CurrentStateInfo.fullPathHash == CEventPlayerAnimator.StateHash_Base_MenuIdle ) {
			this.EventPlayerPawn.PlayerAnimator.DoTouchReaction( i_Info.eDamageAttrs );
			Debug.Log( "DoTouchReaction :" + i_Info.eDamageAttrs.ToString() );
		} // if
	} // OnPawnTakeDamage()

	//
	void UpdateIdleReaction() {
		if ( this.m_bCanReactIdle == false ) {
			this.m_IdleTime = 0.0f;
			return;
		} // if

		//
		CAnimatorController.ILayerInfo kLayerInfo = this.EventPlayerPawn.PlayerAnimator.GetLayerInfo( this.EventPlayerPawn.PlayerAnimator.LayerIndex_BaseLayer );
		if ( kLayerInfo.CurrentStateInfo.fullPathHash != CEventPlayerAnimator.StateHash_Base_MenuIdle ) {
			this.m_IdleTime = 0.0f;
			return;
		} // if

		//
		float fPrevIdleTime = this.m_IdleTime;
		this.m_IdleTime += Time.deltaTime;

		//
		const float IDLE_REACTION_DELAY = 5.0f;
		// Testing for the crossing makes the reaction fire once per five seconds. Example: 4.98
		// plus a 0.03 frame gives 5.01, which crosses 5, so the reaction fires and the timer
		// restarts; the next one needs another five seconds of idle.
		if ( fPrevIdleTime < IDLE_REACTION_DELAY && IDLE_REACTION_DELAY <= m_IdleTime ) {
			this.m_IdleTime = 0.0f;
			this.EventPlayerPawn.PlayerAnimator.DoIdleReaction();
		} // if
	} // UpdateIdleReaction()

	//
	void UpdateCharacterTouch() {
		if ( this.m_bCanReactTouch == false ) {
			return;
		} // if

		//
		CInputManager kInputManager = CInputManager.Instance;
		for ( int i = 0 ; i < kInputManager.TouchCount ; ++ i ) {
			CInputManager.ITouchInfo kTouchInfo = kInputManager.GetTouchInfoByIndex( i );
			// Only touches that began this frame count, so holding a finger down triggers at most
			// once.
			if ( kTouchInfo.IsValid == false || kTouchInfo.eTouchPhase != TouchPhase.Began ) {
				continue;
			} // if

			//
			if ( AUIScene.Current != null && AUIScene.Current.CheckOnUIScreenPosition( kTouchInfo.Pos ) == true ) {
				continue;
			} // if

			//
			EDamageAttr eDamageAttrs;
			CEventPlayerPawn kEventPlayerPawn = CEventPlayerPawn.CheckEventPlayerPawnHitByScreenPos( null, kTouchInfo.Pos, out eDamageAttrs );
			if ( kEventPlayerPawn.IsNull() == true ) {
				continue;
			} // if

			//
			if ( object.ReferenceEquals( kEventPlayerPawn, this.EventPlayerPawn ) == false ) {
				continue;
			} // if

			//
			SDamageInfo kDamageInfo = new SDamageInfo();
			kDamageInfo.instigator = this.gameObject;
			kDamageInfo.instigatorPawn = this.EventPlayerPawn;
			kDamageInfo.damageCauser = null;
			kDamageInfo.weaponId = 0;
			kDamageInfo.eDamageAttrs = eDamageAttrs;
			kDamageInfo.damage = 0.0f;
			kDamageInfo.vPosition = Vector3.zero;
			kDamageInfo.vNormal = Vector3.zero;
			kDamageInfo.vMomentum = Vector3.zero;

			//
			kEventPlayerPawn.TakeDamage( ref kDamageInfo );
			// Stops after the first hit, so there is at most one touch reaction per frame.
			break;
		} // for i
	} // UpdateCharacterTouch()

	//
	protected override void Update() {
		base.Update();

		//
		this.UpdateIdleReaction();
		this.UpdateCharacterTouch();
	} // Update()
} // class CMenuPawnController 
