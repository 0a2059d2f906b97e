/*
 * In debug builds during a battle-royale game, rewrites a text label every 0.1 seconds. Each line
 * holds one cached pawn's player name and score.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Debug_PlayerScores : MonoBehaviour
{
	Text m_text;
	void Awake()
	{
        // The object is removed unless the current game info is CGameInfoOnline_BattleRoyal and
        // the build is a debug build.
        if(!(AGameInfo.Current is CGameInfoOnline_BattleRoyal))
        {
            Destroy(gameObject);
        }
        if(!Debug.isDebugBuild)
        {
            Destroy(gameObject);
        }
        m_text = GetComponentInChildren<Text>();
    }

    void Start()
    {
        StartCoroutine(IEUpdate());
    }

    IEnumerator IEUpdate()
    {
        while(true)
        {
			// When the cached list is null the label keeps its old text and polling continues.
			if(SingletonBase<ReplicationDataCache>.Instance.PawnReplicationDataList != null)
			{
				string text = string.Empty;

				foreach (CPawnReplicationData data in SingletonBase<ReplicationDataCache>.Instance.PawnReplicationDataList)
				{
					text += data.PlayerName + ": " + data.Score + "\n";
				}

				m_text.text = text;
			}

            yield return new WaitForSeconds(0.1f);
        }
    }
}
