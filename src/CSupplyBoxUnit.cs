// System
using System;

// Unity
using UnityEngine;

// 보급 상자
public class CSupplyBoxUnit : CFieldObject
{
  //===============================
  // Public  
  //===============================
  public static readonly int FxHash_Range = CEffectController.EffectNameToHash("Range");
	//-------------------------------
  // Public Variable  
	//-------------------------------  
  
  //===============================
  // Public Method
  //===============================  
  // 범위 이펙트를 위해 만듬. 무조건 2km.
	public static readonly float FIX_EFFECT_RANGE = 2.00f;

  /// <summary>
  /// The state last computed by CheckStateChange. It stays false until the match has started.
  /// </summary>
  public bool IsActive
  {
    get { return m_bIsActiveBak; }
  }
  //===============================
  // -
  //===============================
  CEffectRange m_RangeEffect; // 범위 표시용 이펙트. 
  
  protected bool m_bMatchStarted;
  protected bool m_bIsActiveBak;
  bool m_bTutorialLock;

  public void SetTutorialLock(bool i_bLock)
  {
    m_bTutorialLock = i_bLock;
  }
  private void ShowRangeEffect(bool i_bShow)
  {
    // Any existing effect is destroyed first, so repeated calls never stack effects.
    if(m_RangeEffect != null)
    {
      Destroy(m_RangeEffect.gameObject);
      m_RangeEffect = null;
    }

    if(!i_bShow)
      return;

    AGameInfo gameInfo = AGameInfo.Current;
    // The range effect is only shown to the local player's own team.
    if(gameInfo != null && gameInfo.IsSameTeam(gameInfo.LocalPlayerTeamId, TeamId) && EffectController != null)
    {
      GameObject InstGo = EffectController.Play(FxHash_Range, false, 1.00f, 0); // 범위는 부모에 작업이 들어가므로 무조건 FIX_EFFECT_RANGE만.
      m_RangeEffect = InstGo ? InstGo.GetComponent<CEffectRange>() : null;
      if(m_RangeEffect != null)
      {
        // The range is always FIX_EFFECT_RANGE, whatever the effect asset holds.
        m_RangeEffect.Range = FIX_EFFECT_RANGE;
        m_RangeEffect.SetTeamId(TeamId);
        m_RangeEffect.OverwriteColor(Color.green);
      }
      else if(InstGo != null)
      {
        // An instance without a CEffectRange component is discarded.
        Destroy(InstGo.gameObject);
      }
    }
  }
  //-------------------------------
  // -Gameplay
  //-------------------------------
  public override void OnMatchStart()
  {
    base.OnMatchStart();

    m_bMatchStarted = true;
  }
  // 활성화.
  protected void OnActive()
  {
    SetMaterialPowerSwitchValue(PowerOnSwitchValue);
    ShowRangeEffect(true);
  }
  // 비활성화.
  protected void OnInactive()
  {
    SetMaterialPowerSwitchValue(PowerOffSwitchValue);
    ShowRangeEffect(false);
  }
  
  /// <summary>
  /// Called from every Update. Active means alive and not tutorial-locked. OnActive or OnInactive
  /// fires once per transition, not every frame.
  /// </summary>
  protected void CheckStateChange()
  {
    // Before match start no state is evaluated, so nothing activates.
    if(!m_bMatchStarted)
      return;
    
    bool IsActiveBak = m_bIsActiveBak;
    m_bIsActiveBak = ((AliveState == EAliveState.Alive) && !m_bTutorialLock);
    if(!IsActiveBak && m_bIsActiveBak)
    {
      OnActive();
    }
    else
    if(IsActiveBak && !m_bIsActiveBak)
    {
      OnInactive();
    }
  }
  
  public bool CheckEnableObjectAttr(EObjectAttr attr)
  {
    // No attribute (None) accepts every attribute.
    if(ObjectAttr == EObjectAttr.None)
      return true;
    
    return ObjectAttr == attr;
  }
  //-------------------------------
  // -MonoBehaviour
  //-------------------------------
  protected override void Awake()
  {
    base.Awake ();
    
    // Tutorial Lock 초기화.
    m_bTutorialLock = false;
  }
  protected override void Update()
  {
    base.Update ();
    
    CheckStateChange();
  }
}
