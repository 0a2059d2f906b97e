/*
 * Byte-sized cache options for network events; the gap at 8 and 9 is kept so each member retains
 * its explicit number.
 */
using System;

public enum EventCaching : byte
{
    DoNotCache = 0,
    /// <summary>
    /// Referencing these members raises an Obsolete warning that names the member to use instead.
    /// </summary>
    [Obsolete("Use AddToRoomCache instead.")] MergeCache = 1,
    [Obsolete("Use AddToRoomCache instead.")] ReplaceCache = 2,
    [Obsolete("Use RemoveFromRoomCache instead.")] RemoveCache = 3,
    AddToRoomCache = 4,
    AddToRoomCacheGlobal = 5,
    RemoveFromRoomCache = 6,
    RemoveFromRoomCacheForActorsLeft = 7,
    SliceIncreaseIndex = 10,
    SliceSetIndex = 11,
    SlicePurgeIndex = 12,
    SlicePurgeUpToIndex = 13,
}
