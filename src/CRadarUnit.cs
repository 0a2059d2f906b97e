/*
 * Radar field object that, once the match has started, tracks whether it is alive. On each change
 * it switches its material power value and creates or removes a team-tagged range effect.
 * IsRadarAffected reports whether an alive allied pawn stands on a grid cell the radar affects,
 * and hands back one shared set of fixed effect values.
 */
using UnityEngine;
using System;

/// <summary>
/// レーダー
/// </summary>
public class CRadarUnit : CFieldObject
{
	//--------------------------------------------------
	#region クラス定義
	//==================================================
	public interface IEffectParam
	{
		/// <summary>
		/// Values handed to pawns inside the radar's range.
		/// </summary>
		float	FieldObjRangeExpand				{ get; } //索敵される時にレーダ効果範囲を広げる幅
		float   PawnWeaponBallisticAngleRate	{ get; } //射撃可能バレットの広さ
		bool    PawnWeaponAttenuationDisable	{ get; } //射撃可能バレットの攻撃力減衰を発生させない
	}
	/// <summary>
	/// Every property returns a constant: range expansion 5, ballistic angle rate 0.05, and
	/// attenuation disabled true.
	/// </summary>
	public struct CEffectParam : IEffectParam
	{
		public float FieldObjRangeExpand{
			get{
				return 5f;
			}
		}
		public float PawnWeaponBallisticAngleRate{
			get{
				return 0.05f;
			}
		}
		public bool PawnWeaponAttenuationDisable{
			get{
				return true;
			}
		}
	}
	#endregion
	//--------------------------------------------------
	#region フィールド定義
	//==================================================
	private CEffectRange	m_RangeEffect		= null;
	
	/// <summary>
	/// One shared instance is returned by every successful IsRadarAffected call.
	/// </summary>
	private static readonly CEffectParam s_EffectParam	 = new CEffectParam();
	
	public static readonly int FxHash_Range	= CEffectController.EffectNameToHash("Range");
	
	/// <summary>
	/// Set by OnMatchStart. Until then CheckStateChange does nothing.
	/// </summary>
	protected bool m_bMatchStarted = false;
	/// <summary>
	/// Alive state seen on the previous Update, used to detect transitions.
	/// </summary>
	protected bool m_bIsAliveBak   = false;
	#endregion
	//--------------------------------------------------
	#region コンストラクタ定義
	//==================================================
	public CRadarUnit(){}
	#endregion
	//--------------------------------------------------
	#region メソッド定義
	//==================================================
	private void ShowRangeEffect( bool i_bShow)
	{
		// Any existing effect is destroyed first, so repeated calls never stack effects. Passing
		// false only removes it.
		if(null != m_RangeEffect){
			UnityEngine.Object.Destroy(m_RangeEffect.gameObject);
			m_RangeEffect = null;
		}
		if(false == i_bShow){ return; }
		if(null != EffectController)
		{
			GameObject playedEffectObject = EffectController.Play(FxHash_Range, false, 1f, 0);
			m_RangeEffect = (playedEffectObject != null) ? playedEffectObject.GetComponent<CEffectRange>() : null;
			if(null != m_RangeEffect){
				// The effect's radius is taken from EffectSizeParamX of the current perf params.
				m_RangeEffect.Range = CurrentPerfParams.EffectSizeParamX;
				m_RangeEffect.SetTeamId(TeamId);
			}
			else if(playedEffectObject != null){
				//Range Effectに分類されているエフェクトのプレハブに必ずm_RangeEffectがアタッチされている必要あり
				UnityEngine.Object.Destroy(playedEffectObject);
			}
		}
	}
	/// <summary>
	/// Range Effect内に、Pawnが存在するか
	/// </summary>
	/// <param name="i_Pawn">Pawn</param>
	/// <param name="o_Param">Effect parameter</param>
	public bool IsRadarAffected(APawn i_Pawn, out IEffectParam o_Param)
	{
		// o_Param stays null on every path that returns false.
		o_Param = null;
		if(null == i_Pawn															){ return false; }
		if(AliveState != EAliveState.Alive)											{ return false; }
		if(i_Pawn.AliveState != EAliveState.Alive)									{ return false; }
		
		CGameInfoBase gameInfoBase = GameInfoBase;
		// Only pawns on the same team as the radar are affected.
		if(false == gameInfoBase.IsSameTeam(i_Pawn.TeamId, TeamId))					{ return false; }
		
		CFieldGrid fieldGrid = gameInfoBase.FieldGrid;
		SIVectorXZ targetGridLocation;
		// A pawn whose position falls outside the field grid is never affected.
		if(false == fieldGrid.PositionToGridLocation(i_Pawn.transform.position, CFieldGrid.ECoordSpace.World, out targetGridLocation)){ return false; }
		if(false == IsAffectedLocation(targetGridLocation))							{ return false; }
		
		o_Param = s_EffectParam;
		return true;
	}
	#endregion
	//--------------------------------------------------
	#region フィールドオブジェクトの挙動クラス向けマッチ状態コールバック
	//==================================================
	public override void OnMatchStart()
	{
		base.OnMatchStart();
		m_bMatchStarted = true;
	}
	#endregion
	//--------------------------------------------------
	#region 継承クラスが必要に応じて実装する仮想関数定義
	//==================================================
	protected void OnAlive()
	{
		SetMaterialPowerSwitchValue(PowerOnSwitchValue);
		ShowRangeEffect(true);
	}
	protected void OnNonAlive()
	{
		SetMaterialPowerSwitchValue(PowerOffSwitchValue);
		ShowRangeEffect(false);
	}
	protected void CheckStateChange()
	{
		// The stored state starts false, so the first check after match start on an alive radar
		// fires OnAlive.
		if(false == m_bMatchStarted) return;
		bool bIsAliveBak = m_bIsAliveBak;
		m_bIsAliveBak = (AliveState == EAliveState.Alive);
		// Only transitions call handlers. A state that stays the same does nothing.
		if	   ((false == bIsAliveBak) &&  m_bIsAliveBak){ OnAlive   (); }
		else if(    bIsAliveBak  && (false == m_bIsAliveBak)){ OnNonAlive(); }
	}
	/// <summary>
	/// 毎フレーム呼ばれる
	/// </summary>
	protected override void Update()
	{
		base.Update();
		
		CheckStateChange();
	}
	#endregion
}
