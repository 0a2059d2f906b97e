/*
 * Base for field objects that work only while a linked battery supplies power.
 * ResolveFieldObjectDependencies collects the batteries that pass IsAffectedBy. Each Update,
 * CheckStateChange polls them, keeps two flags (powered; powered and alive) and calls virtual
 * hooks on each edge. The "active" edge shows or hides the work effect. Awake must run before
 * dependency resolution, since it creates the battery list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CDependOnBatteryFieldObject : CFieldObject, IDependOnBatteryFieldObject
{
	public static readonly string AudioClipHash_AtWork = "AtWork";

	public static readonly int FxHash_AtWork = CEffectController.EffectNameToHash("AtWork");

	private List<CBatteryUnit> m_ConnectedBatteries;

	/// <summary>
	/// Protected so subclasses can read it; it is rewritten every frame by CheckStateChange.
	/// </summary>
	protected bool m_bPowerSupplyOn;

	protected bool m_bIsActive;

	private GameObject m_AtWorkEffect;

	public List<CBatteryUnit> ConnectedBatteries
	{
		get
		{
			return m_ConnectedBatteries;
		}
	}

	public virtual bool IsPowerSupplyOn
	{
		get
		{
			return m_bPowerSupplyOn;
		}
	}

	public bool IsActive
	{
		get
		{
			return m_bIsActive;
		}
	}

	/// <summary>
	/// Batteries are accepted regardless of ObjectAttr, unlike the supply-box links in related
	/// classes.
	/// </summary>
	public override void ResolveFieldObjectDependencies(CFieldGrid i_Field, CFieldObject[] i_aObjects)
	{
		base.ResolveFieldObjectDependencies(i_Field, i_aObjects);
		foreach (CFieldObject cFieldObject in i_aObjects)
		{
			if (cFieldObject != this && cFieldObject is CBatteryUnit && IsAffectedBy(cFieldObject))
			{
				m_ConnectedBatteries.Add(cFieldObject as CBatteryUnit);
			}
		}
	}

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

	/// <summary>
	/// The first same-team battery that is alive and switched on is enough. Without a current
	/// AGameInfo, team is ignored and an empty list means no power.
	/// </summary>
	protected virtual bool CheckPowerSupplyOn()
	{
		foreach (CBatteryUnit connectedBattery in m_ConnectedBatteries)
		{
			if ((bool)AGameInfo.Current && !AGameInfo.Current.IsSameTeam(connectedBattery.TeamId, base.TeamId))
			{
				continue;
			}
			if (connectedBattery.AliveState == EAliveState.Alive && connectedBattery.IsPowerOn)
			{
				return true;
			}
		}
		return false;
	}

	protected virtual void OnPowerSupplyOn()
	{
	}

	protected virtual void OnPowerSupplyOff()
	{
	}

	protected virtual void OnActive()
	{
		ShowAtWorkEffect(true);
	}

	protected virtual void OnInactive()
	{
		ShowAtWorkEffect(false);
	}

	/// <summary>
	/// Power hooks fire before active hooks in the same frame. Example: while alive, a battery
	/// turns on, so OnPowerSupplyOn and then OnActive both run this frame. If this object dies
	/// while powered, only OnInactive runs.
	/// </summary>
	protected virtual void CheckStateChange()
	{
		bool bPowerSupplyOn = m_bPowerSupplyOn;
		m_bPowerSupplyOn = CheckPowerSupplyOn();
		bool bIsActive = m_bIsActive;
		m_bIsActive = m_bPowerSupplyOn && base.AliveState == EAliveState.Alive;
		if (!bPowerSupplyOn && m_bPowerSupplyOn)
		{
			OnPowerSupplyOn();
		}
		else if (bPowerSupplyOn && !m_bPowerSupplyOn)
		{
			OnPowerSupplyOff();
		}
		if (!bIsActive && m_bIsActive)
		{
			OnActive();
		}
		else if (bIsActive && !m_bIsActive)
		{
			OnInactive();
		}
	}

	protected override void Awake()
	{
		base.Awake();
		m_ConnectedBatteries = new List<CBatteryUnit>();
	}

	protected override void Update()
	{
		base.Update();
		CheckStateChange();
	}
}
