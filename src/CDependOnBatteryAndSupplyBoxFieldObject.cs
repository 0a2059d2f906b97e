/*
 * Extends the battery-dependent object so it also tracks supply boxes. Ammo resupply is possible
 * only while it is alive, powered and linked to an active same-team supply box. Update runs the
 * battery state checks first through base.Update, then recomputes the resupply flag and calls an
 * empty virtual hook on each rising or falling edge.
 */
using System.Collections.Generic;

public class CDependOnBatteryAndSupplyBoxFieldObject : CDependOnBatteryFieldObject, IDependOnSupplyBoxFieldObject
{
	private List<CSupplyBoxUnit> m_ConnectedSupplyBoxes;

	private bool m_bCanResupplyAmmo;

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

	/// <summary>
	/// Must run after Awake, which creates the list. Only supply boxes with the same ObjectAttr
	/// that pass IsAffectedBy are kept, and a box listed twice in i_aObjects is added twice.
	/// </summary>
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

	/// <summary>
	/// IsPowerSupplyOn was already refreshed this frame by base.Update. When AGameInfo.Current is
	/// absent, the team filter is skipped and any active box counts.
	/// </summary>
	protected virtual bool CheckCanResupplyAmmo()
	{
		if (base.AliveState != EAliveState.Alive || !IsPowerSupplyOn)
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

	protected override void Awake()
	{
		base.Awake();
		m_ConnectedSupplyBoxes = new List<CSupplyBoxUnit>();
	}

	protected override void Update()
	{
		base.Update();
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
