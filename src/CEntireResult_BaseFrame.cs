/*
 * Turns one full-match result into on-screen widgets. Activate shows both layers, hides all six
 * win/lose/draw badges, writes the two score labels and fills each CEntireResult_PlayerUnit from a
 * list of per-player Hashtables. Before filling units it pads that list with nulls, then ranks
 * each block of four entries with NormalizedRank, writing "rank" into the same Hashtables the
 * units later read. ShowWinLose then turns on the badges for one outcome, Play starts the back and
 * front animators, and IsPlaying lets a caller poll until both finish. Activate hides every badge,
 * so ShowWinLose must follow it for a badge to stay visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全体リザルト 描画切り替え
/// </summary>
public class CEntireResult_BaseFrame : MonoBehaviour
{
    public void Start()
    {
    }

    /// <summary>
    /// アクティベート
    /// </summary>
    public void Activate(Hashtable data)
    {
        // Both layers are shown first; the rest of Activate only changes content inside them, and
        // Inactivate hides them again.
        if (this.m_BackLayer != null)
        {
            this.m_BackLayer.gameObject.SetActive(true);
        }

        if (this.m_FrontLayer != null)
        {
            this.m_FrontLayer.gameObject.SetActive(true);
        }

        // All six outcome badges start hidden, so a badge from an earlier result does not stay on.
        if (this.m_WinPlayer != null)
        {
            this.m_WinPlayer.SetActive(false);
        }

        if (this.m_LosePlayer != null)
        {
            this.m_LosePlayer.SetActive(false);
        }

        if (this.m_DrawPlayer != null)
        {
            this.m_DrawPlayer.SetActive(false);
        }

        if (this.m_WinEnemy != null)
        {
            this.m_WinEnemy.SetActive(false);
        }

        if (this.m_LoseEnemy != null)
        {
            this.m_LoseEnemy.SetActive(false);
        }

        if (this.m_DrawEnemy != null)
        {
            this.m_DrawEnemy.SetActive(false);
        }

        if (this.m_ScorePlayer != null)
        {
            // A missing key falls back to "0", so data without scorePlayer shows "Score:0", while
            // scorePlayer = 120 shows "Score:120". Only ToString is used, so any value type works.
            this.m_ScorePlayer.text = "Score:" + (!data.ContainsKey("scorePlayer") ? "0" : data["scorePlayer"].ToString());
        }

        if (this.m_ScoreEnemy != null)
        {
            this.m_ScoreEnemy.text = "Score:" + (!data.ContainsKey("scoreEnemy") ? "0" : data["scoreEnemy"].ToString());
        }

        if (data.ContainsKey("results"))
        {
            // The list object stored in data is edited in place below, with nulls inserted or
            // appended and ranks written, so the caller's Hashtable sees those changes too.
            var list = data["results"] as List<Hashtable>;

            if (list.Count < this.m_Unit.Length)
            {
                /* 不足分のUnitの穴埋め */
                for(int i = 0; i < 4 && i < list.Count; i ++){ 
                    // This reads at most list[0..3], stopping at the end of the list. An
                    // inserted null in an earlier slot also makes the cast on a later slot throw.
                    if(0 != (int) list[i]["team"]){ 
                        // Trace with entries [A team 0, B team 1] and eight units: at i=1 a null
                        // goes before B, B moves to index 2 and is checked again, and so on until
                        // i reaches 4, giving [A, null, null, null, B]. Team-0 entries stay in
                        // slots 0-3 and the others start at slot 4.
                        list.Insert(i, null);
                    }
                }
                /* 大きく足りないヤツ */
                for(int i = list.Count; i < m_Unit.Length; i ++){ 
                    // Nulls are appended until the list is as long as m_Unit, so every unit index
                    // below has an entry.
                    list.Add(null);
                }
            }

            // This reads list[0..3] and, with more than four units, list[4..7], so the list must
            // hold that many entries at this point.
            List<Hashtable> teamData = new List<Hashtable>();
            teamData.Add(list[0]);
            teamData.Add(list[1]);
            teamData.Add(list[2]);
            teamData.Add(list[3]);
            // NormalizedRank writes "rank" into the Hashtables themselves, so the units filled
            // below receive the ranks through the same objects.
            this.NormalizedRank(teamData);
            if (m_Unit.Length > 4)
            {
                teamData = new List<Hashtable>();
                teamData.Add(list[4]);
                teamData.Add(list[5]);
                teamData.Add(list[6]);
                teamData.Add(list[7]);
                this.NormalizedRank(teamData);
            }


            // Each unit is filled from the entry at its own index; null entries and entries with a
            // "dummy" key are shown as disconnected instead.
            for (int iUnit = 0; iUnit < list.Count && iUnit < this.m_Unit.Length; ++iUnit)
            {
                if (!(list[iUnit] == null || list[iUnit].ContainsKey("dummy")))
                {
                    // キャラクター画像
                    Sprite sprite = CGameInfo_ResultBase.CreateCharacterRenderTexture(this.m_RenderCamera, this.m_RenderTexture, this.m_RenderCharacterOffset, this.m_RenderCharacterEuler, list[iUnit]);
                    // The rendered image is stored in the entry under "sprite", which
                    // CEntireResult_PlayerUnit.Set reads; if no sprite comes back, the key is left
                    // as it was.
                    if (sprite != null)
                    {
                        list[iUnit]["sprite"] = sprite;
                    }

                    // Only the presence of "owner" matters, not its value; such entries get
                    // m_OwnerColor, which Set applies to the unit's text labels.
                    if (list[iUnit].ContainsKey("owner"))
                    {
                        list[iUnit]["color"] = this.m_OwnerColor;
                    }

                    // ユニットの設定
                    this.m_Unit[iUnit].Set(list[iUnit]);
                }
                else
                {
                    this.m_Unit[iUnit].SetDisconnectedPlayerResult();
                }

            }
        }


    }

    /// <summary>
    /// 順位補完
    /// ハッシュテーブルにrank番目を挿入する
    /// 備考：scoreが設定されていない場合は0（最下位）とするものとする
    /// 備考：4つのチームで配列を作る前提
    /// 例：
    /// （A100、B80、C0、D0）
    /// →（A1、B2、C4、D4）
    /// </summary>
    /// <param name="i_TeamData">チーム情報</param>
    private void NormalizedRank(List<Hashtable> i_TeamData)
    {
        // Any block that does not have exactly four entries is left unranked.
        if (i_TeamData.Count != 4)
        {
            return;
        }

        // 順位
        int rank = 1;

        // 基準チームを取得
        if (!i_TeamData[0].ContainsKey("score"))
        {
            i_TeamData[0]["score"] = 0;
        }
        // The first entry's score is the starting reference. A missing score is written as 0
        // first, and the cast requires a boxed int.
        int score = (int)i_TeamData[0]["score"];

        // ひとつずつ比べる
        for (int index = 0; index < 4; ++index)
        {
            // nullだったら何もしない
            if (i_TeamData[index] == null || i_TeamData[index].ContainsKey("dummy"))
                break;

            // The loop has already stopped at the first null or dummy entry, so entries after it
            // get no "rank". A missing score is treated as 0 and the 0 is written back.
            if (!i_TeamData[index].ContainsKey("score"))
            {
                i_TeamData[index]["score"] = 0;
            }

            // The list is not sorted. An entry whose score equals the current reference shares its
            // rank, and otherwise its rank is its position plus one. For scores (100, 80, 80, 0)
            // the ranks come out as 1, 2, 2, 4, so they read as places only when entries arrive
            // highest score first.
            if ((int)i_TeamData[index]["score"] == score)
            {
                // 前者とスコア一緒だったら前者のランクをつける
                i_TeamData[index]["rank"] = rank;
            }
            else
            {
                // 違ったら自分のindex+1が順位
                rank = index + 1;
                i_TeamData[index]["rank"] = rank;

                // 基準を更新
                score = (int)i_TeamData[index]["score"];
            }
        }
    }

    /// <summary>
    /// インアクティベート
    /// </summary>
    public void Inactivate()
    {
        // Only the layers are hidden; badges, labels and units keep their content until the next
        // Activate rewrites them.
        if (this.m_BackLayer != null)
        {
            this.m_BackLayer.gameObject.SetActive(false);
        }

        if (this.m_FrontLayer != null)
        {
            this.m_FrontLayer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 勝利敗北表示
    /// </summary>
    public void ShowWinLose(int ownerWin)
    {
        // Only the sign matters. A positive value shows player win with enemy lose, a negative
        // value shows player lose with enemy win, and zero shows both draw badges. Each branch
        // sets all six badges, so the previous outcome is fully replaced.
        if (ownerWin > 0)
        {
            if (this.m_WinPlayer != null)
            {
                this.m_WinPlayer.SetActive(true);
            }
            if (this.m_LosePlayer != null)
            {
                this.m_LosePlayer.SetActive(false);
            }
            if (this.m_DrawPlayer != null)
            {
                this.m_DrawPlayer.SetActive(false);
            }
            if (this.m_WinEnemy != null)
            {
                this.m_WinEnemy.SetActive(false);
            }
            if (this.m_LoseEnemy != null)
            {
                this.m_LoseEnemy.SetActive(true);
            }
            if (this.m_DrawEnemy != null)
            {
                this.m_DrawEnemy.SetActive(false);
            }
        }
        else if (ownerWin < 0)
        {
            if (this.m_WinPlayer != null)
            {
                this.m_WinPlayer.SetActive(false);
            }
            if (this.m_LosePlayer != null)
            {
                this.m_LosePlayer.SetActive(true);
            }
            if (this.m_DrawPlayer != null)
            {
                this.m_DrawPlayer.SetActive(false);
            }
            if (this.m_WinEnemy != null)
            {
                this.m_WinEnemy.SetActive(true);
            }
            if (this.m_LoseEnemy != null)
            {
                this.m_LoseEnemy.SetActive(false);
            }
            if (this.m_DrawEnemy != null)
            {
                this.m_DrawEnemy.SetActive(false);
            }
        }
        else
        {
            if (this.m_WinPlayer != null)
            {
                this.m_WinPlayer.SetActive(false);
            }
            if (this.m_LosePlayer != null)
            {
                this.m_LosePlayer.SetActive(false);
            }
            if (this.m_DrawPlayer != null)
            {
                this.m_DrawPlayer.SetActive(true);
            }
            if (this.m_WinEnemy != null)
            {
                this.m_WinEnemy.SetActive(false);
            }
            if (this.m_LoseEnemy != null)
            {
                this.m_LoseEnemy.SetActive(false);
            }
            if (this.m_DrawEnemy != null)
            {
                this.m_DrawEnemy.SetActive(true);
            }
        }
    }

    /// <summary>
    /// アニメーション再生
    /// </summary>
    public void Play(int index)
    {
        // Each animator clamps index into its own name array, so -1 plays entry 0. The back clamp
        // changes index before the front check: with two back names and three front names, index 2
        // plays back entry 1 and front entry 1.
        if (this.m_BackAnimatorRoot != null && this.m_BackAnimeName.Length > 0)
        {
            if (index < 0)
            {
                index = 0;
            }
            if (index >= this.m_BackAnimeName.Length)
            {
                index = this.m_BackAnimeName.Length - 1;
            }

            // Layer 0 restarts at normalized time 0, so calling Play again replays the state from
            // its start.
            this.m_BackAnimatorRoot.Play(this.m_BackAnimeName[index], 0, 0f);
        }
        if (this.m_FrontAnimatorRoot != null && this.m_FrontAnimeName.Length > 0)
        {
            if (index < 0)
            {
                index = 0;
            }
            if (index >= this.m_FrontAnimeName.Length)
            {
                index = this.m_FrontAnimeName.Length - 1;
            }

            this.m_FrontAnimatorRoot.Play(this.m_FrontAnimeName[index], 0, 0f);
        }
    }

    /// <summary>
    /// アニメーション再生中
    /// </summary>
    /// <returns>アニメーション再生中</returns>
    public bool IsPlaying()
    {
        // Returns true while either animator's current layer-0 state has normalizedTime below 1;
        // an animator that is missing or has no names is skipped. A looping state passes 1 after
        // its first cycle and counts as finished from then on.
        if (this.m_BackAnimatorRoot != null && this.m_BackAnimeName.Length > 0)
        {
            var stateInfo = this.m_BackAnimatorRoot.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.normalizedTime < 1f)
            {
                return true;
            }
        }
        if (this.m_FrontAnimatorRoot != null && this.m_FrontAnimeName.Length > 0)
        {
            var stateInfo = this.m_FrontAnimatorRoot.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.normalizedTime < 1f)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>背景レイヤ</summary>
    [SerializeField]
    private GameObject m_BackLayer;
    /// <summary>前面レイヤ</summary>
    [SerializeField]
    private GameObject m_FrontLayer;
    /// <summary>プレイヤースコアラベル</summary>
    [SerializeField]
    private Text m_ScorePlayer;
    /// <summary>相手プレイヤースコアラベル</summary>
    [SerializeField]
    private Text m_ScoreEnemy;
    /// <summary>プレイヤー勝利</summary>
    [SerializeField]
    private GameObject m_WinPlayer;
    /// <summary>プレイヤー敗北</summary>
    [SerializeField]
    private GameObject m_LosePlayer;
    /// <summary>プレイヤー引き分け</summary>
    [SerializeField]
    private GameObject m_DrawPlayer;
    /// <summary>相手勝利</summary>
    [SerializeField]
    private GameObject m_WinEnemy;
    /// <summary>相手敗北</summary>
    [SerializeField]
    private GameObject m_LoseEnemy;
    /// <summary>相手引き分け</summary>
    [SerializeField]
    private GameObject m_DrawEnemy;
    /// <summary>自分の参加者の色</summary>
    [SerializeField]
    private Color m_OwnerColor;
    /// <summary>アニメーター</summary>
    [SerializeField]
    private Animator m_BackAnimatorRoot;
    /// <summary>アニメーター</summary>
    [SerializeField]
    private Animator m_FrontAnimatorRoot;
    /// <summary>アニメーション再生名</summary>
    [SerializeField]
    private string[] m_BackAnimeName = new string[2];
    /// <summary>アニメーション再生名</summary>
    [SerializeField]
    private string[] m_FrontAnimeName = new string[2];
    /// <summary>カメラ</summary>
    [SerializeField]
    private Camera m_RenderCamera;
    /// <summary>レンダリングテクスチャ</summary>
    [SerializeField]
    private RenderTexture m_RenderTexture;
    /// <summary>キャラクターの位置</summary>
    [SerializeField]
    private Vector3 m_RenderCharacterOffset = new Vector3(0f, -1f, 1f);
    /// <summary>キャラクターの角度</summary>
    [SerializeField]
    private Vector3 m_RenderCharacterEuler = new Vector3(350, 200, 0);
    /// <summary>ユニット配列</summary>
    [SerializeField]
    private CEntireResult_PlayerUnit[] m_Unit = new CEntireResult_PlayerUnit[1];
}
