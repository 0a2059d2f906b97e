/*
 * A game-info variant that reports an online game but otherwise does nothing on its own: no
 * components, no next scenes, an instantly finished match coroutine, and a Start that skips the
 * base. Only the chat handler works, printing team messages into the serialized chat window.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CGameInfoEmpty : AGameInfo
{
    public override bool IsOnlineGame {
        get {
            return true;            
        }
    }

	protected override void AddEssentialComponents ()
    {
        
    }
    protected override List<string> SetupNextLoadScene()
    {
        return null;
    }

    protected override IEnumerator MatchInProgressCoroutine()
    {
        yield break;
    }

    protected override void Start() {
        return;
    }

    protected override void OnReceivedChatMessage(IUserReplicationData i_SendFromURD, int i_SendToTeamId, string i_Message)
    {
        // 受信メッセージの処理。
        CUserReplicationInfo myUserReplicationInfo = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
        // 受信メッセージがAll指定であるか、送信者と同一チームでない場合は表示対象外。
    
        if (i_SendToTeamId == -1 || i_SendToTeamId != myUserReplicationInfo.URD.TeamId) {
            return;
        }

        // Own messages are tinted cyan and others yellow through rich-text tags; the message body
        // is always white.
        bool me = i_SendFromURD.UserId == myUserReplicationInfo.URD.UserId;
        string color = me ? "cyan" : "yellow";
        string chatText = string.Format("<color={0}>{1}: </color><color=white>{2}</color>", color, i_SendFromURD.UserName, i_Message);
        chatWindow.AddMessage (chatText);

       
    }

	#pragma warning disable 0414
	[SerializeField] CUIMR_ChatWindow chatWindow;

}
