using System;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>Used to store info about a friend's online state and in which room he/she is.</summary>
public class FriendInfo
{
    public string Name { get; protected internal set; }

    public bool IsOnline { get; protected internal set; }

    public string Room { get; protected internal set; }

    public bool IsInRoom
    {
        // Online with a null or empty Room counts as not in a room.
        get { return this.IsOnline && !String.IsNullOrEmpty(this.Room); }
    }

    public override string ToString()
    {
        // Gives "playing" when in a room, "on master" when online without one, and otherwise
        // "offline".
        return string.Format("{0}\t is: {1}", this.Name, this.IsOnline ? (this.IsInRoom ? "playing" : "on master") : "offline");
    }
}
