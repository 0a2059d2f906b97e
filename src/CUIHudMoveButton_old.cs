/*
 * Controls two HUD panels, a move button and an action button. Each panel can be shown or hidden
 * through its root. The move button toggles between its enabled and disabled graphics. The action
 * button shows either a ClimbOver or a GoAround graphic. CheckHitPanel tests a screen position
 * against the move panel first, and only while it is enabled, then against the action panel. It
 * returns the panel hit, or Invalid.
 */
using UnityEngine;

public class CUIHudMoveButton_old : AUIClickableObject
{
#region define

	public enum EActionType
	{
		ClimbOver = 0,
		GoAround,
	}

	public enum EPanel
	{
		MoveButton = 0,
		ActionButton,

		Invalid = -1,
	}
	
#endregion

#region member variables

	[SerializeField] RectTransform m_MoveButtonRootRT = null;
	[SerializeField] GameObject m_MoveButtonEnable = null;
	[SerializeField] GameObject m_MoveButtonDisable = null;

	[SerializeField] RectTransform m_ActionButtonRootRT = null;
	[SerializeField] GameObject m_ActionButtonClimbOver = null;
	[SerializeField] GameObject m_ActionButtonGoAround = null;

#endregion

#region virtual accessor

	/// <summary>
	/// Is the move button visible
	/// </summary>
	public bool IsMoveButtonVisible {
		get {
			// An unassigned root reads as not visible. activeSelf ignores whether parents are
			// active.
			return (m_MoveButtonRootRT != null && m_MoveButtonRootRT.gameObject.activeSelf);
		}
		set {
			if (m_MoveButtonRootRT != null) {
				m_MoveButtonRootRT.gameObject.SetActive( value);
			}
		}
	}

	/// <summary>
	/// Is the action rect visible
	/// </summary>
	public bool IsActionButtonVisible {
		get {
			return (m_ActionButtonRootRT != null && m_ActionButtonRootRT.gameObject.activeSelf);
		}
		set {
			if (m_ActionButtonRootRT != null) {
				m_ActionButtonRootRT.gameObject.SetActive( value);
			}
		}
	}

#endregion

#region public accessor

	public void SetMoveButtonState( bool i_bEnable)
	{
		if (m_MoveButtonDisable != null) {
			// The two graphics are set oppositely, so when both are assigned exactly one shows.
			m_MoveButtonDisable.SetActive( !i_bEnable);
		}
		if (m_MoveButtonEnable != null) {
			m_MoveButtonEnable.SetActive( i_bEnable);
		}
	}

	public bool GetMoveButtonState()
	{
		// The state is read from the enabled graphic alone. If that graphic is unassigned, the
		// result is false.
		if (m_MoveButtonEnable != null && m_MoveButtonEnable.activeSelf) {
			return true;
		}
		return false;
	}

	public void SetActionButtonState( EActionType i_eType)
	{
		if (m_ActionButtonClimbOver != null) {
			// Exactly one action graphic is active for a given type.
			m_ActionButtonClimbOver.SetActive( i_eType == EActionType.ClimbOver);
		}
		if (m_ActionButtonGoAround != null) {
			m_ActionButtonGoAround.SetActive( i_eType == EActionType.GoAround);
		}
	}

#endregion

#region function

	/// <summary>
	/// Checks the hit panel.
	/// </summary>
	/// <returns>The hit panel.</returns>
	public EPanel CheckHitPanel( Vector2 i_vScreenPos)
	{
		// The move panel is tested first, so it wins where the panels overlap. A disabled move
		// button is never reported as hit.
		if (this.GetMoveButtonState() && CheckHitRectTransform( m_MoveButtonRootRT, i_vScreenPos, true)) {
			return EPanel.MoveButton;
		}

		if (CheckHitRectTransform( m_ActionButtonRootRT, i_vScreenPos, true)) {
			return EPanel.ActionButton;
		}
		
		return EPanel.Invalid;
	}

#endregion

#region MonoBehaviour

	// Use this for initialization
	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();
	}

#endregion
}
