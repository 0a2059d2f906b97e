/*
 * Extension that reports whether a GameObject is active in its hierarchy.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public static class GameObjectExtensions
{
    public static bool GetActive(this GameObject target)
    {
        return target.activeInHierarchy;
    }
}
