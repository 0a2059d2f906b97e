/// <summary>
/// Reply command numbers the socket path handles itself (request + 1, and the 9901xx errors);
/// each is the CmdNo of the Pb message named beside it.
/// </summary>
public enum WebSocketRespCommandID : uint
{
    GAME_START                  = 10001,    // PBGameStartResp
    PLAYER_REGISTER             = 10111,    // PBPlayerRegisterResp
    ERROR_SERVER_INTERNAL       = 990101,   // PBErrorOnServer
    ERROR_SESSION               = 990201,   // PBErrorSessionInvalid
    ERROR_DISABLED_USER_AUTH    = 990301,   // PBErrorAuthDisabled
    ERROR_MAINTENANCE           = 990401,   // PBErrorMaintenance
}
