/*
 * Defines the data held by the weapon list response: a list of Weapon entries, each with status,
 * level and repair fields plus a required WeaponReinforceParam of float and ammo-count tuning
 * values. Wire encoding lives in the matching Serialization partial, and CommandNo supplies CmdNo
 * in the extension partial.
 */
namespace Pb {

  [System.Serializable]
    public partial class PBPlayerWeaponResp : PBBase
  {

      public PBPlayerWeaponResp() {}
    
    [System.Serializable]
    public partial class WeaponReinforceParam {
    
      public WeaponReinforceParam() {}
      
      public float FireInterval { get; set; }
      public float MuzzleBlur { get; set; }
      public float DamageToHuman { get; set; }
      public float DamageToMaterial { get; set; }
      public float DamageAreaMaxRange { get; set; }
      public int MaxMagazineAmmoCount { get; set; }
      public int MaxSpareAmmoCount { get; set; }
      public float MaxBalisticAngle { get; set; }
      public float MinBalisticAngle { get; set; }
      public float MaxRange { get; set; }
    }
      
      
    [System.Serializable]
    public partial class Weapon {
    
      public Weapon() {}
      public long Id { get; set; }
      public int WeaponId { get; set; }
      public int Level { get; set; }
      public int Fatigue { get; set; }
      public long RepairBeginDate { get; set; }
      public long RepairEndDate { get; set; }
      public int WeaponStatus { get; set; }
      public PBPlayerWeaponResp.WeaponType WeaponType { get; set; }
      public int RepairSec { get; set; }
      public int RepairMedal { get; set; }
      public PBPlayerWeaponResp.WeaponReinforceParam WeaponReinforceParam { get; set; }
    }
      /// <summary>
      /// Stays null after construction; the deserializers create it on demand, and Serialize writes
      /// nothing when it is null.
      /// </summary>
      public System.Collections.Generic.List<PBPlayerWeaponResp.Weapon> Weapons { get; set; }

    public enum CommandNo {
      COMMAND_NO=40001
    }

    /// <summary>
    /// Values are cast straight to and from the wire integer, so numbers outside this list can
    /// appear.
    /// </summary>
    public enum WeaponType {
      UNKNOWN = 0,
      ASSAULT_RIFLE = 1,
      SHOTGUN = 2,
      HANDGUN = 3,
      ROCKET_LAUNCHER = 4,
      HAND_GRENADE = 5,
      GRENADE_LAUNCHER = 6,
      SNIPER_RIFLE = 7,
      SUBMACHINEGUN = 8,
      ETC = 100
    }
  }
}
