using System;

/// <summary>
/// Kind of a health change (low bits) and its flags.
/// </summary>
[Flags]
public enum EAddHealthAttr
{
	None = 0,
	Type_Damage = 1 << 0,
	Type_Heal = 1 << 1,
	Flag_IgnoreAliveState = 1 << 8,
}
