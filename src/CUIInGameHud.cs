using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game HUD: top bar, clear-target counter, sub canvas (reticle, hit marks, object info),
/// information line, weapon select, dialogs (respawn wait) and the cut-in animations the game
/// rules wait on (game start, count down, results). Current is the HUD of the running scene.
/// </summary>
public class CUIInGameHud : CMonoBehaviour
{
	public enum ECutInAnim
	{
		GameStart,
		BattleRoyalGameStart,
		CountDown,
		Win,
		Lose,
		Draw,
		WinVs,
		LoseVs,
		WinBattle,
		LoseBattle,
		WinStory,
		LoseStory,
		StoryWin,
		StoryLose,
		VictoryStory,
		MatchWin,
		MatchLose,
		MissionClear,
		MissionFailure,
	}

	public enum EDialog
	{
		None,
		DeadCameraWait,
	}

	public enum ESingleGameRule
	{
		Annihilation,
		Defense,
		Demolition,
		Wave,
	}

	/// <summary>
	/// Clear-target counter of the single-game rules ("3 / 10", or a text such as a survival goal).
	/// </summary>
	public class CClearTargetInfo : MonoBehaviour
	{
		[SerializeField] private Text m_CountText = null;
		private int m_MaxCount = 0;

		public void SetCount(int i_Count, int i_MaxCount)
		{
			m_MaxCount = i_MaxCount;
			SetCurrentCount(i_Count);
		}

		public void SetCurrentCount(int i_Count)
		{
			SetText(i_Count + " / " + m_MaxCount);
		}

		public void SetText(string i_Text)
		{
			if (m_CountText != null) {
				m_CountText.text = i_Text;
			}
		}
	}

	/// <summary>
	/// Dialog shown while the dead player waits to respawn: why it died, the time left, and the
	/// button that shortens the wait.
	/// </summary>
	public class CRespawnWaitDialog : MonoBehaviour
	{
		public Button shorteningButton = null;
		public Text deathReasonText = null;
		public Text respawnTimeText = null;
	}

	// seconds a cut-in plays when its animation does not report its end (the count down: 5)
	private const float CutInDuration = 2.0f;
	private const float CountDownDuration = 5.0f;

	public static CUIInGameHud Current { get; private set; }

	[SerializeField] private CUIHudTop m_UITop = null;
	[SerializeField] private CClearTargetInfo m_UIClearTargetInfo = null;
	[SerializeField] private CInGameHudSubCanvas m_SubCanvas = null;
	[SerializeField] private CUIHudInformation m_UIInformation = null;
	[SerializeField] private CUIHudWeaponSelect m_UIWeaponSelect = null;
	[SerializeField] private GameObject m_GrenadeAlert = null;
	// the controls that the touches press (fire on the weapon button, its change and reload buttons, a weapon
	// list panel, the reload, skill and move buttons) and the rotate button that a finger turns the view on
	[SerializeField] private CUIHudWeaponButton m_UIWeaponButton = null;
	[SerializeField] private CUIHudWeaponList m_UIWeaponList = null;
	[SerializeField] private CUIHudReloadButton m_UIReloadButton = null;
	[SerializeField] private CUIHudSkillButton m_UISkillButton = null;
	[SerializeField] private CUIHudMoveButton m_UIMoveButton = null;
	[SerializeField] private CUIHudRotateButton m_UIRotateButton = null;
	[SerializeField] private Text m_CutInText = null;
	[SerializeField] private Animator m_CutInAnimator = null;

	public CRespawnWaitDialog m_RespawnWaitDialog = null;
	public Button m_UIChatButton = null;
	public GameObject outOfAmmoReticle = null;

	/// <summary>
	/// Set when the game may start before the start cut-in has ended.
	/// </summary>
	public bool m_bCanGameStart = false;

