/*
 * Keeps exactly one of m_RankingFrame and m_RankingRecFrame open, and remembers which in
 * selectFrame. Open always selects m_RankingFrame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RankingController : CClan_BaseFrame
{
    enum Frame
    {
        None,
        Ranking,
        RankingRec,
    }
    
    [SerializeField]
    private CClan_BaseFrame m_RankingFrame;

    [SerializeField] 
    private CClan_BaseFrame m_RankingRecFrame;

    public override void Open()
    {
        base.Open();
        OpenRankingFrame();
    }

    /// <summary>
    /// Starts at 0, Frame.None, so the first OpenRankingFrame opens the ranking frame. Asking for
    /// the frame already selected does nothing, even when Open runs again.
    /// </summary>
    private int selectFrame;
    public void OpenRankingFrame()
    {
        if (selectFrame != (int)Frame.Ranking)
        {
            m_RankingFrame.Open();
            m_RankingRecFrame.Close();
            selectFrame = (int)Frame.Ranking;
        }
    }

    public void OpenRankingRecFrame()
    {
        if (selectFrame != (int)Frame.RankingRec)
        {
            m_RankingRecFrame.Open();
            m_RankingFrame.Close();
            selectFrame = (int)Frame.RankingRec;
        }
    }

    public override void SetData(Hashtable data)
    {
        
    }
}
