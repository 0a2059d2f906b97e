/*
 * Base for field objects that use linked supply boxes. Boxes with the same ObjectAttr that pass
 * IsAffectedBy are gathered once, after Awake has created the list. Each Update, CheckStateChange
 * sets "active" purely from being alive and toggles the work effect. The resupply flag is then
 * recomputed, and an empty virtual hook runs on each rising or falling edge. Unlike the
 * battery-dependent variant, no power is needed here.
 */
using System.Collections.Generic;
using UnityEngine;

public class CDependOnSupplyBoxFieldObject : CFieldObject, IDependOnSupplyBoxFieldObject
{
	public static readonly string AudioClipHash_AtWork = "AtWork";

	public static readonly int FxHash_AtWork = CEffectController.EffectNameToHash("AtWork");

	private List<CSupplyBoxUnit> m_ConnectedSupplyBoxes;

	/// <summary>
	/// Cached so Update can detect edges; the first frame with a usable box fires
	/// OnAvailableResupply because this starts false.
	/// </summary>
	private bool m_bCanResupplyAmmo;

	/// <summary>
	/// True exactly when alive as of the last CheckStateChange.
	/// </summary>
	protected bool m_bIsActive;

	private GameObject m_AtWorkEffect;

	public List<CSupplyBoxUnit> ConnectedSupplyBoxes
	{
		get
		{
			return m_ConnectedSupplyBoxes;
		}
	}

	public bool CanResupplyAmmo
	{
		get
		{
			return m_bCanResupplyAmmo;
		}
	}

	public bool IsActive
	{
		get
		{
			return m_bIsActive;
		}
	}

	public override void ResolveFieldObjectDependencies(CFieldGrid i_Field, CFieldObject[] i_aObjects)
	{
		base.ResolveFieldObjectDependencies(i_Field, i_aObjects);
		foreach (CFieldObject cFieldObject in i_aObjects)
		{
			if (cFieldObject != this)
			{
				if (!(cFieldObject is CSupplyBoxUnit))
				{
					continue;
				}
				if (cFieldObject.ObjectAttr == base.ObjectAttr && IsAffectedBy(cFieldObject))
				{
					m_ConnectedSupplyBoxes.Add(cFieldObject as CSupplyBoxUnit);
				}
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
	/// Needs this object alive and at least one linked, active box on the same team, or any active
	/// box when there is no current AGameInfo.
	/// </summary>
	protected virtual bool CheckCanResupplyAmmo()
	{
		if (base.AliveState != EAliveState.Alive)
		{
			return false;
		}
		foreach (CSupplyBoxUnit connectedSupplyBox in m_ConnectedSupplyBoxes)
		{
			if ((bool)AGameInfo.Current && !AGameInfo.Current.IsSameTeam(connectedSupplyBox.TeamId, base.TeamId))
			{
				continue;
			}
			if (connectedSupplyBox.IsActive)
			{
				return true;
			}
		}
		return false;
	}

	protected virtual void OnAvailableResupply()
	{
	}

	protected virtual void OnUnavailableResupply()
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
	/// Since this starts false, the first Update of a living object calls OnActive and shows the
	/// effect.
	/// </summary>
	protected virtual void CheckStateChange()
	{
		bool bIsActive = m_bIsActive;
		m_bIsActive = base.AliveState == EAliveState.Alive;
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
		m_ConnectedSupplyBoxes = new List<CSupplyBoxUnit>();
	}

	/// <summary>
	/// Active state is settled before resupply so hooks see this frame's values.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		CheckStateChange();
		bool bCanResupplyAmmo = m_bCanResupplyAmmo;
		m_bCanResupplyAmmo = CheckCanResupplyAmmo();
		if (!bCanResupplyAmmo && m_bCanResupplyAmmo)
		{
			OnAvailableResupply();
		}
		else if (bCanResupplyAmmo && !m_bCanResupplyAmmo)
		{
			OnUnavailableResupply();
		}
	}
}