	private readonly CPlayerControlDevice_InGameHud m_PlayerControlDevice = new CPlayerControlDevice_InGameHud();
	// the finger that went down on the move button, and where (-1: none)
	private int m_MoveFingerId = -1;
	private Vector2 m_vMoveTouchStart = Vector2.zero;
	// how far (screen points) that finger goes before it moves the pawn
	private const float MoveDeadZone = 10f;

	private bool m_bCutInPlaying = false;
	private ECutInAnim m_eCutIn = ECutInAnim.GameStart;
	private float m_CutInEndTime = 0f;

	public CUIHudTop UITop { get { return m_UITop; } }
	public CClearTargetInfo UIClearTargetInfo { get { return m_UIClearTargetInfo; } }
	public CInGameHudSubCanvas SubCanvas { get { return m_SubCanvas; } }
	public CUIHudInformation UIInformation { get { return m_UIInformation; } }
	public CUIHudWeaponSelect UIWeaponSelect { get { return m_UIWeaponSelect; } }
	public APlayerControlDevice PlayerControlDevice { get { return m_PlayerControlDevice; } }
	public bool CanGameStart { get { return m_bCanGameStart; } }

	protected override void Awake()
	{
		base.Awake();
		Current = this;
	}

	protected virtual void OnDestroy()
	{
		if (Current == this) {
			Current = null;
		}
	}

	protected virtual void Update()
	{
		UpdateControls();
		UpdateTouchInput();
	}

	/// <summary>
	/// The controls follow the local player's pawn: shown while it lives, the weapon button showing its weapon
	/// (name, ammo), its reload button while the magazine can be refilled, its change button while another slot
	/// holds a weapon.
	/// </summary>
	private void UpdateControls()
	{
		var controller = CPlayerController.instance;
		CPlayerPawn pawn = (controller != null) ? controller.PlayerPawn : null;
		bool bAlive = pawn != null && pawn.AliveState == EAliveState.Alive;
		if (m_UIWeaponButton != null) {
			m_UIWeaponButton.SetButtonState(bAlive, false);
			if (bAlive) {
				m_UIWeaponButton.SetWeapon(pawn.CurrentWeapon);
				var ammo = pawn.CurrentWeapon as IUseAmmoWeapon;
				m_UIWeaponButton.SetReloadButtonState(ammo != null && ammo.CanReloadAmmo());
				m_UIWeaponButton.SetWeaponChangeButtonState(pawn.GetNextValidWeaponSlot(pawn.CurrentWeaponSlot, false) != pawn.CurrentWeaponSlot);
			}
		}
		if (m_UIWeaponList != null && m_UIWeaponList.IsVisible != bAlive) {
			m_UIWeaponList.SetButtonState(bAlive);
		}
		if (m_UIReloadButton != null && m_UIReloadButton.IsVisible != bAlive) {
			m_UIReloadButton.SetButtonState(bAlive);
		}
		if (m_UISkillButton != null) {
			m_UISkillButton.SetButtonState(bAlive);
		}
		if (m_UIMoveButton != null && m_UIMoveButton.GetButtonState() != bAlive) {
			m_UIMoveButton.SetButtonState(bAlive, false);
		}
	}

