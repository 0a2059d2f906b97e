/*
 * Singleton holding in-game UI assets: a grayscale material, per-weapon-type sprite sets, and ally
 * and enemy colours.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲーム内のUI周りのリソースを保持するクラス
/// Uiフォルダに置きたいところだがCMonoSingleton系はResourcesフォルダの直下である必要があるため
/// ここで妥協
/// </summary>
public class UIIngameResources : CMonoSingleton<UIIngameResources>
{
	[Serializable]
	public class SpriteSet
	{
		public EWeaponType weaponType;
		public Sprite full;
		public Sprite used;
		public Sprite weaponIcon;
	}

	public Material GrayScaleMaterial;
	public List<SpriteSet> spriteSets;

	public Color AllyColor;
	public Color EnemyColor;

	/// <summary>
	/// Returns the first matching set, so later sets with the same type are ignored; the fallback
	/// needs spriteSets to be non-empty.
	/// </summary>
	public SpriteSet GetSetForWeaponType(EWeaponType t)
	{
		foreach (SpriteSet s in spriteSets)
		{
			if (s.weaponType == t)
			{
				return s;
			}
		}

		//見つからなければ0番にフォールバックする
		return spriteSets[0];
	}
}
