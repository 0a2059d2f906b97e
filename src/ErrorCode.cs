/// <summary>
/// Photon operation error codes the matching code reacts to (the numbers Photon's
/// OnPhoton...Failed callbacks pass as codeAndMsg[0]).
/// </summary>
public static class ErrorCode
{
    public const short NoRandomMatchFound = 32760;              // JoinRandom: no open room matched
    public const short JoinFailedFoundInactiveJoiner = 32749;   // Join: this user is still an inactive member; rejoin instead
}
