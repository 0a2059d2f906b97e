/// <summary>
/// ブーストアイテム効果.
/// </summary>	
[System.Serializable]
public class CBoostEffect : IBoostEffect
{
	/// <summary>
	/// 効果.
	/// </summary>
	public EBoostEffect			eEffect;

	/// <summary>
	/// 効果値.
	/// </summary>
	public float				factor;

	/// <summary>
	/// 効果.
	/// </summary>
	public EBoostEffect Effect { get { return this.eEffect; } }

	/// <summary>
	/// 効果値.
	/// </summary>
	public float Factor { get { return this.factor; } }
}
