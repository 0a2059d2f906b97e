/*
 * Holds the player's settings: volume and mute for BGM, sound effects and voice, an input
 * sensitivity, and four notification values. Values come from Clear's defaults, from CopyFrom on
 * another settings record, or from ParseSaveDataString reading the comma-separated 'key#value'
 * text that MakeSaveDataString writes. Only CopyFrom with a non-null source pushes the volumes and
 * mute flags to the audio manager. Clear and ParseSaveDataString change the fields alone, so after
 * those calls the audio manager keeps the settings it had before.
 */
using System.Globalization;

public class CUserConfigData : IUserConfigData
{
    public float bgmVolume;
    public float seVolume;
    public float voiceVolume;
    /// <summary>
    /// Clear sets sensitivity to 0.5, while the volume and notification floats default to 1.0.
    /// </summary>
    public float sensitivity;
    public float battleNotification;
    public float clanNotification;
    public float eventNotification;
    public float infoNotification;

    public bool bgmMute;
    public bool seMute;
    public bool voiceMute;


    /// <summary>
    /// These keys name the fields in the save string. If a key is renamed, values saved under the
    /// old key go unread on the next parse.
    /// </summary>
    private const string Str_BgmVolume = "BgmVol";

    private const string Str_SeVolume = "SeVol";

    private const string Str_VoiceVolume = "VoiceVol";

    private const string Str_Sensitivity = "Sensitivity";

    private const string Str_BattleNotification = "BattleNofi";

    private const string Str_ClanNotification = "ClanNofi";

    private const string Str_EventNotification = "EventNofi";

    private const string Str_InfoNotification = "InfoNofi";

    private const string Str_BgmMute = "BgmMute";

    private const string Str_SeMute = "SeMute";

    private const string Str_VoiceMute = "VoiceMute";


    public CUserConfigData()
    {
        Clear();
    }

    /// <summary>
    /// Because this constructor goes through CopyFrom, building from a non-null record also sets
    /// the audio manager's volumes and mutes; a null source only runs Clear.
    /// </summary>
    public CUserConfigData(IUserConfigData i_Data)
    {
        CopyFrom(i_Data);
    }


    public float BgmVolume { get { return this.bgmVolume; } }

    public float SeVolume { get { return this.seVolume; } }

    public float VoiceVolume { get { return this.voiceVolume; } }

    public bool BgmMute { get { return this.bgmMute; } }

    public bool SeMute { get { return this.seMute; } }

    public bool VoiceMute { get { return this.voiceMute; } }

    public float Sensitivity { get { return this.sensitivity; } }

    public float BattleNotification { get { return this.battleNotification; } }

    public float ClanNotification { get { return this.clanNotification; } }

    public float EventNotification { get { return this.eventNotification; } }

    public float InfoNotification { get { return this.infoNotification; } }


    /// <summary>
    /// Resets to full volume 1.0, sensitivity 0.5, notification values 1.0 and no mutes, without
    /// telling the audio manager.
    /// </summary>
    public void Clear()
    {
        bgmVolume =
            seVolume =
            voiceVolume =
                1.0f;

        sensitivity = 0.5f;
        battleNotification =
            clanNotification =
            eventNotification =
            infoNotification =
                1.0f;

        bgmMute =
            seMute =
            voiceMute =
                false;
    }

    public void CopyFrom(IUserConfigData i_Data)
    {
        if (i_Data != null)
        {
            this.bgmVolume = i_Data.BgmVolume;
            this.seVolume = i_Data.SeVolume;
            this.voiceVolume = i_Data.VoiceVolume;
            this.sensitivity = i_Data.Sensitivity;
            this.battleNotification = i_Data.BattleNotification;
            this.clanNotification = i_Data.ClanNotification;
            this.eventNotification = i_Data.EventNotification;
            this.infoNotification = i_Data.InfoNotification;
            this.bgmMute = i_Data.BgmMute;
            this.seMute = i_Data.SeMute;
            this.voiceMute = i_Data.VoiceMute;

            // The three volumes and three mute flags are applied to the matching audio categories;
            // sensitivity and the notification values are only stored.
            CMonoSingleton<CAdxManager>.Instance.SetVolume(CAdxManager.CategoryType.BGM, this.bgmVolume);
            CMonoSingleton<CAdxManager>.Instance.SetVolume(CAdxManager.CategoryType.SE, this.seVolume);
            CMonoSingleton<CAdxManager>.Instance.SetVolume(CAdxManager.CategoryType.VOICE, this.voiceVolume);
            CMonoSingleton<CAdxManager>.Instance.SetMute(CAdxManager.CategoryType.BGM, this.bgmMute);
            CMonoSingleton<CAdxManager>.Instance.SetMute(CAdxManager.CategoryType.SE, this.seMute);
            CMonoSingleton<CAdxManager>.Instance.SetMute(CAdxManager.CategoryType.VOICE, this.voiceMute);
        }
        else
        {
            // A null source resets the fields without touching the audio manager.
            Clear();
        }
    }


