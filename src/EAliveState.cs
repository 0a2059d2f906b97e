/// <summary>
/// None (also Off) is a pawn not started yet; Downed can still be rescued, Dead cannot.
/// </summary>
public enum EAliveState
{
	None = 0,
	Off = None,
	Alive,
	Downed,
	Dead,
}
