/*
 * Drives a power source placed on the field. SetPower and SetPowerOnDurationValue set state
 * locally and/or through an RPC to the chosen network targets, and Update compares that state with
 * the previous frame's. On a power change it resets the on-time counter and switches the material.
 * On an "active" change (powered and not dead) it starts or stops the looping work effect and
 * sound. The previous power state starts at -1, so the first Update always applies either the on
 * or the off look.
 */
using UnityEngine;

public class CBatteryUnit : CFieldObject
{
	public static readonly string AudioClipHash_PowerOn = "PowerOn";

	public static readonly string AudioClipHash_AtWork = "AtWork";

	public static readonly string AudioClipHash_PowerOff = "PowerOff";

	public static readonly int FxHash_AtWork = CEffectController.EffectNameToHash("AtWork");

	/// <summary>
	/// Written only by RPC_SetPower; Update reads it each frame to find power transitions.
	/// </summary>
	private bool m_bPowerOn;

	/// <summary>
	/// -1 until the first Update, then 0 (off) or 1 (on) as seen at the end of the previous frame.
	/// </summary>
	private int m_LastPowerOnState = -1;

	/// <summary>
	/// Seconds the unit has stayed on, counted from the frame after it switched on.
	/// </summary>
	private float m_PowerOnDuration;

	/// <summary>
	/// Starts true so the first Update sees the unit as previously inactive and calls OnActive if
	/// it is already on and alive.
	/// </summary>
	private bool m_bIsDeadCache = true;

	private GameObject m_AtWorkEffect;

	public bool IsPowerOn
	{
		get
		{
			return m_bPowerOn;
		}
	}

	public float PowerOnDuration
	{
		get
		{
			return m_PowerOnDuration;
		}
	}

	/// <summary>
	/// Calls the handler directly when the local client is among the targets. It also broadcasts
	/// when the object has a network ID and the target set is not empty. An unnetworked object
	/// (NetworkID -1) changes only locally.
	/// </summary>
	public void SetPower(ENetTargets i_eNetTargets, bool i_bOn)
	{
		if (CNetworkManager.IsLocalTarget(i_eNetTargets))
		{
			RPC_SetPower(i_bOn);
		}
		if (NetworkID != -1 && i_eNetTargets != 0)
		{
			NetworkView.RPC("RPC_SetPower", i_eNetTargets, true, i_bOn);
		}
	}

	[PunRPC]
	[RPC]
	protected void RPC_SetPower(bool i_bOn)
	{
		m_bPowerOn = i_bOn;
	}

	/// <summary>
	/// Follows the same local-then-RPC pattern as SetPower, so a remote peer can overwrite the
	/// locally accumulated duration.
	/// </summary>
	public void SetPowerOnDurationValue(ENetTargets i_eNetTargets, float i_Time)
	{
		if (CNetworkManager.IsLocalTarget(i_eNetTargets))
		{
			RPC_SetPowerOnDurationValue(i_Time);
		}
		if (NetworkID != -1 && i_eNetTargets != 0)
		{
			NetworkView.RPC("RPC_SetPowerOnDurationValue", i_eNetTargets, true, i_Time);
		}
	}

	[PunRPC]
	[RPC]
	protected void RPC_SetPowerOnDurationValue(float i_Time)
	{
		m_PowerOnDuration = i_Time;
	}

	/// <summary>
	/// Any running effect is destroyed first, so repeated calls never leave two instances; passing
	/// false only clears it.
	/// </summary>
	private void ShowAtWorkEffect(bool i_bShow)
	{
		if (m_AtWorkEffect != null)
		{
			Object.Destroy(m_AtWorkEffect);
			m_AtWorkEffect = null;
		}
		if (!i_bShow)
		{
			return;
		}
		if (EffectController != null)
		{
			m_AtWorkEffect = EffectController.Play(FxHash_AtWork, false, 1f, 0);
		}
	}

	protected void OnPowerOn()
	{
		m_PowerOnDuration = 0f;
		SetMaterialPowerSwitchValue(PowerOnSwitchValue);
	}

	protected void OnPowerOff()
	{
		m_PowerOnDuration = 0f;
		SetMaterialPowerSwitchValue(PowerOffSwitchValue);
	}

	/// <summary>
	/// Loops the AtWork cue on audio slot 0.
	/// </summary>
	protected void OnActive()
	{
		ShowAtWorkEffect(true);
		if (AudioController != null)
		{
			AudioController.PlaySlot(0, AudioController.GetCueId(AudioClipHash_AtWork), 1f, true);
		}
	}

	/// <summary>
	/// Plays the PowerOff cue on the same slot 0 that held the AtWork loop.
	/// </summary>
	protected void OnInactive()
	{
		ShowAtWorkEffect(false);
		if (AudioController != null)
		{
			AudioController.PlaySlot(0, AudioController.GetCueId(AudioClipHash_PowerOff), 1f, true);
		}
	}

	protected override void OnSetTeamId(int i_OldTeamId)
	{
		SetMaterialTeamColor(GetLocalTeamColor(base.TeamId));
	}

	protected override void Awake()
	{
		base.Awake();
		SetMaterialTeamColor(GetLocalTeamColor(base.TeamId));
	}

	protected override void Update()
	{
		base.Update();
		// A state of -1 lets the first frame fall into whichever of these two branches matches the
		// current power.
		if ((m_LastPowerOnState < 0 || m_LastPowerOnState == 0) && m_bPowerOn)
		{
			OnPowerOn();
		}
		else if ((m_LastPowerOnState < 0 || m_LastPowerOnState == 1) && !m_bPowerOn)
		{
			OnPowerOff();
		}
		else if (m_LastPowerOnState == 1 && m_bPowerOn)
		{
			m_PowerOnDuration += Time.deltaTime;
		}
		// Both flags use the previous frame's power and dead state. For example, if the unit was
		// on and alive last frame and dies this frame, wasActive is true, isActive is false, and
		// OnInactive fires.
		bool bIsDeadCache = m_bIsDeadCache;
		m_bIsDeadCache = AliveState == EAliveState.Dead;
		bool wasActive = m_LastPowerOnState == 1 && !bIsDeadCache;
		bool isActive = m_bPowerOn && !m_bIsDeadCache;
		if (!wasActive && isActive)
		{
			OnActive();
		}
		else if (wasActive && !isActive)
		{
			OnInactive();
		}
		// Stored last, so the checks above always compare against the previous frame.
		m_LastPowerOnState = ((!m_bPowerOn) ? 0 : 1);
	}
}
