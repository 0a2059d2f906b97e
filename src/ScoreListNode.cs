using UnityEngine;
using UnityEngine.UI;

public class ScoreListNode : MonoBehaviour
{
    CPawnReplicationData prd;
    public Text Rank;
    public Text Name;
    public Text Kills;
    public Text Deaths;
    public Text Score;
    public Image CharacterIcon;
    public int score;
    int kills;
    int deaths;

	public void SetData(CPawnReplicationData iprd)
    {
        // Bots get no row; the object is destroyed.
        if(iprd.IsBot)
        {
            Destroy(gameObject);
            return;
        }


        this.prd = iprd;

        SUserId uid = new SUserId(prd.m_UserId.ToString());
        CUserReplicationData rd = CNetworkManager.Instance.GetCachedHumanURD(ref uid);

        ICharacterDef chaDef = CResourceManager.Instance.DB.GetCharacterDef(rd.m_InstData.charaId);
        CResourceManager.Instance.SetSpriteAsync(chaDef.IconMbResPath, CharacterIcon, false);

        Name.text = prd.PlayerName;
        // The counters start at zero, and Update fills them in once one differs from its cached
        // value.
        Score.text = Kills.text = Deaths.text = "0";

    }
	
	// Update is called once per frame
	void Update () {

        // The row refreshes when the score, kills or deaths change, as a kill or a death need not
        // change the score.
        if(prd.Score != score || prd.PlayerKillCount != kills || prd.DeathCount != deaths)
        {
            Kills.text = string.Empty + prd.PlayerKillCount;
            Deaths.text = string.Empty + prd.DeathCount;
            Score.text = string.Empty + prd.Score;

            score = prd.Score;
            kills = prd.PlayerKillCount;
            deaths = prd.DeathCount;
        }
    }
}