	/// <summary>
	/// The touches on the controls, as the control device's buttons: held on the weapon button fires, its
	/// change and reload buttons, a weapon list panel switches to its slot, the skill and move buttons on their
	/// release; a finger that went down on the move button holds the move buttons of the way it has gone, and one
	/// that went down on the rotate button turns the view by its move. The respawn buttons set their own.
	/// </summary>
	private void UpdateTouchInput()
	{
		CInputManager.ITouchInfo[] touches = System.Array.FindAll(CMonoSingleton<CInputManager>.Instance.TouchInfos, t => t.IsValid);
		if (m_UIMoveButton != null) {
			m_UIMoveButton.UpdateHitState(touches);
		}
		if (m_UISkillButton != null) {
			m_UISkillButton.UpdateHitState(touches);
		}
		var abOn = new bool[(int)APlayerControlDevice.EButton.RespawnShorteningGold];
		foreach (var touch in touches) {
			if (touch.eTouchPhase == TouchPhase.Began && m_UIMoveButton != null && m_UIMoveButton.GetButtonState() && Touches(m_UIMoveButton, touch.Pos)) {
				m_MoveFingerId = touch.FingerId;
				m_vMoveTouchStart = touch.Pos;
			}
			if (touch.eTouchPhase == TouchPhase.Began && m_UIRotateButton != null && Touches(m_UIRotateButton, touch.Pos)) {
				m_PlayerControlDevice.CameraMoveFingerId = touch.FingerId;
			}
			if (touch.FingerId == m_MoveFingerId) {
				Vector2 vGone = touch.Pos - m_vMoveTouchStart;
				abOn[(int)APlayerControlDevice.EButton.MoveF] |= MoveDeadZone < vGone.y;
				abOn[(int)APlayerControlDevice.EButton.MoveB] |= vGone.y < -MoveDeadZone;
				abOn[(int)APlayerControlDevice.EButton.MoveR] |= MoveDeadZone < vGone.x;
				abOn[(int)APlayerControlDevice.EButton.MoveL] |= vGone.x < -MoveDeadZone;
			}
			if (m_UIMoveButton != null && m_UIMoveButton.CheckHitPanel(touch)) {
				abOn[(int)APlayerControlDevice.EButton.MoveF] = true;
			}
			if (m_UISkillButton != null && m_UISkillButton.CheckHitPanel(touch)) {
				abOn[(int)APlayerControlDevice.EButton.DoClassAction] = true;
			}
			if (m_UIReloadButton != null && m_UIReloadButton.CheckHitPanel(touch.Pos)) {
				abOn[(int)APlayerControlDevice.EButton.Reload] = true;
			}
			if (m_UIWeaponList != null) {
				int slot = m_UIWeaponList.GetPanelWeaponSlot(m_UIWeaponList.CheckHitPanel(touch.Pos));
				if (slot >= 0) {
					abOn[(int)APlayerControlDevice.EButton.SwitchToWeapon0 + slot] = true;
				}
			}
			if (m_UIWeaponButton != null && m_UIWeaponButton.IsVisible) {
				switch (m_UIWeaponButton.CheckHitPanel(touch.Pos)) {
				case CUIHudWeaponButton.EPanel.WeaponChangeButton:
					abOn[(int)APlayerControlDevice.EButton.ChangeWeapon] = true;
					break;
				case CUIHudWeaponButton.EPanel.ReloadButton:
					abOn[(int)APlayerControlDevice.EButton.Reload] = true;
					break;
				default:
					if (Touches(m_UIWeaponButton, touch.Pos)) {
						abOn[(int)APlayerControlDevice.EButton.Fire] = true;
					}
					break;
				}
			}
		}
		for (int i = 0; i < abOn.Length; i++) {
			m_PlayerControlDevice.SetButtonTouch((APlayerControlDevice.EButton)i, abOn[i]);
		}
		// a lifted finger leaves its control
		if (!System.Array.Exists(touches, t => t.FingerId == m_MoveFingerId && t.eTouchPhase != TouchPhase.Ended)) {
			m_MoveFingerId = -1;
		}
		CInputManager.ITouchInfo turn = System.Array.Find(touches, t => t.FingerId == m_PlayerControlDevice.CameraMoveFingerId);
		m_PlayerControlDevice.CameraMoveTouchDelta = (turn != null) ? turn.NormalizedPosDelta : Vector2.zero;
		if (turn == null || turn.eTouchPhase == TouchPhase.Ended) {
			m_PlayerControlDevice.CameraMoveFingerId = -1;
		}
	}

	private static bool Touches(Component i_Control, Vector2 i_vScreenPos)
	{
		var canvas = i_Control.GetComponentInParent<Canvas>();
		return RectTransformUtility.RectangleContainsScreenPoint(i_Control.transform as RectTransform, i_vScreenPos, (canvas != null) ? canvas.worldCamera : null);
	}

