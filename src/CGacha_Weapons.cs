/*
 * Weapons-gacha category that adds nothing to CGacha_BaseCategory and inherits all its behavior.
 */
using UnityEngine;

public class CGacha_Weapons : CGacha_BaseCategory{
	
}
