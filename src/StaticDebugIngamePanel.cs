/*
 * In-game debug panel that lists players with a color and status string each. UpdatePlayerInfo
 * turns a pawn into a playerDebugInfo and adds it when no equal entry exists. It updates the
 * matching entry, counting repeated identical statuses, then redraws the list. TextActiveChange
 * toggles the list and a text showing two static timers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StaticDebugIngamePanel : MonoBehaviour
{

    public class playerDebugInfo
    {
        public int teamId;
        public int teamIndex;
        
        public string dispName;
        public string color;
        public string status;
        public int sameStatus;
        public playerDebugInfo( CPlayerPawn pawn)
        {
            // Pawns without replication data become team 0, index 0 with an error name. All such
            // pawns compare equal and share one line.
            if(pawn == null || pawn.PRI == null || pawn.PRI.PRD == null)
            {
                teamId = 0;
                teamIndex = 0;
                dispName = "読み込みエラー";
                color = string.Empty;
                status = string.Empty;
            }
            else
            {
                IPawnReplicationData pawnReplication = pawn.PRI.PRD;
                teamId = pawn.TeamId;
                teamIndex = pawn.PRI.PRD.TeamPlayerIndex;
                dispName = pawn.DisplayName;
                color = string.Empty;
                status = string.Empty;
            }
        }
        public string GetText()
        {
            // Example: after three calls with color red and status idle, player A shows "A : red
            // idle2", because the first call only replaces the empty status.
            return dispName + " : " + color + " " + status + sameStatus.ToString() + "\n";
        }

        public override bool Equals(object obj)
        {
            if( obj == null)
            {
                return false;
            }

            playerDebugInfo info = obj as playerDebugInfo;
            if( info == null)
            {
                return false;
            }
            else
            {
                return Equals(info);
            }
        }
        /// <summary>
        /// Equality uses only team, team index and display name. List.Contains therefore finds a
        /// player's entry after its color or status changes.
        /// </summary>
        public bool Equals(playerDebugInfo info)
        {
            return teamId == info.teamId && teamIndex == info.teamIndex && dispName == info.dispName;
        }
    }

    List<playerDebugInfo> debugInfoList;
    [SerializeField]
    Text PlayerListText;
    [SerializeField]
    Text TimeText;

    static public float DebugFase1Time; // ゲームの経過時間
    static public float DebugFase2Time; // 切断までの時間 

    public void TextActiveChange()
    {
        PlayerListText.gameObject.SetActive(!PlayerListText.gameObject.activeSelf);
        TimeText.text = string.Empty;
        TimeText.text += "fase1 : " + DebugFase1Time.ToString("F2") + "\n";
        TimeText.text += "fase2 : " + DebugFase2Time.ToString("F2");
        // The timer text is refilled on every call, but it is only turned on when DebugFase1Time
        // is positive.
        TimeText.gameObject.SetActive(!TimeText.gameObject.activeSelf && DebugFase1Time > 0);
	}

    public void InitOpen()
    {
    }

    public void Close()
    {
        debugInfoList.Clear();
        gameObject.SetActive(false);
    }

    public void UpdatePlayerInfo(CPlayerPawn pawn, string color = "", string status = "")
    {
        // Updates are dropped while debugInfoList is null.
        if (debugInfoList == null) return;

        playerDebugInfo updateInfo = new playerDebugInfo(pawn);
        if(!debugInfoList.Contains(updateInfo))
        {
            debugInfoList.Add(updateInfo);
        }

        // Every entry equal to the new info gets the color and status. The Contains check above
        // guarantees there is at least one.
        foreach(playerDebugInfo p in debugInfoList)
        {
            if(p.Equals(updateInfo))
            {
                p.color = color;
                if(p.status == status)
                {
                    p.sameStatus++;
                }
                else
                {
                    p.sameStatus = 0;
                }
                p.status = status;
            }
        }

        UpdateText();
    }

    public void UpdateText()
    {
        // The whole text is rebuilt from the list on each update.
        PlayerListText.text = string.Empty;
        foreach(playerDebugInfo info in debugInfoList)
        {
            PlayerListText.text += info.GetText();
        }
    }
}
