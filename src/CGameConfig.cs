/// <summary>
/// Collects start-up settings in three nested groups, system, server and game, with the constructor
/// setting defaults such as 60 frames per second, listen port 55500 and the Building field.
/// GetCurrentGameRuleAndStoryID resolves the active rule and story, both starting at 0. With story
/// 0 the rule is gameRuleId, or the custom rule definition's Id when that is 0 and the definition
/// is valid; with a nonzero story the rule comes from that story's definition in the resource
/// database. A missing story definition returns rule 0 at once, while any other path that ends at
/// rule 0 gets the fallback 100000001. The two properties each run this whole resolution per read.
/// </summary>
public class CGameConfig
{
    /////////////////////////////////////
    // public class Field
    /////////////////////////////////////
    public class CSystemSettings
    {
        public int targetFrameRate;
    };
    public CSystemSettings m_SystemSettings = new CSystemSettings();


    /////////////////////////////////////
    // public class ServerSettings
    /////////////////////////////////////
    public class CServerSettings
    {
        // Standalone server
        public bool bDedicatedServer = false;

        // Listen server
        public int listenPort;

        // Room
        public string roomName = null;
        public string unixSocketName;        // Unix socket name to listen for incomming clients.

        // Client
        public string ip;
    };
    public CServerSettings m_ServerSettings = new CServerSettings();


    /////////////////////////////////////
    // publc class GameSettings
    /////////////////////////////////////
    public class CGameSettings
    {
        public int storyId = 0;
        public int gameRuleId = 0;
        public CGameRuleDef customGameRuleDef;
        public EGameFieldType gameFieldId;
        public int baseMapIdTeam0 = 0;
        public int baseMapIdTeam1 = 0;

        public bool isTestMode = false;
    };
    public CGameSettings m_GameSettings = new CGameSettings();



    /////////////////////////////////////
    // populic accessors
    /////////////////////////////////////
    public int CurrentGameRuleID
    {
        get
        {
            int l_GameRuleID;
            int l_StoryID;
            GetCurrentGameRuleAndStoryID(out l_GameRuleID, out l_StoryID);
            return l_GameRuleID;
        }
    }

    public int CurrentStoryID
    {
        get
        {
            int l_GameRuleID;
            int l_StoryID;
            GetCurrentGameRuleAndStoryID(out l_GameRuleID, out l_StoryID);
            return l_StoryID;
        }
    }

    /////////////////////////////////////
    // energe Methods
    /////////////////////////////////////
    public CGameConfig()
    {
        m_SystemSettings.targetFrameRate = 60;
        m_ServerSettings.bDedicatedServer = false;
        m_ServerSettings.listenPort  = 55500;
        m_ServerSettings.roomName = null;
        m_ServerSettings.unixSocketName = string.Empty;
        m_GameSettings.storyId = 0;
        m_GameSettings.gameRuleId = 0;
        m_GameSettings.customGameRuleDef = new CGameRuleDef();
        m_GameSettings.gameFieldId = EGameFieldType.Building;
        m_GameSettings.baseMapIdTeam0 = 0;
        m_GameSettings.baseMapIdTeam1 = 0;
        m_GameSettings.isTestMode = false;
    }

    /////////////////////////////////////
    // populic Methods
    /////////////////////////////////////
    public void GetCurrentGameRuleAndStoryID(out int o_GameRuleID, out int o_StoryID)
    {
        o_GameRuleID = 0;
        o_StoryID = 0;
        if (m_GameSettings.CheckNull())
        {
            return;
        }

        o_StoryID = m_GameSettings.storyId;
        if (o_StoryID == 0)
        {
            o_GameRuleID = m_GameSettings.gameRuleId;
            if ((o_GameRuleID == 0) && m_GameSettings.customGameRuleDef.IsValid())
            {
                o_GameRuleID = m_GameSettings.customGameRuleDef.Id;
            }
        }
        else
        {
            var l_StoryDef = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(o_StoryID);
            if (l_StoryDef.CheckNull())
            {
                return;
            }

            o_GameRuleID = l_StoryDef.InGameSettings.GameRuleId;
        }

        // for default.
        if (o_GameRuleID == 0)
        {
            o_GameRuleID = 100000001;
        }
    }
}
