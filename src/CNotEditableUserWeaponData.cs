/*
 * Weapon data record meant to stay fixed after construction. The constructor fills in the owner
 * and weapon IDs and then sets a flag. Every overridden setter checks that flag and logs an error
 * through Debug.LogError when it is set. The log does not block the write: each setter still
 * passes the value on to the base property, so the record changes anyway and the logged error is
 * the only signal. Getters are not overridden and read straight from the base class.
 */
using System;
using UnityEngine;

using ExitGames.Client.Photon;

public class CNotEditableUserWeaponData : CUserWeaponData
{
    //! 編集禁止
    private bool editForbidden = false;

    public CNotEditableUserWeaponData(long i_BelongingId, int i_WeaponId)
        : base()
    {
        // The flag is cleared before Clear() and the two assignments below, so any overridden
        // setter they reach logs nothing during construction.
        editForbidden = false;

        Clear();
        // These two assignments go through the overridden setters, which still see the flag as
        // false.
        belongingId = i_BelongingId;
        weaponId = i_WeaponId;

        // From here on, every setter in this class logs an error on each call, even when it writes
        // an unchanged value.
        editForbidden = true;
    }

    // UserWeaponBelongingId
    public override long belongingId
    {
        set
        {
            // The check logs but does not return, so the assignment below always runs.
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [belongingId]");
            }
            base.belongingId = value;
        }
    }

    // WeaponId
    public override int weaponId
    {
        set
        {
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [weaponId]");
            }
            base.weaponId = value;
        }
    }

    // WeaponFatigue
    public override float fatigue
    {
        set
        {
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [fatigue]");
            }
            base.fatigue = value;
        }
    }

    // WeaponLevel
    public override int level
    {
        set
        {
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [level]");
            }
            base.level = value;
        }
    }

    // WeaponState
    public override EWeaponState eState
    {
        set
        {
            // The state setter follows the same rule: a locked record still takes the new state
            // after the error is logged.
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [eState]");
            }
            base.eState = value;
        }
    }

    // WeaponRepairBeginData
    public override DateTime repairBeginDate
    {
        set
        {
            // Both repair dates behave alike. A locked record can still have its repair window
            // moved, with one error logged for each date set.
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [repairBeginDate]");
            }
            base.repairBeginDate = value;
        }
    }

    // WeaponRepairEndData
    public override DateTime repairEndDate
    {
        set
        {
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [repairEndDate]");
            }
            base.repairEndDate = value;
        }
    }

    // 射撃間隔強化値
    public override float reinforceFireInterval
    {
        set
        {
            // Each reinforce setter below puts its own property name in the message, so the log
            // shows which field was written.
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [reinforceFireInterval]");
            }
            base.reinforceFireInterval = value;
        }
    }

    // マズルブラー
    public override float reinforceMuzzleBlur
    {
        set
        {
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [reinforceMuzzleBlur]");
            }
            base.reinforceMuzzleBlur = value;
        }
    }

    // 対人ダメージ
    public override float reinforceDamageToHuman
    {
        set
        {
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [reinforceDamageToHuman]");
            }
            base.reinforceDamageToHuman = value;
        }
    }

    // 対製ダメージ（銃に直接当たった時）
    public override float reinforceDamageToMaterial
    {
        set
        {
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [reinforceDamageToMaterial]");
            }
            base.reinforceDamageToMaterial = value;
        }
    }

    // ダメージ減衰開始距離
    public override float reinforceDamageAreaMaxRange
    {
        set
        {
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [reinforceDamageAreaMaxRange]");
            }
            base.reinforceDamageAreaMaxRange = value;
        }
    }
    // 射程距離
    public override float reinforceMaxRange
    {
        set
        {
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [reinforceMaxRange]");
            }
            base.reinforceMaxRange = value;
        }
    }
    // 装填数最大値
    public override int reinforceMaxMagazineAmmoCount
    {
        set
        {
            // The ammo limits are ints and are written as given after the log. No range check is
            // made here.
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [reinforceMaxMagazineAmmoCount]");
            }
            base.reinforceMaxMagazineAmmoCount = value;
        }
    }
    // 待機リロード数最大値
    public override int reinforceMaxSpareAmmoCount
    {
        set
        {
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [reinforceMaxSpareAmmoCount]");
            }
            base.reinforceMaxSpareAmmoCount = value;
        }
    }
    // 弾道最大角度
    public override float reinforceMaxBalisticAngle
    {
        set
        {
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [reinforceMaxBalisticAngle]");
            }
            base.reinforceMaxBalisticAngle = value;
        }
    }
    // 弾道最小角度
    public override float reinforceMinBalisticAngle
    {
        set
        {
            if (editForbidden)
            {
                Debug.LogError("ERROR : Try Edit DustWeapon [reinforceMinBalisticAngle]");
            }
            base.reinforceMinBalisticAngle = value;
        }
    }
}