	#region Cut-in
	/// <summary>
	/// Starts a cut-in (replacing one that plays); false when it cannot be shown.
	/// </summary>
	public bool PlayCutInAnimation(ECutInAnim i_eAnim)
	{
		m_bCutInPlaying = true;
		m_eCutIn = i_eAnim;
		m_CutInEndTime = Time.time + ((i_eAnim == ECutInAnim.CountDown) ? CountDownDuration : CutInDuration);
		if (m_CutInAnimator != null) {
			m_CutInAnimator.gameObject.SetActive(true);
			m_CutInAnimator.Play(i_eAnim.ToString());
		}
		return true;
	}

	public bool IsCutInAnimationEnded(ECutInAnim i_eAnim)
	{
		if (!m_bCutInPlaying || m_eCutIn != i_eAnim) {
			return true;
		}
		if (m_CutInEndTime <= Time.time) {
			m_bCutInPlaying = false;
		}
		return !m_bCutInPlaying;
	}

	public void StopCutInAnimation(ECutInAnim i_eAnim)
	{
		if (m_bCutInPlaying && m_eCutIn == i_eAnim) {
			m_bCutInPlaying = false;
			if (m_CutInAnimator != null) {
				m_CutInAnimator.gameObject.SetActive(false);
			}
		}
	}

	public void SetCutInAnimText(string i_Text)
	{
		if (m_CutInText != null) {
			m_CutInText.text = i_Text;
		}
	}

	/// <summary>
	/// Events of the HUD animations (CHudAnimBehaviour): "CutInEnd" ends the cut-in that plays,
	/// "CanGameStart" lets the game start.
	/// </summary>
	public void OnAnimatorStateEnter(Animator i_Animator, AnimatorStateInfo i_StateInfo, int i_LayerIndex, string i_Param)
	{
		switch (i_Param) {
		case "CutInEnd":
			m_bCutInPlaying = false;
			break;
		case "CanGameStart":
			m_bCanGameStart = true;
			break;
		}
	}
	#endregion

	/// <summary>
	/// Sets the HUD up for a single-game rule: the start cut-in text and the clear-target counter
	/// (Defense has no target to count).
	/// </summary>
	public void SetupUI_WithSingleGameRule(ESingleGameRule i_eRule, string i_ReadyGoText)
	{
		SetCutInAnimText(i_ReadyGoText);
		if (m_UIClearTargetInfo != null) {
			m_UIClearTargetInfo.gameObject.SetActive(i_eRule != ESingleGameRule.Defense);
		}
	}

	public void ShowDialog(EDialog i_eDialog)
	{
		if (m_RespawnWaitDialog != null) {
			m_RespawnWaitDialog.gameObject.SetActive(i_eDialog == EDialog.DeadCameraWait);
		}
	}

	public void SetRespawnDeathReasonText(string i_Text)
	{
		if (m_RespawnWaitDialog != null && m_RespawnWaitDialog.deathReasonText != null) {
			m_RespawnWaitDialog.deathReasonText.text = i_Text;
		}
	}

	public void ClearRespawnTime()
	{
		if (m_RespawnWaitDialog != null && m_RespawnWaitDialog.respawnTimeText != null) {
			m_RespawnWaitDialog.respawnTimeText.text = string.Empty;
		}
	}

	public void ShowGrenadeAlert(bool i_bShow)
	{
		if (m_GrenadeAlert != null) {
			m_GrenadeAlert.SetActive(i_bShow);
		}
	}

	/// <summary>
	/// Back to the idle look: no alert, no out-of-ammo reticle, no information message.
	/// </summary>
	public void StartMode_Idle()
	{
		ShowGrenadeAlert(false);
		if (outOfAmmoReticle != null) {
			outOfAmmoReticle.SetActive(false);
		}
		if (m_UIInformation != null) {
			m_UIInformation.ClearMessage();
		}
	}
}