    public override bool Equals(System.Object i_Obj)
    {
        if (i_Obj == null || !this.GetType().Equals(i_Obj.GetType()))
        {
            return false;
        }
        CUserConfigData cp = (CUserConfigData)i_Obj;
        // All eleven fields must match, and the floats are compared with exact ==.
        return
            this.bgmVolume == cp.bgmVolume &&
            this.seVolume == cp.seVolume &&
            this.voiceVolume == cp.voiceVolume &&
            this.sensitivity == cp.sensitivity &&
            this.battleNotification == cp.battleNotification &&
            this.clanNotification == cp.clanNotification &&
            this.eventNotification == cp.eventNotification &&
            this.infoNotification == cp.infoNotification &&
            this.bgmMute == cp.bgmMute &&
            this.seMute == cp.seMute &&
            this.voiceMute == cp.voiceMute;
    }

    public override int GetHashCode()
    {
        // Equal records always hash alike, because every field that Equals compares is included in
        // the XOR.
        return
            this.bgmVolume.GetHashCode() ^
            this.seVolume.GetHashCode() ^
            this.voiceVolume.GetHashCode() ^
            this.sensitivity.GetHashCode() ^
            this.battleNotification.GetHashCode() ^
            this.clanNotification.GetHashCode() ^
            this.eventNotification.GetHashCode() ^
            this.infoNotification.GetHashCode() ^
            this.bgmMute.GetHashCode() ^
            this.seMute.GetHashCode() ^
            this.voiceMute.GetHashCode();
    }


    public string MakeSaveDataString()
    {
        string s = string.Empty;

        // Floats are written with the invariant culture, so the decimal mark never collides with
        // the ',' split.
        s += CUserConfigData.Str_BgmVolume + '#' + this.bgmVolume.ToString(CultureInfo.InvariantCulture);
        s += ',';
        s += CUserConfigData.Str_SeVolume + '#' + this.seVolume.ToString(CultureInfo.InvariantCulture);
        s += ',';
        s += CUserConfigData.Str_VoiceVolume + '#' + this.voiceVolume.ToString(CultureInfo.InvariantCulture);
        s += ',';
        s += CUserConfigData.Str_Sensitivity + '#' + this.sensitivity.ToString(CultureInfo.InvariantCulture);
        s += ',';
        s += CUserConfigData.Str_BattleNotification + '#' + this.battleNotification.ToString(CultureInfo.InvariantCulture);
        s += ',';
        s += CUserConfigData.Str_ClanNotification + '#' + this.clanNotification.ToString(CultureInfo.InvariantCulture);
        s += ',';
        s += CUserConfigData.Str_EventNotification + '#' + this.eventNotification.ToString(CultureInfo.InvariantCulture);
        s += ',';
        s += CUserConfigData.Str_InfoNotification + '#' + this.infoNotification.ToString(CultureInfo.InvariantCulture);
        s += ',';
        // Bools are written by ToString as 'True' or 'False'.
        s += CUserConfigData.Str_BgmMute + '#' + this.bgmMute.ToString();
        s += ',';
        s += CUserConfigData.Str_SeMute + '#' + this.seMute.ToString();
        s += ',';
        s += CUserConfigData.Str_VoiceMute + '#' + this.voiceMute.ToString();
        return s;
    }

    public bool ParseSaveDataString(string i_Str)
    {
        if (!string.IsNullOrEmpty(i_Str))
        {
            // # カンマ区切りのデータ.
            string[] data = i_Str.Split(',');
            foreach (string str in data)
            {
                // Pieces without exactly one '#' and pieces with unknown keys are skipped. A
                // missing key keeps the field's earlier value, so 'SeVol#0.3' on its own changes
                // only seVolume.
                string[] param = str.Split('#');
                if (param.Length != 2)
                {
                    continue;
                }

                if (param[0] == CUserConfigData.Str_BgmVolume)
                {
                    this.bgmVolume = param[1].ToFloat(1.0f);
                }
                else if (param[0] == CUserConfigData.Str_SeVolume)
                {
                    this.seVolume = param[1].ToFloat(1.0f);
                }
                else if (param[0] == CUserConfigData.Str_VoiceVolume)
                {
                    this.voiceVolume = param[1].ToFloat(1.0f);
                }
                else if (param[0] == CUserConfigData.Str_Sensitivity)
                {
                    this.sensitivity = param[1].ToFloat(1.0f);
                }
                else if (param[0] == CUserConfigData.Str_BattleNotification)
                {
                    this.battleNotification = param[1].ToFloat(1.0f);
                }
                else if (param[0] == CUserConfigData.Str_ClanNotification)
                {
                    this.clanNotification = param[1].ToFloat(1.0f);
                }
                else if (param[0] == CUserConfigData.Str_EventNotification)
                {
                    this.eventNotification = param[1].ToFloat(1.0f);
                }
                else if (param[0] == CUserConfigData.Str_InfoNotification)
                {
                    this.infoNotification = param[1].ToFloat(1.0f);
                }
                else if (param[0] == CUserConfigData.Str_BgmMute)
                {
                    this.bgmMute = param[1].ToBool();
                }
                else if (param[0] == CUserConfigData.Str_SeMute)
                {
                    this.seMute = param[1].ToBool();
                }
                else if (param[0] == CUserConfigData.Str_VoiceMute)
                {
                    this.voiceMute = param[1].ToBool();
                }
            }

            // Any non-empty string succeeds, even one with no recognised key; only null or empty
            // input reaches Clear and returns false.
            return true;
        }

        // # 不正値の場合は初期化.
        Clear();
        return false;
    }
}
