/*
 * Inspector context-menu helpers for running the treasure-box flow against the server. Each action
 * runs through WebSocketInit, which runs the web request manager's dispatch coroutine once and
 * then invokes the callback; later calls invoke it directly. SetPlayerTeamA adds the current user
 * with a score of 20. SendTeamInfoStart copies both team lists and the chosen battle result into a
 * team-info request.
 */
using Pb;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TreasureBoxTest : MonoBehaviour {

    [SerializeField]
    private TreasureBoxList treasureBoxList;

    /// <summary>
    /// Set after the first dispatch, so the setup coroutine runs only once per component.
    /// </summary>
    private bool webInit;



    [SerializeField]
    private List<playerResult> teamAPlayerId;

    [SerializeField]
    private List<playerResult> teamBPlayerId;

    [SerializeField]
    private PBUSTeamInfo.BattleResult result;

    [System.Serializable]
    private class playerResult {
        public long playerId;
        public int score;
    }

    void Start() {
        // On start, the dispatch runs first and then the game-start debug send.
        StartCoroutine(WebSocketInit(CMonoSingleton<CWebSocketManager>.Instance.SendGameStartDebug));
    }

    [ContextMenu("SetPlayer")]
    public void SetPlayerTeamA() {
        if (teamAPlayerId == null) {
            teamAPlayerId = new List<playerResult>();
        }

        long userId = CNetworkManager.GetLongUserId(CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId);
        Debug.LogError("User Id === " + userId);

        playerResult id = new playerResult();
        id.playerId = userId;
        id.score = 20;

        teamAPlayerId.Add(id);

    }

    [ContextMenu("SentUSTeamInfo")]
    public void SendUSTeamInfo() {
        StartCoroutine(WebSocketInit(SendTeamInfoStart));
    }

    public void SendTeamInfoStart() {

        PBUSTeamInfo info = new PBUSTeamInfo();
        // Both lists are created before they are filled, so empty inspector lists send empty
        // teams.
        info.TeamAPlayers = new List<PBUSTeamInfo.PlayerScore>();
        info.TeamBPlayers = new List<PBUSTeamInfo.PlayerScore>();

        info.battle_result = result;

        foreach (playerResult score in teamAPlayerId) {
            PBUSTeamInfo.PlayerScore team = new PBUSTeamInfo.PlayerScore();
            team.PlayerId = score.playerId;
            team.Score = score.score;

            info.TeamAPlayers.Add(team);
        }

        foreach (playerResult score in teamBPlayerId) {
            PBUSTeamInfo.PlayerScore team = new PBUSTeamInfo.PlayerScore();
            team.PlayerId = score.playerId;
            team.Score = score.score;

            info.TeamBPlayers.Add(team);
        }


        PBUSTeamInfoResp pbResp = null;
        EWebSockResult eResult = EWebSockResult.Connecting;
        CMonoSingleton<CWebSocketManager>.Instance.Send(info, this, (EWebSockResult i_Result, object i_pbRespObj) => {
            eResult = i_Result;
            pbResp = i_pbRespObj as PBUSTeamInfoResp;

        }, EWebSockSelect.Request);

    }

    [ContextMenu("GetTreasureBoxList")]
    public void GetTreasureBoxList() {
        StartCoroutine(WebSocketInit(GetListStart));
    }

    public void GetListStart() {
        // Calls the list fetch directly, so the message windows and node refresh happen on the
        // referenced list.
        treasureBoxList.GetTreasureList();
    }

    private IEnumerator WebSocketInit(System.Action callback) {
        // Already initialized: runs the callback at once without yielding a frame.
        if (webInit) {
            callback.Invoke();
            yield break;
        }

        // Waits for the dispatch coroutine to finish before marking the socket ready.
        yield return StartCoroutine(CMonoSingleton<CWebRequestManager>.Instance.DispatchCoroutine());

        webInit = true;
        callback.Invoke();
    }
}
