/*
 * Headquarters field object whose maximum health is read from the game rules and whose damage can
 * use up several full health bars in one hit. TakeDamage_Impl asks the current game info whether a
 * hit counts and computes remaining health and a death count. On the server it then writes health
 * and calls Die, which reaches Die_Impl to notify the controller, then OnDie, and finally the game
 * info's Killed.
 */
using UnityEngine;


public class CHeadquartersUnit
: CFieldObject
{
	// Members.
	public 
	static readonly		string			AudioClipHash_Explode				= "Explode";

	public				override float	MaxHealth
	{
		get
		{
			if( AGameInfo.Current != null && AGameInfo.Current.GRI != null )
			{
				return AGameInfo.Current.GRI.GRD.GameRuleData.HQMaxHealth;
			}
			return base.MaxHealth;
		}
	}

	protected			override void	TakeDamage_Impl(ref SDamageInfo i_Info)
	{
		if( AliveState != EAliveState.Alive ) return;

		var gameInfo = AGameInfo.Current;
		var damageLevel = (gameInfo==null) ? ETakeDamageLevel.EnableButNoDamage : gameInfo.CheckTakeDamageLevel(this, ref i_Info);
		if( damageLevel == ETakeDamageLevel.Disable ) return;

		var takeDamageInfo = new SDamageInfo()
		{
			instigator		= i_Info.instigator,
			instigatorPawn	= i_Info.instigatorPawn,
			damageCauser	= i_Info.damageCauser,
			weaponId		= i_Info.weaponId,
			eDamageAttrs	= i_Info.eDamageAttrs,
			damage			= i_Info.damage,
			duration		= i_Info.duration,
			vPosition		= i_Info.vPosition,
			vNormal			= i_Info.vNormal,
			vMomentum		= i_Info.vMomentum,
		};
		int dieCount = 0;
		float life = Health;
		if( damageLevel != ETakeDamageLevel.EnableButNoDamage )
		{
			life -= i_Info.damage;
			// Each wrap refills one full bar and counts a death; e.g. health 100, max 100, damage
			// 250 gives -150, then -50, then 50 with dieCount 2, which is stored in duration.
			while( life <= 0.0f )
			{
				life += this.MaxHealth;
				++dieCount;
			}
			takeDamageInfo.duration = dieCount;
		}

		// Only the server changes health and triggers Die; clients only report the hit to game
		// info.
		if( CMonoSingleton<CNetworkManager>.Instance.IsServer )
		{
			if( damageLevel != ETakeDamageLevel.EnableButNoDamage )
			{
				SetHealth(ENetTargets.All, life);
				gameInfo.Damaged(this, ref takeDamageInfo);
				if( 0 < dieCount )
				{
					Die(ENetTargets.All, ref takeDamageInfo);
				}
			}
		}
		else
		{
			if( damageLevel != ETakeDamageLevel.EnableButNoDamage && gameInfo != null )
			{
				gameInfo.Damaged(this, ref takeDamageInfo);
			}
		}

		// The controller and OnTakeDamage get the caller's original info, not the copy carrying
		// the death count.
		if( PawnController != null )
		{
			PawnController.OnPawnTakeDamage(ref i_Info);
		}
		OnTakeDamage(ref i_Info);
	}

	protected			override void	OnChangeDestroyLevel(int i_NewLevel, int i_PrevLevel)
	{
		// The explosion plays on reaching the level just below the maximum, e.g. level 2 when
		// MaxDestroyLevel is 3.
		if( i_NewLevel == (this.MaxDestroyLevel-1) )
		{
			if( this.AudioController != null )
			{
				this.AudioController.Play(AudioClipHash_Explode, 1.0f, false);
			}
		}
	}

	protected			override void	Die_Impl(ref SDamageInfo i_Info)
	{
		if( PawnController != null )
		{
			PawnController.OnPawnDie(ref i_Info);
		}
		OnDie(ref i_Info);
		var gameInfo = AGameInfo.Current;
		if( gameInfo != null )
		{
			gameInfo.Killed(this, ref i_Info);
		}
	}
}
