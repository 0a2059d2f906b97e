/// <summary>
/// User settings: BGM, SE and voice volumes with mute flags, a sensitivity, and four notification
/// values held as floats.
/// </summary>
public interface IUserConfigData
{
    float BgmVolume { get; }
    float SeVolume { get; }
    float VoiceVolume { get; }
    bool BgmMute { get; }
    bool SeMute { get; }
    bool VoiceMute { get; }
    float Sensitivity { get; }
    float BattleNotification { get; }
    float ClanNotification { get; }
    float EventNotification { get; }
    float InfoNotification { get; }
}
