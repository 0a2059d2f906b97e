/*
 * Builds the ranked list of player strips from a result table and exposes the player's placing to
 * other result-screen code. CreateRankingObject sorts the results by score, walks them from
 * highest to lowest, and skips bots that are not on the player's team. It instantiates one strip
 * per remaining entry, with its background, win flag and top-three emblem. PlayerRank,
 * IsPlayerTheBest, FirstRankPlayer and PlayerNumber are only meaningful after that call, and
 * ActivePlayerStrips and hasLastStripSlideInFinished work on the strips it created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultRankingController : MonoBehaviour
{
    [SerializeField]
    private GameObject resultPlayerRankingPannel;

    [SerializeField]
    private Transform playerRankingRoot;

    [SerializeField]
    private Sprite stripSprite;

    [SerializeField]
    private Sprite stripSpriteSelf;

    [SerializeField]
    private Sprite firstEmblem;

    [SerializeField]
    private Sprite secondEmblem;

    [SerializeField]
    private Sprite thirdEmblem;

    public bool hasSlidingFinished { get; private set; }

    public bool IsPlayerTheBest { get; private set; }

    public int PlayerRank { get; private set; }

    /// <summary>
    /// Counts created strips, so bots from other teams are not included.
    /// </summary>
    public int PlayerNumber
    {
        get
        {
            return createdRoot.Count;
        }
    }

    public Hashtable FirstRankPlayer { get; private set; }

    private List<GameObject> createdRoot;

    /// <summary>
    /// RankingPanel of the last strip created, the lowest shown score. It is used to tell when
    /// every strip has slid in.
    /// </summary>
    private RankingPanel lastStripRankingPanel;

    private class UserData
    {
        public int score = 0;
        public int headShotCount = 0;
        public bool IsBot = false;
        public int PlayerTeam = 0;

        public Hashtable table;
        public UserData(int pTeam,bool isBot ,int i_score, int HSCount, Hashtable i_table)
        {
            IsBot = isBot;
            PlayerTeam = pTeam;
            score = i_score;
            table = i_table;
            headShotCount = HSCount;
        }
    }

    public void CreateRankingObject(Hashtable resultsData, int playerTeam)
    {
        // Each result needs team, isBot, score and headshot entries. The sign of ownerWin decides
        // team win or loss below.
        List<Hashtable> resultList = resultsData["results"] as List<Hashtable>;
        int ownerWin = (int)resultsData["ownerWin"];
        List<UserData> orderd = new List<UserData>();
        for (int i = 0; i < resultList.Count; i++)
        {
            int team = (int)resultList[i]["team"];
            bool isBot = (bool)resultList[i]["isBot"];
            int score = (int)resultList[i]["score"];
            int headShot = (int)resultList[i]["headshot"];
            orderd.Add(new UserData(team, isBot,score,headShot ,resultList[i]));
        }

        // Sorts ascending by score, so the loop below walks backwards to go from highest to
        // lowest. List.Sort is not stable, so equal scores may come out in either order.
        orderd.Sort((UserData a, UserData b) =>
        {
            return a.score - b.score;
        });
        createdRoot = new List<GameObject>();
        int playerRankIndex = 0;
        IsPlayerTheBest = false;
        for (int j = orderd.Count - 1; 0 <= j; j--)
        {
            Hashtable rank = orderd[j].table;
            
            bool isSameTeam = (int)rank["team"] == playerTeam;
            bool isBot = (bool)rank["isBot"];

            // True only for a bot on another team. Such entries get no strip and use up no rank
            // index. Example: with a human at 30, an enemy bot at 20 and a teammate bot at 10, the
            // human is rank 0 and the teammate bot rank 1.
            bool cDeciderForAI = !(isSameTeam == true || isBot == false);
            if (cDeciderForAI == true)
                continue ;

            var go = Instantiate<GameObject>(resultPlayerRankingPannel, playerRankingRoot);
            createdRoot.Add(go);
            ResultRankingPannel rankingPanel = go.GetComponent<ResultRankingPannel>();
            rankingPanel.SetDetails(rank);

            // ownerWin is given from the player's team's side, so its sign is flipped for other
            // teams. For example, ownerWin 1 gives 1 for teammates and -1 for opponents, and only
            // a positive value shows the winner flag.
            int teamWinner = (isSameTeam) ? ownerWin : ownerWin * -1;
            Sprite strip;
            // The entry with an "owner" key is the local player; its zero-based index becomes
            // PlayerRank.
            if (rank.ContainsKey("owner"))
            {
                PlayerRank = playerRankIndex;
                if (playerRankIndex == 0)
                    IsPlayerTheBest = true;
                strip = stripSpriteSelf; 
            }
            else
            {
                strip = stripSprite;
            }

            if(playerRankIndex == 0)
            {
                FirstRankPlayer = rank;
            }
            rankingPanel.SetBackgroundImg(strip, teamWinner>0);
            Sprite emb = getRankerSprite(playerRankIndex);
            rankingPanel.setEmblemIcon(emb, null);
            playerRankIndex++;
            // Overwritten for every strip, so it ends up as the last one created.
            lastStripRankingPanel = go.GetComponentInChildren<RankingPanel>();
        }
    }

    /// <summary>
    /// Indexes 0 to 2 map to the three emblems. Any other index returns null, which makes
    /// setEmblemIcon hide the rank image.
    /// </summary>
    private Sprite getRankerSprite(int index )
    {
        var sp = default(Sprite);

        switch (index)
        {
            case 0:
                sp = firstEmblem;
                break;
            case 1:
                sp = secondEmblem;
                break;
            case 2:
                sp = thirdEmblem;
                break;
        }
        return sp;
    }

    /// <summary>
    /// Returns the index of the non-bot with the most headshots. Only strictly smaller counts are
    /// skipped, so ties go to the later entry, and a lone human with zero headshots still wins.
    /// Returns 0 when every entry is a bot.
    /// </summary>
    private int findHeadshotKingIdex(List<UserData> results, int playerTeam )
    {
        int resultIndex = 0;
        int maxHs = 0;
        for (int i = 0; i < results.Count; i++)
        {

            bool isSameTeam = results[i].PlayerTeam == playerTeam;
            bool isBot = results[i].IsBot;
            if (isBot)
            {
                continue;
            }
            int score = results[i].headShotCount;
            if (score < maxHs)
                continue;
            maxHs = score;
            resultIndex = i;
        }
        return resultIndex;
    }

    public void SlideInFinished()
    {
        hasSlidingFinished = true;
    }

    /// <summary>
    /// Hands the created strips to DelayActiveHelper with a 0.09 second delay. CreateRankingObject
    /// must have run first.
    /// </summary>
    public void ActivePlayerStrips()
    {
        StartCoroutine(DelayActiveHelper.DelayActiveCoroutine(createdRoot, 0.09f));
    }

    /// <summary>
    /// Requires at least one strip to have been created, since the panel reference is otherwise
    /// never set.
    /// </summary>
    public bool hasLastStripSlideInFinished()
    {
        return lastStripRankingPanel.hasSlidingFinished;
    }
}
