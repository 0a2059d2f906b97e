/// <summary>
/// Older name of the character reinforce state: a character is usable while no reinforce is set.
/// </summary>
public static class EUserCharacterReinforceState
{
	public const EReinforceState Usable = EReinforceState.None;
}
