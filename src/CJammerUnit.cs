/*
 * Jammer field object that, once the match has started, watches its alive state each frame. On
 * each transition it switches its material power value and shows or removes a team-colored range
 * effect. IsJammerAffected answers whether a live enemy pawn that is not a field object stands on
 * a grid cell the jammer covers.
 */
using UnityEngine;


public class CJammerUnit
:	CFieldObject
{
	public static readonly	int				FxHash_Range			= CEffectController.EffectNameToHash("Range");

	//
	private					CEffectRange	m_RangeEffect			= null;

	//
	protected				bool			m_bMatchStarted			= false;
	protected				bool			m_bIsAliveBak			= false;


	/// <summary>
	/// Any existing effect is destroyed first, so repeated calls never stack effects; a spawned
	/// effect object without CEffectRange is destroyed rather than kept.
	/// </summary>
	private					void	ShowRangeEffect(bool i_bShow)
	{
		if( m_RangeEffect != null )
		{
			Object.Destroy(m_RangeEffect.gameObject);
			m_RangeEffect = null;
		}
		if(i_bShow == false ) return;

		if( this.EffectController != null )
		{
			var obj = this.EffectController.Play(FxHash_Range, false);
			m_RangeEffect = (obj==null) ? null : obj.GetComponent<CEffectRange>();
			if( m_RangeEffect != null )
			{
				m_RangeEffect.Range = CurrentPerfParams.EffectSizeParamX;
				m_RangeEffect.SetTeamId( this.TeamId );
			}
			else
			{
				if( obj != null )
				{
					Object.Destroy(obj.gameObject);
				}
			}
		}
	}

	public					bool	IsJammerAffected(APawn i_Pawn)
	{
		if( i_Pawn == null ) return false;
		if( this.AliveState != EAliveState.Alive ) return false;
		if( i_Pawn is CFieldObject ) return false;
		if( i_Pawn.AliveState != EAliveState.Alive ) return false;

		var gameInfo = this.GameInfoBase;
		if( gameInfo.IsSameTeam(i_Pawn.TeamId, this.TeamId) ) return false;

		var grid = gameInfo.FieldGrid;

		SIVectorXZ location;
		// Pawns whose position maps to no grid cell are never affected.
		if( grid.PositionToGridLocation(i_Pawn.transform.position, CFieldGrid.ECoordSpace.World, out location) == false )
		{
			return false;
		}

		if( IsAffectedLocation(location) == false ) return false;
		return true;
	}

	public override void	OnMatchStart()
	{
		base.OnMatchStart();

		m_bMatchStarted = true;
	}

	protected				void	OnAlive()
	{
		SetMaterialPowerSwitchValue(PowerOnSwitchValue);
		ShowRangeEffect(true);
	}

	protected				void	OnNonAlive()
	{
		SetMaterialPowerSwitchValue(PowerOffSwitchValue);
		ShowRangeEffect(false);
	}

	protected				void	CheckStateChange()
	{
		// m_bIsAliveBak starts false, so the first frame after match start with the jammer alive
		// runs OnAlive.
		if( m_bMatchStarted == false ) return;

		var bNonAliveBak = m_bIsAliveBak;
		m_bIsAliveBak = (this.AliveState == EAliveState.Alive);

		if( bNonAliveBak == false && m_bIsAliveBak == true )
		{
			OnAlive();
		}
		else
		if( bNonAliveBak == true && m_bIsAliveBak == false )
		{
			OnNonAlive();
		}
	}

	protected override void Update()
	{
		base.Update();

		CheckStateChange();
	}
}
