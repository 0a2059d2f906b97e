/*
 * Drives a HUD button that slides between a shown and a hidden position. m_EnableRatio runs from 0
 * (hidden) to 1 (shown), and the x position is interpolated from it. SetButtonState either snaps
 * the ratio at once or sets a state that Update advances at 20 units per second. SetButtonType
 * changes the label and icons. If the button is shown and the type differs, the change waits
 * behind an OutBeforeIn state: the button slides out, swaps its visuals, then slides back in if it
 * is still to be shown. When CPlayerController.AutoUpdateInterest is false, every state request
 * becomes an immediate hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIHudMoveButton : AUIReleaseClickableObject {

	public enum EButtonType{
		Move = 0,
		Return,
		Rescue,
	}

	/// <summary>
	/// Wait is idle. Out slides to 0 and In slides to 1. OutBeforeIn slides to 0 and then applies
	/// the pending type.
	/// </summary>
	private enum EInOutState
	{
		Wait = 0,
		OutBeforeIn,
		Out,
		In,
	}

#region member variables

	[SerializeField] Text m_NameText = null;
	[SerializeField] GameObject m_IconBaseDeafult = null;
	[SerializeField] GameObject m_IconBaseRescue = null;
	[SerializeField] GameObject m_MoveIcon = null;
	[SerializeField] GameObject m_ReturnIcon = null;
	[SerializeField] GameObject m_RescueIcon = null;
	[SerializeField] RectTransform m_RotIconRT = null;	

	/// <summary>
	/// GetButtonState reports true only when this is exactly 1.
	/// </summary>
	private float m_EnableRatio = 0;
	private float m_EnablePosX = 0;
	private float m_DisablePosX = 0;

	private EButtonType m_eButtonType = 0;
	/// <summary>
	/// The requested type. GetButtonType returns this value, so callers see the requested type even
	/// while the old visuals are still sliding out.
	/// </summary>
	private EButtonType m_eButtonTypeNext = 0;

	private EInOutState m_eInOutState;

#endregion

	public override bool GetHitState()
	{
		return this.GetButtonState();
	}

	public void SetButtonState( bool i_bState,bool i_bImmediate)
	{
		// The button is forced hidden and snapped into place, whatever the caller asked for.
		if(!CPlayerController.AutoUpdateInterest){
			i_bState = false;
			i_bImmediate = true;
		}

		this.m_bButtonState = i_bState;
		
		// An immediate request drops any running animation, applies the pending type and snaps the
		// position.
		if (i_bImmediate) {
			this.m_eInOutState = EInOutState.Wait;
			this.SetButtonTypeImpl(this.m_eButtonTypeNext);
			if (i_bState) {
				this.SetEnableRatio (1.0f, true);
			} else {
				this.SetEnableRatio (0.0f, true);
			}
		} else {
			// A pending OutBeforeIn is left alone, so a type swap already under way finishes its
			// slide-out first, and slides back in only if the button is still to be shown.
			if (this.m_bButtonState) {
				switch (this.m_eInOutState) {
				case EInOutState.Wait:
				case EInOutState.Out:
					this.m_eInOutState=EInOutState.In;
					break;
				case EInOutState.OutBeforeIn:

					break;
				case EInOutState.In:

					break;
				}
			} else {
				switch (this.m_eInOutState) {
				case EInOutState.Wait:
				case EInOutState.In:
					this.m_eInOutState=EInOutState.Out;
					break;
				case EInOutState.OutBeforeIn:

					break;
				case EInOutState.Out:

					break;
				}
			}
		}
	}

	public bool GetButtonState()
	{
		// An exact comparison works because SetEnableRatio clamps, so the ratio reaches exactly
		// 1.0.
		return this.m_EnableRatio == 1.0f;
	}

	public void SetButtonType(EButtonType i_eType)
	{
		this.m_eButtonTypeNext = i_eType;

		// Only a visible button with a different type animates the swap. Otherwise the label and
		// icons change at once.
		if (this.m_bButtonState && this.m_eButtonType!=this.m_eButtonTypeNext) {
			this.m_eInOutState=EInOutState.OutBeforeIn;
		} else {
			this.SetButtonTypeImpl(this.m_eButtonTypeNext);
		}
	}

	private void SetButtonTypeImpl(EButtonType i_eType)
	{
		this.m_eButtonType = i_eType;

		if (this.m_NameText != null) {
			string l_TextName=string.Empty;
			switch ( this.m_eButtonType ) {
				case EButtonType.Move:
					l_TextName="移動";
				break;
				case EButtonType.Return:
					l_TextName="戻る";
				break;
				case EButtonType.Rescue:
					l_TextName="救助";
				break;
			}
			this.m_NameText.text = l_TextName;
		}

		if (this.m_MoveIcon != null) {
			this.m_MoveIcon.SetActive(this.m_eButtonType == EButtonType.Move);
		}
		if (this.m_ReturnIcon != null) {
			this.m_ReturnIcon.SetActive(this.m_eButtonType == EButtonType.Return);
		}
		if (this.m_RescueIcon != null) {
			this.m_RescueIcon.SetActive(this.m_eButtonType == EButtonType.Rescue);
		}

		if (this.m_IconBaseDeafult != null) {
						this.m_IconBaseDeafult.SetActive (this.m_eButtonType != EButtonType.Rescue);
				}

		if (this.m_IconBaseRescue != null) {
						this.m_IconBaseRescue.SetActive (this.m_eButtonType == EButtonType.Rescue);
				}
	}

	public EButtonType GetButtonType()
	{
		return this.m_eButtonTypeNext;
	}

	private void SetEnableRatio(float i_Ratio,bool i_bForce)
	{
		// Clamping makes Update land exactly on 0 or 1, which lets its equality checks end the
		// slide.
		i_Ratio = Mathf.Clamp01(i_Ratio);

		// Skips redundant position writes unless forced, as in Awake and in immediate requests.
		if (!i_bForce && this.m_EnableRatio == i_Ratio) {
			return;
		}
		this.m_EnableRatio = i_Ratio;

		if (this.m_ButtonRT != null) {
			Vector3 l_v = this.m_ButtonRT.localPosition;
			// For example, a ratio of 0.5 puts x halfway between the hidden and shown positions.
			l_v.x = Mathf.Lerp(this.m_DisablePosX,this.m_EnablePosX,this.m_EnableRatio);
			this.m_ButtonRT.localPosition = l_v;
		}
	}

	protected override void Awake ()
	{
		base.Awake ();

		if (this.m_ButtonRT != null) {
			this.m_EnablePosX = this.m_ButtonRT.localPosition.x;
			// The authored position is the shown one. Hidden is offset by the button's width along
			// x: x 100 with width 80 hides at 180.
			this.m_DisablePosX = this.m_EnablePosX+this.m_ButtonRT.sizeDelta.x;
		}

		this.m_eInOutState=EInOutState.Wait;

		this.m_eButtonType = this.m_eButtonTypeNext = EButtonType.Move;

		// Starts hidden. Because the request is immediate, the Move label and icons are also
		// applied.
		this.SetButtonState(false,true);
	}


	protected override void Start ()
	{
		base.Start ();
	
	}
	
	protected virtual void Update () {
		// button
		if (this.m_ButtonRT != null) {
			switch( this.m_eInOutState )
			{
			case EInOutState.Wait:
				
				break;
			case EInOutState.OutBeforeIn:
				// At 20 per second a full slide takes about 0.05 s. At a deltaTime of 0.016, each
				// frame moves 0.32, so it takes four frames.
				this.SetEnableRatio( this.m_EnableRatio - 20.0f*Time.deltaTime,false);
				if (this.m_EnableRatio == 0.0f) {
					// Once fully out, the button slides back in only if it is still requested
					// shown, and the new type's visuals are applied while hidden.
					this.m_eInOutState = this.m_bButtonState ? EInOutState.In : EInOutState.Wait;
					this.SetButtonTypeImpl(this.m_eButtonTypeNext);
				}
				break;
			case EInOutState.Out:
				this.SetEnableRatio( this.m_EnableRatio - 20.0f*Time.deltaTime,false);
				if (this.m_EnableRatio == 0.0f) {
					this.m_eInOutState = EInOutState.Wait;
				}
				break;
			case EInOutState.In:
				this.SetEnableRatio( this.m_EnableRatio + 20.0f*Time.deltaTime,false);
				if (this.m_EnableRatio == 1.0f) {
					this.m_eInOutState = EInOutState.Wait;
				}
				break;
			}
		}
	}
}
