using System;

/// <summary>
/// One effect of a base map and its factor.
/// </summary>
[Serializable]
public struct SMapEffectInfo
{
	public EMapEffectType eEffectType;
	public float fEffectFactor;
}
