/*
 * Serializable pair of a weapon rarity, stored as an int, and the success-rate bonus that applies
 * to it.
 */
using UnityEngine;
using System;

[Serializable]
public class CReinforceSuccessUp
{
    public int weaponRarety;
    public float rate;
}
