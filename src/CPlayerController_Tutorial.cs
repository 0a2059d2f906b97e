/*
 * Declares the tutorial player controller and its enum of HUD limit categories.
 */
using UnityEngine;

public class CPlayerController_Tutorial : CPlayerController
{
    public enum ETutorialHudLimit
    {
        Camera,
        Move,
        AimAttack,
        WeaponChange,
        ClimbCover,
        ClassSkill,
    }
}
