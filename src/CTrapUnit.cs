// System
using System;
using System.Collections;
using System.Collections.Generic;

// Unity
using UnityEngine;

/// <summary>
/// Field object that polls for enemy battle-field pawns on its affected grid cells. When it finds
/// one, it stuns all current victims and then kills itself with MaxHealth damage.
/// </summary>
public class CTrapUnit : CFieldObject
{
  //===============================
  // Public  
  //===============================
	//-------------------------------
  // Public Variable  
	//-------------------------------  

  //===============================
  // Public Method
  //===============================  
  public static readonly string AudioClipHash_Activate = "Activate";
  
  // Attr  
  [SerializeField] float m_StunDuration; // Stun Duration
  [SerializeField] float m_ActivateDelayTime; // 발동 딜레이 시간.
  //===============================
  // -
  //===============================
  // 발동된 사태.
  bool m_bActivated;
  	
	/// <summary>
	/// Accepts only living, non-allied pawns that are not field objects and whose position maps to
	/// an affected grid location.
	/// </summary>
	bool IsTargetPawn(APawn i_Pawn)
  {
    if(i_Pawn == null)
      return false;
    
    // 일단 대상이 f->player/ ai만.
    if((i_Pawn as CFieldObject) != null)
      return false;
      
    CGameInfoBase gameInfo = GameInfoBase;
    // 살아 있는 상태가 아니면
    if(i_Pawn.AliveState != EAliveState.Alive)
      return false;

    // 아군인 경우
    if(gameInfo.IsSameTeam(i_Pawn.TeamId, TeamId))
      return false;
    
    // 위치가 범위 안이 아니면
    CFieldGrid FieldGrid = gameInfo.FieldGrid;
    SIVectorXZ pos;
    if(!FieldGrid.PositionToGridLocation(i_Pawn.transform.position, CFieldGrid.ECoordSpace.World, out pos))
      return false;
    if(!IsAffectedLocation(pos))
      return false;
      
    return true;
  }
  /// <summary>
  /// Polls every 0.15 s for the lifetime of the object. It exits at once if there is no game info
  /// when it starts.
  /// </summary>
  IEnumerator CheckCoroutine()
  {
    CGameInfoBase gameInfo = GameInfoBase;
    if(gameInfo == null)
      yield break;
    
    while(true)
    {
      // The activated flag clears only while Health is positive. Activation damages the trap
      // itself, so the flag stays set while Health is not above zero.
      if(m_bActivated && 0.0f < Health)
      {
        m_bActivated = false;
      }

      yield return new WaitForSeconds(0.15f);

      if(!gameInfo.IsMatchInProgress)
        continue;

      // 트랩 발동 상태가 아니거나 죽으면.
      if(AliveState != EAliveState.Alive || m_bActivated)
        continue;

      // The first pass only checks whether any valid target exists.
      bool bActivate = false;
      // 적군 체크.
      foreach(ISceneObject SceneObject in gameInfo.SceneObjects)
      {
        CBattleFieldPawn BattleFieldPawn = SceneObject as CBattleFieldPawn;
        if(BattleFieldPawn == null)
          continue;

       	if(!IsTargetPawn(BattleFieldPawn))
          continue;

        bActivate = true;
        break;
      }

      if(!bActivate)
        continue;
      
      // 딜레이 대상이 있으면.
      if(0.0f < m_ActivateDelayTime)
      {
        yield return new WaitForSeconds(m_ActivateDelayTime);
      }
      
      // 트랩 적중 대상 추출.
      List<CBattleFieldPawn> victimList = null;
      // Victims are collected again after the delay, so pawns that left are spared and newcomers
      // are hit. If none remain, the list is null and ActivateTrap does nothing, but the trap is
      // still marked activated.
      foreach(ISceneObject SceneObject in gameInfo.SceneObjects)
      {
        CBattleFieldPawn BattleFieldPawn = SceneObject as CBattleFieldPawn;
        if(BattleFieldPawn == null)
          continue;

        if(!IsTargetPawn(BattleFieldPawn))
          continue;
        
        if(victimList == null)
          victimList = new List<CBattleFieldPawn>();
        
        victimList.Add(BattleFieldPawn);
      }
      
      // trap active.
      ActivateTrap(victimList);
      
      // 트랩 발동중.
      m_bActivated = true;
      
      // 사운드 출력.
      if(AudioController != null)
	      AudioController.Play(AudioClipHash_Activate, 1.00f, true);

      // 다이 펙트 만큼 대기 후 지운다.
      yield return new WaitForSeconds(1.00f);
    }
  }
  void ActivateTrap(List<CBattleFieldPawn> i_PawnList)
  {
    if(i_PawnList == null)
      return;

    // Zero damage: the hit carries only the trap type and a stun lasting m_StunDuration.
    SDamageInfo DInfo = new SDamageInfo();
    DInfo.instigator = null;
    DInfo.instigatorPawn = null;
    DInfo.damageCauser = gameObject;
    DInfo.weaponId = 0;
    DInfo.eDamageAttrs = EDamageAttr.Type_Trap;
    DInfo.damage = 0.00f;
    DInfo.duration = m_StunDuration;
    
    foreach(CBattleFieldPawn BFPawn in i_PawnList)
    {
      Vector3 vTargetCenterPos = BFPawn.transform.position;
      Vector3 vDir = vTargetCenterPos - transform.position;
      
      DInfo.vPosition = vTargetCenterPos;
      // Pushes each victim away from the trap. A victim exactly at the trap position gets a zero
      // vector.
      DInfo.vMomentum = Vector3.Normalize(vDir);
      DInfo.vNormal = DInfo.vMomentum;
      BFPawn.TakeDamage(ref DInfo);
    }

    // 자살 플래그를 넣어 데미지 처리 하여 즉사 처리 한다.
    DInfo.instigator = null;
    DInfo.instigatorPawn = null;
    DInfo.damageCauser = gameObject;
    DInfo.weaponId = 0;
    // The trap then removes itself by sending MaxHealth damage with the suicide flag to itself.
    DInfo.eDamageAttrs = EDamageAttr.Flag_Suicide;
    DInfo.damage = MaxHealth;   // 최대 체력만큼 데미지를 준다.
    DInfo.duration = 0f;
    DInfo.vPosition = transform.position;

    DInfo.vNormal = Vector3.zero;
    DInfo.vMomentum = Vector3.zero;
    TakeDamage(ref DInfo);
  }

  protected override SIVectorXZ GetNonPlaceableAreaExtent()
  {
    return new SIVectorXZ(2, 0);
  }

  protected override void Start ()
  {
    base.Start ();

    // The polling coroutine starts once the base Start has run.
    StartCoroutine(CheckCoroutine());
  }
}
