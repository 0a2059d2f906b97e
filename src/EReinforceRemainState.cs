/// <summary>
/// Older name of the character reinforce state: a character may be chosen while no reinforce is set.
/// </summary>
public static class EReinforceRemainState
{
	public const EReinforceState EnableReinforce = EReinforceState.None;
}
