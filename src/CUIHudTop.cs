/*
 * Runs the top HUD bar. It passes the time limit to a SpriteClock child, shows both team scores
 * and gauges, and in online games shows per-player class icons for each team. Start builds the
 * class-to-icon map and sets isOnlineGame, so registration must come after Start.
 * RegisterCharacterStatus binds each player's replication data to an icon slot and caches its
 * class. UpdateCharacterStatusIcon and RemoveNull later use that cache to switch to the gray icon
 * without reading the pawn again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUIHudTop : MonoBehaviour {

    [SerializeField] private Text m_TimeLimitText;

    [SerializeField] private Text m_OwnTeamScoreText;
    [SerializeField] private Image m_OwnTeamScoreGaugeImage;

    [SerializeField] private Text m_EnemyTeamScoreText;
    [SerializeField] private Image m_EnemyTeamScoreGaugeImage;

    [SerializeField] private List<CharacterClassIcon> classIconList;
    Dictionary<EClass, CharacterClassIcon> CharacterClassIconMap;
    
    [SerializeField] List<Image> OwnerTeamIcon;
    [SerializeField] List<Image> EnemyTeamIcon;

    [SerializeField] private GameObject ownerTeamIconRoot;
    [SerializeField] private GameObject enemyTeamIconRoot;

    public bool ShowTeamIcons = true;

    public bool IsVisible {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public void SetTimeLimit(float i_TimeSec) {
        // Looks up the clock on every call; only an active SpriteClock on this object or its
        // children is found.
        GetComponentInChildren<SpriteClock>().SetTimeLimit(i_TimeSec);
    }
    
    public void SetTimeLimitTutorial() {
        GetComponentInChildren<SpriteClock>().Set9999();
    }

    public void SetTeamScore(bool i_bOwnTeam, int i_Score) {
        Text textObj = i_bOwnTeam ? m_OwnTeamScoreText : m_EnemyTeamScoreText;
        if(textObj == null) {
            return;
        }
        // Clamps to ±99999. For example, 123456 shows "99999".
        textObj.text = Mathf.Clamp(i_Score, (-99999), 99999).ToString();
    }

    public void SetTeamScoreGauge(bool i_bOwnTeam, float i_Ratio) {
        Image imageObj = i_bOwnTeam ? m_OwnTeamScoreGaugeImage : m_EnemyTeamScoreGaugeImage;
        if(imageObj == null) {
            return;
        }
        imageObj.fillAmount = Mathf.Clamp01(i_Ratio);
    }

    public void HideGauges() {
        // Hides the parent of each gauge, so everything else under that parent disappears too.
        m_OwnTeamScoreGaugeImage.transform.parent.gameObject.SetActive(false);
        m_EnemyTeamScoreGaugeImage.transform.parent.gameObject.SetActive(false);
    }

    protected virtual void Awake() {
    }

    protected virtual void Start() {
        CharacterClassIconMap = new Dictionary<EClass, CharacterClassIcon>();

        for (int i = 0; i < classIconList.Count; i++)
        {
            // Dictionary.Add throws if the list has two entries for one class.
            CharacterClassIconMap.Add(classIconList[i].CharacerClass, classIconList[i]);
        }

        isOnlineGame = GameDef.IsOnlineGame;
        // Both icon roots are shown only in online games.
        ownerTeamIconRoot.SetActive(isOnlineGame);
        enemyTeamIconRoot.SetActive(isOnlineGame);
    }

    [Serializable]
    public class CharacterClassIcon{
        public EClass CharacerClass;
        public Sprite ClassIcon;
        public Sprite ClassIconGray;

        /// <summary>
        /// Dead players get the gray sprite.
        /// </summary>
        public Sprite GetIcon(bool isDead){
            return isDead == false ? ClassIcon : ClassIconGray;
        }
    }

    Dictionary<CPawnReplicationData, Image> playerImageMap;     //플레이어 -> 플레이어 이미지 UI
    Dictionary<CPawnReplicationData, EClass> playerClassCache;  //플레이어 -> 플레이어 직업
    bool isOnlineGame;

    /// <summary>
    /// Offline, or with ShowTeamIcons off, nothing is registered. Later updates then find no map
    /// and return.
    /// </summary>
    public void RegisterCharacterStatus(CPawnReplicationData data){
        if (isOnlineGame == false || ShowTeamIcons == false ) {
            Debug.Log("============================================");
            Debug.Log("not multiplayer game");
            return;
        }

        // The enemy list is used when the pawn's team differs from the local team. TeamPlayerIndex
        // must be a valid index into that list.
        List<Image> icons = AGameInfo.Current.LocalPlayerTeamId != data.m_PRI.Pawn.TeamId ? EnemyTeamIcon : OwnerTeamIcon;
        Image currentHandlingCharacterIcon = icons[data.TeamPlayerIndex];
        // The slot is shown before the pawn check, so a pawn that is not a CPlayerPawn leaves the
        // slot visible with its previous sprite.
        currentHandlingCharacterIcon.gameObject.SetActive(true);
        CPlayerPawn playerPawn = data.m_PRI.Pawn as CPlayerPawn;

        if( playerPawn ==  null ){
            Debug.Log("============================================");
            Debug.Log("Fuck you jdoe");
            return;
        }

        // A class missing from the inspector list throws KeyNotFoundException.
        CharacterClassIcon current = CharacterClassIconMap[ playerPawn.CharacterDef.Class ];
        currentHandlingCharacterIcon.sprite = current.GetIcon(false);

        if (playerImageMap == null){
            playerImageMap = new Dictionary<CPawnReplicationData, Image>();
        }
        
        if (playerClassCache ==  null){
            playerClassCache = new Dictionary<CPawnReplicationData, EClass>();
        }

        // if key is already existed, it should be replaced
        playerImageMap[data] = currentHandlingCharacterIcon;
        playerClassCache[data] = playerPawn.CharacterDef.Class;
    }
    /// <summary>
    /// Ignored offline, before any registration, and for data never registered.
    /// </summary>
    public void UpdateCharacterStatusIcon(CPawnReplicationData data, bool isDead ){
        if ( isOnlineGame == false ) {
            return;
        }

        if (playerImageMap == null){
            return;
        }
        
        if (playerImageMap.ContainsKey(data) == false){
            Debug.Log("============================================");
            Debug.Log("player pawn not registed");
            return;
        }

        Image characterIcon = playerImageMap[data];
        // Reads the class cached at registration, so this works after the pawn is gone.
        EClass cachedClass = playerClassCache[data];
        
        CharacterClassIcon current = CharacterClassIconMap[cachedClass];
        characterIcon.sprite = current.GetIcon(isDead);
    }

    public void RegisterAllPlayer(){
        // Registers every player in the replication cache. Players already registered get their
        // slot and class overwritten.
        foreach (CPawnReplicationData data in SingletonBase<ReplicationDataCache>.Instance.PawnReplicationDataList) {
            RegisterCharacterStatus(data);
        }
    }

    /// <summary>
    /// Entries whose m_PRI has become null get the dead icon but stay in the maps. Only the sprite
    /// of a stored Image changes, so the dictionary is not modified during the loop.
    /// </summary>
    public void RemoveNull(){
        if (playerImageMap == null){
            return;
        }

        foreach (KeyValuePair<CPawnReplicationData, Image> pair in playerImageMap) {
            if (pair.Key.m_PRI != null) {
                continue;
            }

            EClass cachedClass = playerClassCache[pair.Key];
            Sprite deadIcon = CharacterClassIconMap[cachedClass].GetIcon(true);
            playerImageMap[pair.Key].sprite = deadIcon;
        }
    }
}
