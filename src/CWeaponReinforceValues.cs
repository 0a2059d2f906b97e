/// <summary>
/// Holds ten weapon reinforcement values, eight float and two int, and returns each through a
/// read-only interface property that mirrors the public field of the same meaning. Nothing is
/// computed or checked, so every value, negative included, comes back exactly as stored. The empty
/// constructor leaves all fields at zero. The class has no setter, copy or parse method, so values
/// change only when the public fields are assigned directly.
/// </summary>
public class CWeaponReinforceValues : IWeaponReinforceValues
{
    public float reinforceFireInterval;
    public float reinforceMuzzleBlur;
    public float reinforceDamageToHuman;
    public float reinforceDamageToMaterial;
    public float reinforceDamageAreaMaxRange;
    public float reinforceMaxRange;
    public int reinforceMaxMagazineAmmoCount;
    public int reinforceMaxSpareAmmoCount;
    public float reinforceMaxBalisticAngle;
    public float reinforceMinBalisticAngle;

    public CWeaponReinforceValues()
    {
    }

    public float ReinforceFireInterval
    {
        get
        {
            return this.reinforceFireInterval;
        }
    }


    public float ReinforceMuzzleBlur
    {
        get
        {
            return this.reinforceMuzzleBlur;
        }
    }

    public float ReinforceDamageToHuman
    {
        get
        {
            return this.reinforceDamageToHuman;
        }
    }

    public float ReinforceDamageToMaterial
    {
        get
        {
            return this.reinforceDamageToMaterial;
        }
    }

    public float ReinforceDamageAreaMaxRange
    {
        get
        {
            return this.reinforceDamageAreaMaxRange;
        }
    }

    public int ReinforceMaxMagazineAmmoCount
    {
        get
        {
            return this.reinforceMaxMagazineAmmoCount;
        }
    }

    public int ReinforceMaxSpareAmmoCount
    {
        get
        {
            return this.reinforceMaxSpareAmmoCount;
        }
    }

    public float ReinforceMaxBalisticAngle
    {
        get
        {
            return this.reinforceMaxBalisticAngle;
        }
    }

    public float ReinforceMinBalisticAngle
    {
        get
        {
            return this.reinforceMinBalisticAngle;
        }
    }

    public float ReinforceMaxRange
    {
        get
        {
            return reinforceMaxRange;
        }
    }
}
