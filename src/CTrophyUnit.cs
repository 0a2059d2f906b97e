// System

// Unity
using UnityEngine;

/// <summary>
/// Battery-dependent field object whose own logic only switches the material's power value when
/// power supply changes. The activation and lifecycle overrides just defer to the base.
/// </summary>
public class CTrophyUnit : CDependOnBatteryFieldObject
{
  //===============================
  // Public  
  //===============================
  public static readonly int FxHash_Intercept = CEffectController.EffectNameToHash("Intercept");
	//-------------------------------
  // Public Variable  
	//-------------------------------  

  //===============================
  // Public Method
  //===============================  
  
  //===============================
  // -
  //===============================

  //-------------------------------
  // -Gameplay
  //-------------------------------
  protected override void OnPowerSupplyOn()
  {
    // Power on and power off only change the material switch value.
    SetMaterialPowerSwitchValue(PowerOnSwitchValue);
  }
  protected override void OnPowerSupplyOff()
  {
    SetMaterialPowerSwitchValue(PowerOffSwitchValue);
  }
  // 활성화.
  protected override void OnActive()
  {
    base.OnActive();
  }
  // 비활성화.
  protected override void OnInactive()
  {
    base.OnInactive();
  }
  //-------------------------------
  // -MonoBehaviour
  //-------------------------------
  protected override void Awake()
  {
    base.Awake ();
  }
  protected override void Start()
  {
    base.Start ();

  }
}
