/// <summary>
/// Matching room states; Unknown is zero, the rest count upward.
/// </summary>
public enum EMatchingRoomState
{
	Unknown = 0,
	BeforeAutoOpen,
	WaitEntryPlayer,
	TeamMatching,
	SelectMap,
	ReadyToStart,
}
