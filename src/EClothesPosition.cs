using System;

/// <summary>
/// 着せ替え部位 (flags: a set piece covers several slots; gacha rewards pass 4 and 8 for the accessories)
/// </summary>
[Flags]
public enum EClothesPosition
{
	None			= 0,
	Tops			= 1 << 0,
	Bottoms			= 1 << 1,
	TopsAndBottoms	= Tops | Bottoms,
	AccessoryHead	= 1 << 2,
	AccessoryFace	= 1 << 3,
	AccessoryAll	= AccessoryHead | AccessoryFace,
	All				= TopsAndBottoms | AccessoryAll,
}
