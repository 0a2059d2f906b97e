/*
 * Drives a Unity Animator for a character by mapping posture and expression enums and weapon types
 * to full-path state hashes on a base layer and a facial layer. It also writes the Posture and
 * WeaponType parameters and the two reaction triggers. Parameter, state and tag hashes are
 * computed lazily on the first read of any static accessor and are shared by all instances. Text
 * from scripts or animation events is turned into enum values through case-insensitive name tables
 * with a numeric fallback. The two animation event handlers parse semicolon-separated strings and
 * pass the result to callbacks that the owner assigns. Awake resolves the layer indices by name,
 * so members that read a layer need it to have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEventPlayerAnimator : CAnimatorController {
	/// <summary>
	/// Postures share one integer space split into three ranges: 1–12 for the numbered poses,
	/// 100–108 for the named poses and 200–203 for the menu idles. Names starting with an
	/// underscore are aliases marking where each range begins. They share values with Pose01,
	/// Normal and MenuIdle, are left out of the name table, and are the labels the posture switch
	/// uses for those values. ChangePosture reads these ranges to decide whether a cross-fade is
	/// allowed.
	/// </summary>
	public enum EPosture {
		_ScenarioBegin	= 1,
		Pose01			= 1,
		Pose02			= 2,
		Pose03			= 3,
		Pose04			= 4,
		Pose05			= 5,
		Pose06			= 6,
		Pose07			= 7,
		Pose08			= 8,
		Pose09			= 9,
		Pose10			= 10,
		Pose11			= 11,
		Pose12			= 12,

		_OldScenarioBegin=100,
		Normal			= 100,
		/// <summary>
		/// Koshite has no initializer, so it and the members after it count up from Normal: Koshite
		/// is 101 and NokezoriF is 108, the same numbers as the prefixes in their state names
		/// below.
		/// </summary>
		Koshite,
		Onegai,
		OnegaiF,
		Udekumi,
		Maenomeri,
		Hohote,
		Nokezori,
		NokezoriF,

		_MenuBegin		= 200,
		MenuIdle		= 200,
		MenuIdle_01		= 201,
		MenuIdle_02		= 202,
		MenuIdle_03		= 203,
	}
	/// <summary>
	/// Values run from 0 (Normal) to 9 (Surprise) in declaration order. The numeric form of
	/// StringToExpression and the expression event strings rely on these numbers, so reordering
	/// members changes what a numeric event string selects.
	/// </summary>
	public enum EExpression {
		Normal,
		Angry,
		VeryAngry,
		Painful,
		Sad,
		Disesteem,
		Bashful,
		Smile,
		BigSmile,
		Surprise,
	}


	/// <summary>
	/// Set to true at the start of InitializeSaticField. Every static accessor checks it, so the
	/// hashes are computed once, on first read, and then shared by all instances.
	/// </summary>
	private static bool									_StaticFieldIniitalized;
	private static int									_ParamId_Posture;
	private static int									_ParamId_DoIdleReaction;
	private static int									_ParamId_DoTouchReaction;
	private static int									_ParamId_HandIKRatio;
	private static int									_ParamId_WeaponType;
	/// <summary>
	/// These must equal the layer names in the animator controller exactly, because Awake finds the
	/// layer indices by comparing against them.
	/// </summary>
	public const string									LayerName_BaseLayer					= "Base Layer";
	public const string									LayerName_Facial					= "Facial";
	/// <summary>
	/// These are full-path state names: layer, any sub-state machines, then the state. A full-path
	/// hash identifies its layer, which lets Play and CrossFadeInFixedTime be called without a
	/// layer index. A name that differs from the controller produces a hash that matches no state.
	/// </summary>
	public const string									StateName_Base_MenuIdle				= "Base Layer.MenuIdle";
	public const string									StateName_Base_MenuIdleReaction_IdleReaction0			= "Base Layer.MenuIdleReaction.IdleReaction0";
	public const string									StateName_Base_MenuTouchReaction_TouchReaction0			= "Base Layer.MenuTouchReaction.TouchReaction0";
	public const string									StateName_Base_MenuIdle_01			= "Base Layer.MenuIdle_01";
	public const string									StateName_Base_MenuIdle_02			= "Base Layer.MenuIdle_02";
	public const string									StateName_Base_MenuIdle_03			= "Base Layer.MenuIdle_03";
	public const string									StateName_Base_Pose01_Pose01		= "Base Layer.Pose01.Pose01";
	public const string									StateName_Base_Pose02_Pose02		= "Base Layer.Pose02.Pose02";
	public const string									StateName_Base_Pose03_Pose03		= "Base Layer.Pose03.Pose03";
	public const string									StateName_Base_Pose04_Pose04		= "Base Layer.Pose04.Pose04";
	public const string									StateName_Base_Pose05_Pose05		= "Base Layer.Pose05.Pose05";
	public const string									StateName_Base_Pose06_Pose06		= "Base Layer.Pose06.Pose06";
	public const string									StateName_Base_Pose07_Pose07		= "Base Layer.Pose07.Pose07";
	public const string									StateName_Base_Pose08_Pose08		= "Base Layer.Pose08.Pose08";
	public const string									StateName_Base_Pose09_Pose09		= "Base Layer.Pose09.Pose09";
	public const string									StateName_Base_Pose10_Pose10		= "Base Layer.Pose10.Pose10";
	public const string									StateName_Base_Pose11_Pose11		= "Base Layer.Pose11.Pose11";
	public const string									StateName_Base_Pose12_Pose12		= "Base Layer.Pose12.Pose12";
	public const string									StateName_Base_Idle_Idle			= "Base Layer.100:Idle.Idle";
	public const string									StateName_Base_Koshite_Koshite		= "Base Layer.101:Koshite.Koshite";
	public const string									StateName_Base_Onegai_Onegai		= "Base Layer.102:Onegai.Onegai";
	public const string									StateName_Base_OnegaiF_OnegaiF		= "Base Layer.103:OnegaiF.OnegaiF";
	public const string									StateName_Base_Udekumi_Udekumi		= "Base Layer.104:Udekumi.Udekumi";
	public const string									StateName_Base_Maenomeri_Maenomeri	= "Base Layer.105:Maenomeri.Maenomeri";
	public const string									StateName_Base_Hohote_Hohote		= "Base Layer.106:Hohote.Hohote";
	public const string									StateName_Base_Nokezori_Nokezori	= "Base Layer.107:Nokezori.Nokezori";
	public const string									StateName_Base_NokezoriF_NokezoriF	= "Base Layer.108:NokezoriF.NokezoriF";
	public const string									StateName_Base_WeaponIdle_AssaultRifle	= "Base Layer.WeaponIdle.AssaultRifle";
	public const string									StateName_Base_WeaponIdle_Shotgun  = "Base Layer.WeaponIdle.Shotgun";
	public const string									StateName_Base_WeaponIdle_Handgun  = "Base Layer.WeaponIdle.Handgun";
	public const string									StateName_Base_WeaponIdle_RocketLauncher  = "Base Layer.WeaponIdle.RocketLauncher.RocketLauncher";
	public const string									StateName_Base_WeaponIdle_RocketLauncherGrip  = "Base Layer.WeaponIdle.RocketLauncher.RocketLauncherGrip";
	public const string									StateName_Base_WeaponIdle_HandGrenade  = "Base Layer.WeaponIdle.HandGrenade";
	public const string									StateName_Base_WeaponIdle_GrenadeLauncher  = "Base Layer.WeaponIdle.GrenadeLauncher";
	public const string									StateName_Base_WeaponIdle_SniperRifle  = "Base Layer.WeaponIdle.SniperRifle";
	public const string									StateName_Base_WeaponIdle_SubmachineGun  = "Base Layer.WeaponIdle.SubmachineGun";
	public const string									StateName_Base_WeaponIdleReaction_AssaultRifle  = "Base Layer.WeaponIdleReaction.AssaultRifle";
	public const string									StateName_Base_WeaponIdleReaction_Shotgun  = "Base Layer.WeaponIdleReaction.Shotgun";
	public const string									StateName_Base_WeaponIdleReaction_Handgun  = "Base Layer.WeaponIdleReaction.Handgun";
	public const string									StateName_Base_WeaponIdleReaction_RocketLauncher  = "Base Layer.WeaponIdleReaction.RocketLauncher";
	public const string									StateName_Base_WeaponIdleReaction_HandGrenade  = "Base Layer.WeaponIdleReaction.HandGrenade";
	public const string									StateName_Base_WeaponIdleReaction_GrenadeLauncher  = "Base Layer.WeaponIdleReaction.GrenadeLauncher";
	public const string									StateName_Base_WeaponIdleReaction_SniperRifle  = "Base Layer.WeaponIdleReaction.SniperRifle";
	public const string									StateName_Base_WeaponIdleReaction_SubmachineGun  = "Base Layer.WeaponIdleReaction.SubmachineGun";
	public const string									StateName_Facial_Normal				= "Facial.Normal";
	public const string									StateName_Facial_Angry				= "Facial.Angry";
	public const string									StateName_Facial_VeryAngry			= "Facial.VeryAngry";
	public const string									StateName_Facial_Painful			= "Facial.Painful";
	public const string									StateName_Facial_Sad				= "Facial.Sad";
	public const string									StateName_Facial_Disesteem			= "Facial.Disesteem";
	public const string									StateName_Facial_Bashful			= "Facial.Bashful";
	public const string									StateName_Facial_Smile				= "Facial.Smile";
	public const string									StateName_Facial_BigSmile			= "Facial.BigSmile";
	public const string									StateName_Facial_Surprise			= "Facial.Surprise";
	/// <summary>
	/// Hash caches filled by InitializeSaticField. They stay 0 until the first static accessor
	/// runs, so read them only through the StateHash_ properties.
	/// </summary>
	private static int									_StateHash_Base_MenuIdle			= 0;
	private static int									_StateHash_Base_MenuTouchReaction_TouchReaction0			= 0;
	private static int									_StateHash_Base_MenuIdle_01			= 0;
	private static int									_StateHash_Base_MenuIdle_02			= 0;
	private static int									_StateHash_Base_MenuIdle_03			= 0;
	private static int									_StateHash_Base_Pose01_Pose01		= 0;
	private static int									_StateHash_Base_Pose02_Pose02		= 0;
	private static int									_StateHash_Base_Pose03_Pose03		= 0;
	private static int									_StateHash_Base_Pose04_Pose04		= 0;
	private static int									_StateHash_Base_Pose05_Pose05		= 0;
	private static int									_StateHash_Base_Pose06_Pose06		= 0;
	private static int									_StateHash_Base_Pose07_Pose07		= 0;
	private static int									_StateHash_Base_Pose08_Pose08		= 0;
	private static int									_StateHash_Base_Pose09_Pose09		= 0;
	private static int									_StateHash_Base_Pose10_Pose10		= 0;
	private static int									_StateHash_Base_Pose11_Pose11		= 0;
	private static int									_StateHash_Base_Pose12_Pose12		= 0;
	private static int									_StateHash_Base_Idle_Idle			= 0;
	private static int									_StateHash_Base_Koshite_Koshite		= 0;
	private static int									_StateHash_Base_Onegai_Onegai		= 0;
	private static int									_StateHash_Base_OnegaiF_OnegaiF		= 0;
	private static int									_StateHash_Base_Udekumi_Udekumi		= 0;
	private static int									_StateHash_Base_Maenomeri_Maenomeri	= 0;
	private static int									_StateHash_Base_Hohote_Hohote		= 0;
	private static int									_StateHash_Base_Nokezori_Nokezori	= 0;
	private static int									_StateHash_Base_NokezoriF_NokezoriF	= 0;
  private static int _StateHash_Base_WeaponIdle_AssaultRifle;
  private static int _StateHash_Base_WeaponIdle_Shotgun =  0;
  private static int _StateHash_Base_WeaponIdle_Handgun =  0;
  private static int _StateHash_Base_WeaponIdle_RocketLauncher =  0;
  private static int _StateHash_Base_WeaponIdle_RocketLauncherGrip =  0;
  private static int _StateHash_Base_WeaponIdle_HandGrenade =  0;
  private static int _StateHash_Base_WeaponIdle_GrenadeLauncher =  0;
  private static int _StateHash_Base_WeaponIdle_SniperRifle =  0;
  private static int _StateHash_Base_WeaponIdle_SubmachineGun =  0;
  private static int _StateHash_Base_WeaponIdleReaction_AssaultRifle =  0;
  private static int _StateHash_Base_WeaponIdleReaction_Shotgun =  0;
  private static int _StateHash_Base_WeaponIdleReaction_Handgun =  0;
  private static int _StateHash_Base_WeaponIdleReaction_RocketLauncher =  0;
  private static int _StateHash_Base_WeaponIdleReaction_HandGrenade =  0;
  private static int _StateHash_Base_WeaponIdleReaction_GrenadeLauncher =  0;
  private static int _StateHash_Base_WeaponIdleReaction_SniperRifle =  0;
  private static int _StateHash_Base_WeaponIdleReaction_SubmachineGun =  0;
	private static int									_StateHash_Facial_Normal			= 0;
	private static int									_StateHash_Facial_Angry				= 0;
	private static int									_StateHash_Facial_VeryAngry			= 0;
	private static int									_StateHash_Facial_Painful			= 0;
	private static int									_StateHash_Facial_Sad				= 0;
	private static int									_StateHash_Facial_Disesteem			= 0;
	private static int									_StateHash_Facial_Bashful			= 0;
	private static int									_StateHash_Facial_Smile				= 0;
	private static int									_StateHash_Facial_BigSmile			= 0;
	private static int									_StateHash_Facial_Surprise			= 0;
	/// <summary>
	/// These fields are public but hold 0 until initialization has run. TagHash_IdleReaction and
	/// TagHash_TouchReaction initialize first and then return the value, so read through them.
	/// </summary>
	public static int									_TagHash_IdleReaction				= 0;
	public static int									_TagHash_TouchReaction				= 0;

	/// <summary>
	/// A value of -1 means the layer was not found. Awake fills these by matching names against the
	/// base class's layer list.
	/// </summary>
	private int											m_LayerIndex_BaseLayer				= -1;
	private int											m_LayerIndex_Facial					= -1;

	/// <summary>
	/// Starts at 0, which is below every posture range. The first ChangePosture therefore never
	/// cross-fades and always plays the target state directly.
	/// </summary>
	private EPosture									m_ePosture							= 0;
	private EExpression									m_eExpression						= 0;
	/// <summary>
	/// Receivers for the hand-mesh and expression events, assigned through the set-only properties
	/// below. While a receiver is null, the matching AnimEvent_ method returns before parsing
	/// anything.
	/// </summary>
	private Action<int, bool, bool>						m_AnimEventCallback_HandMesh		= null;
	private Action<EExpression, float>					m_AnimEventCallback_Expression		= null;




	/// <summary>
	/// Both read -1 until Awake has found the named layer.
	/// </summary>
	public int LayerIndex_BaseLayer { get { return m_LayerIndex_BaseLayer; } }
	public int LayerIndex_Facial	{ get { return m_LayerIndex_Facial; } }
	
	/// <summary>
	/// Posture reports the last value passed to ChangePosture, not the animator's parameter;
	/// Param_Posture reads the parameter.
	/// </summary>
	public EPosture Posture		{ get { return m_ePosture; } }
	public EExpression Expression	{ get { return m_eExpression; } }

	public Action<int, bool, bool> AnimEventCallback_HandMesh			{ set { m_AnimEventCallback_HandMesh = value; } }
	public Action<EExpression, float> AnimEventCallback_Expression		{ set { m_AnimEventCallback_Expression = value; } }

	/// <summary>
	/// True when the base layer's current state carries the IdleReaction tag, or when a transition
	/// is moving toward a state with that tag. A reaction that a transition has already started
	/// therefore counts as running.
	/// </summary>
	public bool IsDoingIdleReaction {
		get {
			CAnimatorController.ILayerInfo LayerInfo_BaseLayer = GetLayerInfo(LayerIndex_BaseLayer);
			AnimatorStateInfo CurrentStateInfo_Base = LayerInfo_BaseLayer.CurrentStateInfo;
			if( CurrentStateInfo_Base.tagHash == TagHash_IdleReaction	) { return true; }
			if( LayerInfo_BaseLayer.IsInTransition						) {
				if( LayerInfo_BaseLayer.NextStateInfo.tagHash == TagHash_IdleReaction ) { return true; }
			}
			return false;
		}
	}
	
	/// <summary>
	/// Same test as IsDoingIdleReaction, using the TouchReaction tag. DoTouchReaction and
	/// DoIdleReaction use both properties to refuse to start a reaction over another one.
	/// </summary>
	public bool IsDoingTouchReaction {
		get{
			CAnimatorController.ILayerInfo LayerInfo_BaseLayer = GetLayerInfo(LayerIndex_BaseLayer);
			AnimatorStateInfo CurrentStateInfo_Base = LayerInfo_BaseLayer.CurrentStateInfo;
			if( CurrentStateInfo_Base.tagHash == TagHash_TouchReaction ) { return true; }
			if( LayerInfo_BaseLayer.IsInTransition						) {
				if( LayerInfo_BaseLayer.NextStateInfo.tagHash == TagHash_TouchReaction ) { return true; }
			}
			return false;
		}
	}

	/// <summary>
	/// Each accessor runs InitializeSaticField on first use, so callers can read any hash at any
	/// time without calling a setup method.
	/// </summary>
	public static int ParamId_Posture			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _ParamId_Posture; } }
	public static int ParamId_DoIdleReaction	{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _ParamId_DoIdleReaction; } }
	public static int ParamId_DoTouchReaction	{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _ParamId_DoTouchReaction; } }
	public static int ParamId_HandIKRatio		{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _ParamId_HandIKRatio; } }
	public static int ParamId_WeaponType		{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _ParamId_WeaponType; } }

	public static int StateHash_Base_MenuIdle				{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_MenuIdle; } }
	public static int StateHash_Base_MenuTouchReaction_TouchReaction0				{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_MenuTouchReaction_TouchReaction0; } }
	public static int StateHash_Base_MenuIdle_01			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_MenuIdle_01; } }
	public static int StateHash_Base_MenuIdle_02			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_MenuIdle_02; } }
	public static int StateHash_Base_MenuIdle_03			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_MenuIdle_03; } }
	public static int StateHash_Base_Pose01_Pose01			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Pose01_Pose01; } }
	public static int StateHash_Base_Pose02_Pose02			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Pose02_Pose02; } }
	public static int StateHash_Base_Pose03_Pose03			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Pose03_Pose03; } }
	public static int StateHash_Base_Pose04_Pose04			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Pose04_Pose04; } }
	public static int StateHash_Base_Pose05_Pose05			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Pose05_Pose05; } }
	public static int StateHash_Base_Pose06_Pose06			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Pose06_Pose06; } }
	public static int StateHash_Base_Pose07_Pose07			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Pose07_Pose07; } }
	public static int StateHash_Base_Pose08_Pose08			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Pose08_Pose08; } }
	public static int StateHash_Base_Pose09_Pose09			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Pose09_Pose09; } }
	public static int StateHash_Base_Pose10_Pose10			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Pose10_Pose10; } }
	public static int StateHash_Base_Pose11_Pose11			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Pose11_Pose11; } }
	public static int StateHash_Base_Pose12_Pose12			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Pose12_Pose12; } }
	public static int StateHash_Base_Idle_Idle				{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Idle_Idle; } }
	public static int StateHash_Base_Koshite_Koshite		{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Koshite_Koshite; } }
	public static int StateHash_Base_Onegai_Onegai			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Onegai_Onegai; } }
	public static int StateHash_Base_OnegaiF_OnegaiF		{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_OnegaiF_OnegaiF; } }
	public static int StateHash_Base_Udekumi_Udekumi		{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Udekumi_Udekumi; } }
	public static int StateHash_Base_Maenomeri_Maenomeri	{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Maenomeri_Maenomeri; } }
	public static int StateHash_Base_Hohote_Hohote			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Hohote_Hohote; } }
	public static int StateHash_Base_Nokezori_Nokezori		{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_Nokezori_Nokezori; } }
	public static int StateHash_Base_NokezoriF_NokezoriF	{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_NokezoriF_NokezoriF; } }
  public static int StateHash_Base_WeaponIdle_AssaultRifle { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdle_AssaultRifle; } }
  public static int StateHash_Base_WeaponIdle_Shotgun { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdle_Shotgun; } }
  public static int StateHash_Base_WeaponIdle_Handgun { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdle_Handgun; } }
  public static int StateHash_Base_WeaponIdle_RocketLauncher { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdle_RocketLauncher; } }
  public static int StateHash_Base_WeaponIdle_RocketLauncherGrip { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdle_RocketLauncherGrip; } }
  public static int StateHash_Base_WeaponIdle_HandGrenade { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdle_HandGrenade; } }
  public static int StateHash_Base_WeaponIdle_GrenadeLauncher { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdle_GrenadeLauncher; } }
  public static int StateHash_Base_WeaponIdle_SniperRifle { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdle_SniperRifle; } }
  public static int StateHash_Base_WeaponIdle_SubmachineGun { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdle_SubmachineGun; } }
  public static int StateHash_Base_WeaponIdleReaction_AssaultRifle { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdleReaction_AssaultRifle; } }
  public static int StateHash_Base_WeaponIdleReaction_Shotgun { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdleReaction_Shotgun; } }
  public static int StateHash_Base_WeaponIdleReaction_Handgun { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdleReaction_Handgun; } }
  public static int StateHash_Base_WeaponIdleReaction_RocketLauncher { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdleReaction_RocketLauncher; } }
  public static int StateHash_Base_WeaponIdleReaction_HandGrenade { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdleReaction_HandGrenade; } }
  public static int StateHash_Base_WeaponIdleReaction_GrenadeLauncher { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdleReaction_GrenadeLauncher; } }
  public static int StateHash_Base_WeaponIdleReaction_SniperRifle { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdleReaction_SniperRifle; } }
  public static int StateHash_Base_WeaponIdleReaction_SubmachineGun { get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Base_WeaponIdleReaction_SubmachineGun; } }
	public static int StateHash_Facial_Normal				{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Facial_Normal; } }
	public static int StateHash_Facial_Angry				{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Facial_Angry; } }
	public static int StateHash_Facial_VeryAngry			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Facial_VeryAngry; } }
	public static int StateHash_Facial_Painful				{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Facial_Painful; } }
	public static int StateHash_Facial_Sad					{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Facial_Sad; } }
	public static int StateHash_Facial_Disesteem			{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Facial_Disesteem; } }
	public static int StateHash_Facial_Bashful				{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Facial_Bashful; } }
	public static int StateHash_Facial_Smile				{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Facial_Smile; } }
	public static int StateHash_Facial_BigSmile				{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Facial_BigSmile; } }
	public static int StateHash_Facial_Surprise				{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _StateHash_Facial_Surprise; } }
	public static int TagHash_IdleReaction					{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _TagHash_IdleReaction; } }
	public static int TagHash_TouchReaction					{ get { if( _StaticFieldIniitalized == false ) { InitializeSaticField(); } return _TagHash_TouchReaction; } }



	/// <summary>
	/// Hashes the parameter names, every full-path state name and the two tag names with
	/// Animator.StringToHash. Parameter and tag names are plain literals here and must match the
	/// controller's parameters and state tags character for character.
	/// </summary>
	private static void InitializeSaticField() {
		_StaticFieldIniitalized						= true;
		_ParamId_Posture							= Animator.StringToHash( "Posture" );
		_ParamId_DoIdleReaction						= Animator.StringToHash( "DoIdleReaction" );
		_ParamId_DoTouchReaction					= Animator.StringToHash( "DoTouchReaction" );
		_ParamId_HandIKRatio						= Animator.StringToHash( "HandIKRatio" );
		_ParamId_WeaponType							= Animator.StringToHash( "WeaponType" );

		_StateHash_Base_MenuIdle					= Animator.StringToHash( StateName_Base_MenuIdle );
		_StateHash_Base_MenuTouchReaction_TouchReaction0					= Animator.StringToHash( StateName_Base_MenuTouchReaction_TouchReaction0 );
		_StateHash_Base_MenuIdle_01					= Animator.StringToHash( StateName_Base_MenuIdle_01 );
		_StateHash_Base_MenuIdle_02					= Animator.StringToHash( StateName_Base_MenuIdle_02 );
		_StateHash_Base_MenuIdle_03					= Animator.StringToHash( StateName_Base_MenuIdle_03 );
		_StateHash_Base_Pose01_Pose01				= Animator.StringToHash( StateName_Base_Pose01_Pose01 );
		_StateHash_Base_Pose02_Pose02				= Animator.StringToHash( StateName_Base_Pose02_Pose02 );
		_StateHash_Base_Pose03_Pose03				= Animator.StringToHash( StateName_Base_Pose03_Pose03 );
		_StateHash_Base_Pose04_Pose04				= Animator.StringToHash( StateName_Base_Pose04_Pose04 );
		_StateHash_Base_Pose05_Pose05				= Animator.StringToHash( StateName_Base_Pose05_Pose05 );
		_StateHash_Base_Pose06_Pose06				= Animator.StringToHash( StateName_Base_Pose06_Pose06 );
		_StateHash_Base_Pose07_Pose07				= Animator.StringToHash( StateName_Base_Pose07_Pose07 );
		_StateHash_Base_Pose08_Pose08				= Animator.StringToHash( StateName_Base_Pose08_Pose08 );
		_StateHash_Base_Pose09_Pose09				= Animator.StringToHash( StateName_Base_Pose09_Pose09 );
		_StateHash_Base_Pose10_Pose10				= Animator.StringToHash( StateName_Base_Pose10_Pose10 );
		_StateHash_Base_Pose11_Pose11				= Animator.StringToHash( StateName_Base_Pose11_Pose11 );
		_StateHash_Base_Pose12_Pose12				= Animator.StringToHash( StateName_Base_Pose12_Pose12 );
		_StateHash_Base_Idle_Idle					= Animator.StringToHash( StateName_Base_Idle_Idle );
		_StateHash_Base_Koshite_Koshite				= Animator.StringToHash( StateName_Base_Koshite_Koshite );
		_StateHash_Base_Onegai_Onegai				= Animator.StringToHash( StateName_Base_Onegai_Onegai );
		_StateHash_Base_OnegaiF_OnegaiF				= Animator.StringToHash( StateName_Base_OnegaiF_OnegaiF );
		_StateHash_Base_Udekumi_Udekumi				= Animator.StringToHash( StateName_Base_Udekumi_Udekumi );
		_StateHash_Base_Maenomeri_Maenomeri			= Animator.StringToHash( StateName_Base_Maenomeri_Maenomeri );
		_StateHash_Base_Hohote_Hohote				= Animator.StringToHash( StateName_Base_Hohote_Hohote );
		_StateHash_Base_Nokezori_Nokezori			= Animator.StringToHash( StateName_Base_Nokezori_Nokezori );
		_StateHash_Base_NokezoriF_NokezoriF			= Animator.StringToHash( StateName_Base_NokezoriF_NokezoriF );
    _StateHash_Base_WeaponIdle_AssaultRifle = Animator.StringToHash( StateName_Base_WeaponIdle_AssaultRifle);
    _StateHash_Base_WeaponIdle_Shotgun = Animator.StringToHash(StateName_Base_WeaponIdle_Shotgun);
    _StateHash_Base_WeaponIdle_Handgun = Animator.StringToHash(StateName_Base_WeaponIdle_Handgun);
    _StateHash_Base_WeaponIdle_RocketLauncher = Animator.StringToHash(StateName_Base_WeaponIdle_RocketLauncher);
    _StateHash_Base_WeaponIdle_RocketLauncherGrip = Animator.StringToHash(StateName_Base_WeaponIdle_RocketLauncherGrip);
    _StateHash_Base_WeaponIdle_HandGrenade = Animator.StringToHash(StateName_Base_WeaponIdle_HandGrenade);
    _StateHash_Base_WeaponIdle_GrenadeLauncher = Animator.StringToHash(StateName_Base_WeaponIdle_GrenadeLauncher);
    _StateHash_Base_WeaponIdle_SniperRifle = Animator.StringToHash(StateName_Base_WeaponIdle_SniperRifle);
    _StateHash_Base_WeaponIdle_SubmachineGun = Animator.StringToHash(StateName_Base_WeaponIdle_SubmachineGun);
    _StateHash_Base_WeaponIdleReaction_AssaultRifle = Animator.StringToHash(StateName_Base_WeaponIdleReaction_AssaultRifle);
    _StateHash_Base_WeaponIdleReaction_Shotgun = Animator.StringToHash(StateName_Base_WeaponIdleReaction_Shotgun);
    _StateHash_Base_WeaponIdleReaction_Handgun = Animator.StringToHash(StateName_Base_WeaponIdleReaction_Handgun);
    _StateHash_Base_WeaponIdleReaction_RocketLauncher = Animator.StringToHash(StateName_Base_WeaponIdleReaction_RocketLauncher);
    _StateHash_Base_WeaponIdleReaction_HandGrenade = Animator.StringToHash(StateName_Base_WeaponIdleReaction_HandGrenade);
    _StateHash_Base_WeaponIdleReaction_GrenadeLauncher = Animator.StringToHash(StateName_Base_WeaponIdleReaction_GrenadeLauncher);
    _StateHash_Base_WeaponIdleReaction_SniperRifle = Animator.StringToHash(StateName_Base_WeaponIdleReaction_SniperRifle);
    _StateHash_Base_WeaponIdleReaction_SubmachineGun = Animator.StringToHash(StateName_Base_WeaponIdleReaction_SubmachineGun);

    _StateHash_Facial_Normal					= Animator.StringToHash( StateName_Facial_Normal );
		_StateHash_Facial_Angry						= Animator.StringToHash( StateName_Facial_Angry );
		_StateHash_Facial_VeryAngry					= Animator.StringToHash( StateName_Facial_VeryAngry );
		_StateHash_Facial_Painful					= Animator.StringToHash( StateName_Facial_Painful );
		_StateHash_Facial_Sad						= Animator.StringToHash( StateName_Facial_Sad );
		_StateHash_Facial_Disesteem					= Animator.StringToHash( StateName_Facial_Disesteem );
		_StateHash_Facial_Bashful					= Animator.StringToHash( StateName_Facial_Bashful );
		_StateHash_Facial_Smile						= Animator.StringToHash( StateName_Facial_Smile );
		_StateHash_Facial_BigSmile					= Animator.StringToHash( StateName_Facial_BigSmile );
		_StateHash_Facial_Surprise					= Animator.StringToHash( StateName_Facial_Surprise );
		// The IsDoing properties compare these against AnimatorStateInfo.tagHash, so the reaction
		// states in the controller must carry exactly these tags.
		_TagHash_IdleReaction						= Animator.StringToHash( "IdleReaction" );
		_TagHash_TouchReaction						= Animator.StringToHash( "TouchReaction" );
	}


	/// <summary>
	/// Without an animator the getter returns -1 cast to EPosture, which is no defined posture, and
	/// the setter does nothing. The value written is the enum's integer; for example, Onegai writes
	/// 102.
	/// </summary>
	private EPosture Param_Posture {
		get { return ((m_Animator != null) ? (EPosture)m_Animator.GetInteger(ParamId_Posture) : (EPosture)(-1)); }
		set { if( m_Animator != null ) { m_Animator.SetInteger(ParamId_Posture, (int)value); } }
	}
	/// <summary>
	/// Only true fires the trigger. False neither fires nor resets a pending trigger.
	/// </summary>
	private bool Param_DoTouchReaction {
		set { if( m_Animator != null ) { if( value ) { m_Animator.SetTrigger(ParamId_DoTouchReaction); } } }
	}
	private bool Param_DoIdleReaction {
		set { if( m_Animator != null ) { if( value ) { m_Animator.SetTrigger(ParamId_DoIdleReaction); } } }
	}
	/// <summary>
	/// Returns 0 when there is no animator. Only this class can write it.
	/// </summary>
	public float Param_HandIKRatio {
		get { return ((m_Animator != null) ? m_Animator.GetFloat(ParamId_HandIKRatio) : 0f); }
		private set { if( m_Animator != null ) { m_Animator.SetFloat(ParamId_HandIKRatio, value); } }
	}

	/// <summary>
	/// Returns EWeaponType.Unknown when there is no animator. The setter writes the enum's integer
	/// and is used by SetWeaponIdlePosture.
	/// </summary>
	public EWeaponType Param_WeaponType {
		get { return ((m_Animator != null) ? (EWeaponType)m_Animator.GetInteger(ParamId_WeaponType) : EWeaponType.Unknown); }
		private set { if( m_Animator != null ) { m_Animator.SetInteger(ParamId_WeaponType, (int)value); } }
	}


	//========================================================================================
	private static Dictionary<string, EPosture>	s_PostureNameDic = null;
	/// <summary>
	/// Builds the lower-case name table once. Enum.GetNames and Enum.GetValues are read as parallel
	/// arrays, so index ni pairs a name with its value. Underscore aliases are skipped, which
	/// leaves keys such as "pose01", "normal" and "menuidle" for the values 1, 100 and 200.
	/// Dictionary.Add would throw if two members lower-cased to the same key.
	/// </summary>
	private static void SetupPostureNameDic() {
		if( s_PostureNameDic != null ) { return; }
		s_PostureNameDic = new Dictionary<string,EPosture>();
		string[] List_Names = Enum.GetNames(typeof(EPosture));
		Array List_Values = Enum.GetValues(typeof(EPosture));
		for( int ni = 0; ni < List_Names.Length; ++ni ) {
			string name = List_Names[ni];
			EPosture ePosture = (EPosture)List_Values.GetValue(ni);
			if( name[0] == '_' ) { continue; }
			s_PostureNameDic.Add(name.ToLower(), ePosture);
		}
	}
	//========================================================================================
	private static Dictionary<string, EExpression>	s_ExpressionNameDic = null;
	/// <summary>
	/// Same construction for expressions. No expression name starts with an underscore, so every
	/// member gets a key; for example, BigSmile becomes "bigsmile".
	/// </summary>
	private static void SetupExpressionNameDic() {
		if( s_ExpressionNameDic != null ) { return; }
		s_ExpressionNameDic = new Dictionary<string,EExpression>();
		string[] List_Names = Enum.GetNames(typeof(EExpression));
		Array List_Values = Enum.GetValues(typeof(EExpression));
		for( int ni = 0; ni < List_Names.Length; ++ni ) {
			string name = List_Names[ni];
			EExpression eExpression = (EExpression)List_Values.GetValue(ni);
			if( name[0] == '_' ) { continue; }
			s_ExpressionNameDic.Add(name.ToLower(), eExpression);
		}
	}
	//========================================================================================
	public static bool StringToPosture(string i_String, out EPosture o_ePosture) {
		SetupPostureNameDic();
		if( s_PostureNameDic.TryGetValue(i_String.ToLower(), out o_ePosture) ) { return true; }
		int nOut;
		nOut = i_String.ToInt(-1);
		// A linear search over the table's values. The aliases are not in the table, but their
		// values are present under Pose01, Normal and MenuIdle, so 1, 100 and 200 still match.
		foreach( KeyValuePair<string,EPosture> pair in s_PostureNameDic ) {
			if( nOut != (int)pair.Value ) { continue; }
			o_ePosture = pair.Value;
			return true;
		}
		Debug.LogWarning("Posture\"" + i_String + "\" not found.");
		// On failure the out value is MenuIdle, not a neutral value, so a caller that ignores the
		// result gets the menu idle posture.
		o_ePosture = EPosture._MenuBegin;
		return false;
	}
	//========================================================================================
	public static EPosture StringToPosture(string i_String) {
		EPosture o_ePosture;
		StringToPosture(i_String, out o_ePosture);
		return o_ePosture;
	}
	//========================================================================================
	public static bool IsValidPostureValue(int i_Value) {
		SetupPostureNameDic();
		foreach( KeyValuePair<string,EPosture> pair in s_PostureNameDic ) {
			if( i_Value != (int)pair.Value ) { continue; }
			return true;
		}
		return false;
	}
	//========================================================================================
	public static bool StringToExpression(string i_String, out EExpression o_eExpression) {
		SetupExpressionNameDic();
		if( s_ExpressionNameDic.TryGetValue(i_String.ToLower(), out o_eExpression) ) { return true; }
		int nOut;
		nOut = i_String.ToInt(-1);
		foreach( KeyValuePair<string,EExpression> pair in s_ExpressionNameDic ) {
			if( nOut != (int)pair.Value ) { continue; }
			o_eExpression = pair.Value;
			return true;
		}
		Debug.LogWarning("Expression\"" + i_String + "\" not found.");
		o_eExpression = EExpression.Normal;
		return false;
	}
	//========================================================================================
	public static EExpression StringToExpression(string i_String) {
		EExpression o_eExpression;
		StringToExpression(i_String, out o_eExpression);
		return o_eExpression;
	}
	//========================================================================================
	public static bool IsValidExpressionValue(int i_Value) {
		SetupExpressionNameDic();
		foreach( KeyValuePair<string,EExpression> pair in s_ExpressionNameDic ) {
			if( i_Value != (int)pair.Value ) { continue; }
			return true;
		}
		return false;
	}
	//========================================================================================
	private static int GetPostureBaseStateHash(EPosture i_ePosture) {
		switch( i_ePosture ) {
		case EPosture._ScenarioBegin:		return StateHash_Base_Pose01_Pose01;
		case EPosture.Pose02:			return StateHash_Base_Pose02_Pose02;
		case EPosture.Pose03:			return StateHash_Base_Pose03_Pose03;
		case EPosture.Pose04:			return StateHash_Base_Pose04_Pose04;
		case EPosture.Pose05:			return StateHash_Base_Pose05_Pose05;
		case EPosture.Pose06:			return StateHash_Base_Pose06_Pose06;
		case EPosture.Pose07:			return StateHash_Base_Pose07_Pose07;
		case EPosture.Pose08:			return StateHash_Base_Pose08_Pose08;
		case EPosture.Pose09:			return StateHash_Base_Pose09_Pose09;
		case EPosture.Pose10:			return StateHash_Base_Pose10_Pose10;
		case EPosture.Pose11:			return StateHash_Base_Pose11_Pose11;
		case EPosture.Pose12:			return StateHash_Base_Pose12_Pose12;
		case EPosture._OldScenarioBegin:	return StateHash_Base_Idle_Idle;
		case EPosture.Koshite:			return StateHash_Base_Koshite_Koshite;
		case EPosture.Onegai:			return StateHash_Base_Onegai_Onegai;
		case EPosture.OnegaiF:			return StateHash_Base_OnegaiF_OnegaiF;
		case EPosture.Udekumi:			return StateHash_Base_Udekumi_Udekumi;
		case EPosture.Maenomeri:			return StateHash_Base_Maenomeri_Maenomeri;
		case EPosture.Hohote:			return StateHash_Base_Hohote_Hohote;
		case EPosture.Nokezori:			return StateHash_Base_Nokezori_Nokezori;
		case EPosture.NokezoriF:			return StateHash_Base_NokezoriF_NokezoriF;
		case EPosture._MenuBegin:		return StateHash_Base_MenuIdle;
		case EPosture.MenuIdle_01:		return StateHash_Base_MenuIdle_01;
		case EPosture.MenuIdle_02:		return StateHash_Base_MenuIdle_02;
		case EPosture.MenuIdle_03:		return StateHash_Base_MenuIdle_03;
		default:				return StateHash_Base_Idle_Idle;
		}
	}
	/// <summary>
	/// The duration only decides whether to cross-fade: a positive value means yes, and zero or
	/// less means an immediate Play. The length itself is not passed on.
	/// </summary>
	public void ChangePosture(EPosture i_ePosture, float i_TransitionDuration) {
		if( m_Animator == null ) { return; }
		ChangePosture(i_ePosture, (0f < i_TransitionDuration));
	}
	/// <summary>
	/// Cross-fading is kept only when the current and target postures fall in the same range below
	/// 200: 1–99 with 1–99, or 100–199 with 100–199. From a menu posture (200 and up), or from a
	/// value below 1, it always plays directly.
	/// </summary>
	public void ChangePosture(EPosture i_ePosture, bool i_bCrossFade = true) {
		if( m_Animator == null ) { return; }
    // Example: Normal (100) to Hohote (106) keeps the cross-fade, Koshite (101) to Pose03 (3)
    // turns it off, and MenuIdle (200) to MenuIdle_01 (201) turns it off.
    if ( 200 <= (int)Posture) { i_bCrossFade = false; }
    else if ( 100 <= (int)Posture) { if( (int)i_ePosture < 100 || 200 <= (int)i_ePosture ) { i_bCrossFade = false; } }
    else if ( 1 <= (int)Posture) { if((int)i_ePosture < 1 || 100 <= (int)i_ePosture) { i_bCrossFade = false; } }
    else{ i_bCrossFade = false; }
		
		// The parameter is written in both cases. When cross-fading, only this parameter changes
		// and any move to the new state is left to the controller's transitions; otherwise Play
		// jumps to the state at once.
		Param_Posture = i_ePosture;
		if( i_bCrossFade == false ) { m_Animator.Play(GetPostureBaseStateHash(i_ePosture)); }
		// Stored after the change, so the range checks above compared against the previous
		// posture.
		m_ePosture = i_ePosture;
	}
	/// <summary>
	/// Replays the stored posture's base state with a direct Play and never cross-fades. The log
	/// line runs on every call.
	/// </summary>
	public void RestartPosture() {
     Debug.Log("Restart Posture=== " + m_ePosture.ToString());
    ChangePosture(m_ePosture, false);
  }
	//========================================================================================
	public void DoTouchReaction(EDamageAttr i_eDamageAttrs = EDamageAttr.None) {
		if( IsDoingIdleReaction		) { return; }
		if( IsDoingTouchReaction		) { return; }
		Param_DoTouchReaction = true;
	}
	//========================================================================================
	public void DoIdleReaction() {
		if( IsDoingIdleReaction		) { return; }
		if( IsDoingTouchReaction		) { return; }
		Param_DoIdleReaction = true;
	}
	//========================================================================================
	public void SetWeaponIdlePosture(AWeapon i_Weapon) {
		if ( i_Weapon != null && i_Weapon.WeaponDef != null){
      Param_WeaponType = i_Weapon.GetGripWeaponType();
      int stageHash =getWeaponStageHash(i_Weapon.GetGripWeaponType(),i_Weapon.UserGrip);
      // The full-path hash names the base layer, so the jump does not disturb the facial layer.
      m_Animator.Play(stageHash);
      m_Animator.SetBool(GameDef.UserGripAnimationParameter, i_Weapon.UserGrip);
		}
    else
    {
      // Passing false forces a direct Play of the stored posture, so the weapon idle state is left
      // at once.
      ChangePosture(Posture, false);
    }
	}

  /// <summary>
  /// Picks the weapon idle state for a weapon type. The grip flag only matters for the rocket
  /// launcher, where true selects the Grip state. Any type not listed, including Unknown, falls
  /// back to the MenuIdle hash.
  /// </summary>
  private int getWeaponStageHash(EWeaponType weaponType, bool useGrip=false)
  {
    int stageHash = StateHash_Base_MenuIdle;
    switch (weaponType)
    {
      case EWeaponType.AssaultRifle: stageHash = StateHash_Base_WeaponIdle_AssaultRifle; break;
      case EWeaponType.Shotgun: stageHash = StateHash_Base_WeaponIdle_Shotgun; break;
      case EWeaponType.Handgun: stageHash = StateHash_Base_WeaponIdle_Handgun; break;
      case EWeaponType.RocketLauncher:
        stageHash = useGrip?StateHash_Base_WeaponIdle_RocketLauncherGrip: StateHash_Base_WeaponIdle_RocketLauncher; break;
      case EWeaponType.HandGrenade: stageHash = StateHash_Base_WeaponIdle_HandGrenade; break;
      case EWeaponType.GrenadeLauncher: stageHash = StateHash_Base_WeaponIdle_GrenadeLauncher; break;
      case EWeaponType.SniperRifle: stageHash = StateHash_Base_WeaponIdle_SniperRifle; break;
      case EWeaponType.SubmachineGun: stageHash = StateHash_Base_WeaponIdle_SubmachineGun; break;
    }
    return stageHash;
  }

  //========================================================================================
  private int GetExpressionFacialStateHash(EExpression i_eExpression) {
		switch( i_eExpression ) {
		case EExpression.Normal:		return StateHash_Facial_Normal;
		case EExpression.Angry:		return StateHash_Facial_Angry;
		case EExpression.VeryAngry:	return StateHash_Facial_VeryAngry;
		case EExpression.Painful:		return StateHash_Facial_Painful;
		case EExpression.Sad:			return StateHash_Facial_Sad;
		case EExpression.Disesteem:	return StateHash_Facial_Disesteem;
		case EExpression.Bashful:	return StateHash_Facial_Bashful;
		case EExpression.Smile:		return StateHash_Facial_Smile;
		case EExpression.BigSmile:	return StateHash_Facial_BigSmile;
		case EExpression.Surprise:	return StateHash_Facial_Surprise;
		default:			return StateHash_Facial_Normal;
		}
	}
	//========================================================================================
	public void ChangeExpression(EExpression i_eExpression, float i_TransitionDuration) {
		if( m_Animator == null ) { return; }
		if( 0f < i_TransitionDuration ) { m_Animator.CrossFadeInFixedTime(GetExpressionFacialStateHash(i_eExpression), i_TransitionDuration); }
		else { m_Animator.Play(GetExpressionFacialStateHash(i_eExpression)); }
		m_eExpression = i_eExpression;
	}
	//========================================================================================
	public void ChangeExpression(EExpression i_eExpression, bool i_bCrossFade = true) {
		ChangeExpression(i_eExpression, (i_bCrossFade == false) ? 0f : 0.2f);
	}


	//========================================================================================
	private bool ParseHandMeshParams(string i_Params, out int o_Posture, out int o_Index, out bool o_bL, out bool o_bR) {
		string[] aParamString = i_Params.Split(new char[]{ ';' });
		if( aParamString.Length == 2 ) {
			EPosture ePosture;
			if( StringToPosture(aParamString[0], out ePosture) ) {
				o_Posture	= (int)ePosture;
				// The index text goes through ToInt with 0, so the index and posture fields use
				// different defaults.
				o_Index		= aParamString[1].ToInt(0);
				o_bL		= true;
				o_bR		= true;
				return true;
			}
		} else if( aParamString.Length == 3 ) {
			EPosture ePosture;
			if( StringToPosture(aParamString[0], out ePosture) ) {
				o_Posture	= (int)ePosture;
				o_Index		= aParamString[1].ToInt(0);
				// The letters are matched case-sensitively, so "l" or "r" selects neither hand. A
				// third field with neither letter still parses successfully, but
				// AnimEvent_HandMesh then stops before the callback.
				o_bL		= (0 <= aParamString[2].IndexOf('L'));
				o_bR		= (0 <= aParamString[2].IndexOf('R'));
				return true;
			}
		}
		o_Posture		= -1;
		o_Index		= -1;
		o_bL			= false;
		o_bR			= false;
		return false;
	}
	/// <summary>
	/// Receives animation events that carry a string. While the base layer is transitioning, an
	/// event whose posture differs from the Posture parameter is dropped, so during a blend only
	/// events tagged with the target posture reach the callback.
	/// </summary>
	public void AnimEvent_HandMesh(string i_Params) {
		if( m_AnimEventCallback_HandMesh == null ) { return; }
		int nPosture;
		int nIndex;
		bool bL;
		bool bR;
		if( ParseHandMeshParams(i_Params, out nPosture, out nIndex, out bL, out bR) == false ) { return; }

		CAnimatorController.ILayerInfo LayerInfo_BaseLayer = GetLayerInfo(LayerIndex_BaseLayer);
		if( LayerInfo_BaseLayer.IsInTransition ) {
			// Param_Posture holds the animator's integer. A posture written by name or by number
			// in the event compares the same way; for example, "Onegai" and "102" both compare as
			// 102.
			if( (int)Param_Posture != nPosture ) { return; }
		}
		// With neither hand selected there is nothing to change, so the callback is skipped.
		if( (bL == false) && (bR == false) ) { return; }
		m_AnimEventCallback_HandMesh.Invoke(nIndex, bL, bR);
	}

	//========================================================================================
	private bool ParseExpressionParams(string i_Params, out int o_Expression, out float o_TransitionDuration) {
		string[] aParamString = i_Params.Split(new char[]{ ';' });
		if( aParamString.Length == 1 ) {
			EExpression eExpression;
			if( StringToExpression(aParamString[0], out eExpression) ) {
				o_Expression			= (int)eExpression;
				o_TransitionDuration	= 0f;
				return true;
			}
		} else if( aParamString.Length == 2 ) {
			EExpression eExpression;
			if( StringToExpression(aParamString[0], out eExpression) ) {
				o_Expression			= (int)eExpression;
				o_TransitionDuration	= aParamString[1].ToFloat(0f);
				return true;
			}
		}
		o_Expression			= -1;
		o_TransitionDuration	= 0f;
		return false;
	}
	/// <summary>
	/// Receives animation events that carry a string. It passes the parsed expression and duration
	/// to the assigned callback instead of changing the facial layer itself.
	/// </summary>
	public void AnimEvent_Expression(string i_Params) {
		if( m_AnimEventCallback_Expression == null ) { return; }
		int nExpression;
		float fTransitionDuration;
		if( ParseExpressionParams(i_Params, out nExpression, out fTransitionDuration) == false ) { return; }
		EExpression eExpression = (EExpression)nExpression;
		// Rejects any integer that is not an EExpression member before the cast value reaches the
		// callback.
		if( Enum.IsDefined(typeof(EExpression), eExpression) == false ) { return; }
		m_AnimEventCallback_Expression.Invoke(eExpression, fTransitionDuration);
	}

	//========================================================================================
	protected override void Awake() {
		base.Awake();
		for( int i = 0; i < m_aLayerInfos.Length; ++i ) {
			if( m_aLayerInfos[i].m_Name == LayerName_BaseLayer	) { m_LayerIndex_BaseLayer = i; }
			else if( m_aLayerInfos[i].m_Name == LayerName_Facial	) { m_LayerIndex_Facial	= i; }
		}
	}

	//========================================================================================
	protected override void OnAnimatorMove() {
		// 何もしない。
	}
  
  /// <summary>
  /// Sets the bool parameter named by GameDef.weaponIdleActionParameter to true. No member of this
  /// class sets it back to false.
  /// </summary>
  public void forcePlayIDleAction()
  {
    m_Animator.SetBool(GameDef.weaponIdleActionParameter, true);
  }

  /// <summary>
  /// Jumps directly to a state given by name, hashing the string on each call. The stored posture
  /// and expression do not change, so Posture and Expression may no longer describe what is
  /// playing.
  /// </summary>
  public void forcePlayAnimation(string animationName)
  {
    m_Animator.Play(animationName);
  }
}
