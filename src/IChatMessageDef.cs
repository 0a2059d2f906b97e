/*
 * Read-only definition of a chat message: id, owning character, type, text, name, icon, sound cue,
 * category and whether the user has it.
 */
using System;

public interface IChatMessageDef
{
    int Id { get; }

    ECharacter Character { get; }
    EChatMessageType Type { get; }

    string Message { get; }
    string Name { get; }
    string IconResPath { get; }

    int CueId { get; }
    int Category { get; }

    bool IsUserHave { get; }
}
