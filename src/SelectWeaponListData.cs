/*
 * User weapon record with an added pickup flag, initially false.
 */
using UnityEngine;

public class SelectWeaponListData : CUserWeaponData
{
    public SelectWeaponListData(IUserWeaponData data)
        : base(data)
    {
        isPickuped = false;
    }

    public bool isPickuped { get; set; }
}
