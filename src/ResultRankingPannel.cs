/*
 * Fills one ranking strip from a single result entry: the character icon, the name, level, kill,
 * death and score texts, the background sprite, a win or loss flag in clan battles, and an
 * optional rank emblem. ResultRankingController calls SetDetails, SetBackgroundImg and
 * setEmblemIcon on each new strip. A coroutine that fades between the rank image and a second
 * emblem is also defined here.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResultRankingPannel : MonoBehaviour
{
    [SerializeField]
    private Image bgBase;

    [SerializeField]
    private Image rankImage;

    [SerializeField]
    private Image characterImage;

    [SerializeField]
    private Text PlayerLevelValue;

    [SerializeField]
    private Text PlayerName;

    [SerializeField]
    private Text KillValue;

    [SerializeField]
    private GameObject deathRecord;

    [SerializeField]
    private Text DeathValue;

    [SerializeField]
    private Text ScoreValue;

    [SerializeField]
    private Button InviteButton;

    [SerializeField]
    private Image winnerFlag;

    [SerializeField]
    private Image loserFlag;

    [SerializeField]
    private float doubleRankingLoopPeriod;

    /// <summary>
    /// Pause in seconds after each fade-in of the alternating emblem coroutine.
    /// </summary>
    [SerializeField]
    private float loopOverHead;

    private Sprite ranker;
    private Sprite extraEnblem;

    /// <summary>
    /// Both flags are hidden first, so outside clan battles neither shows and in clan battles
    /// exactly one does.
    /// </summary>
    public void SetBackgroundImg(Sprite sp, bool isWinner)
    {
        this.bgBase.sprite = sp;
        winnerFlag.gameObject.SetActive(false);
        loserFlag.gameObject.SetActive(false);
        if (GameDef.IsClanBattle)
        {
            if (isWinner)
            {
                winnerFlag.gameObject.SetActive(true);
            }
            else
            {
                loserFlag.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// A null rank sprite hides the rank image and leaves ranker unset. When a rank sprite is
    /// given, extraEnblem is reset to null and the emblem argument is not used.
    /// </summary>
    public void setEmblemIcon(Sprite rankImage, Sprite emblem)
    {
        var rankIsNotNULL = rankImage != null;
        var emblemIsNotNULL = emblem != null;

        if (rankIsNotNULL == false)
        {
            this.rankImage.gameObject.SetActive(false);
            return;
        }

        if (rankIsNotNULL == true)
        {
            this.rankImage.sprite = rankImage;
        }
        extraEnblem = null;
        ranker = rankImage;
    }

    /// <summary>
    /// Returns early unless both a rank sprite and an extra emblem are stored.
    /// </summary>
    private void Start()
    {
        if (ranker == null || extraEnblem == null)
            return;

    }

    /// <summary>
    /// Loops until stopped, alternating fade passes. Each pass runs about one second of frames and
    /// moves alpha t by deltaTime in the current direction. After a fade-in it waits loopOverHead;
    /// after a fade-out it swaps between the two sprites and resizes the image. Example: starting
    /// at t 0, alpha climbs to about 1, holds, falls back to about 0, then the emblem replaces the
    /// rank image.
    /// </summary>
    private System.Collections.IEnumerator doubleRankerRoutineCoroutine(Sprite rankImage, Sprite emblem)
    {
        float t = 0f;
        float speedDirection = 1f;
        while (true)
        {

            for (float i = 0; i < 1f; i += Time.deltaTime)
            {
                Color col = this.rankImage.color;
                col.a = t;
                this.rankImage.color = col;
                t += Time.deltaTime * speedDirection;
                yield return null;
            }

            if (speedDirection < 0f)
            {
                var _sprite = (this.rankImage.sprite == rankImage) ? emblem : rankImage;
                this.rankImage.sprite = _sprite;
                this.rankImage.SetNativeSize();
            }

            if (0f < speedDirection)
                yield return new WaitForSeconds(loopOverHead);
            speedDirection *= -1f;
        }
    }

    public void SetDetails(Hashtable ResultDataUnit)
    {
        // Requires the chara, name, charaLevel, kill and score keys, plus death outside story
        // mode.
        int a = (int)ResultDataUnit["chara"];
        ICharacterDef characterDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(a);
        CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(characterDef.IconMbResPath, this.characterImage);
        this.characterImage.SetNativeSize();

        var isOwner = ResultDataUnit.ContainsKey("owner");

        PlayerName.text = (string)ResultDataUnit["name"];
        // The stored level is shown plus one, so 4 displays as 5.
        PlayerLevelValue.text = ((int)ResultDataUnit["charaLevel"] + 1).ToString();

        // Story mode hides the death record and never reads the "death" key.
        if(GameDef.IsStoryMode)
        {
            deathRecord.SetActive( false);
        }
        else
        {
            deathRecord.SetActive( true);
            DeathValue.text = ((int)ResultDataUnit["death"]).ToString();
        }

        KillValue.text = ((int)ResultDataUnit["kill"]).ToString();
        ScoreValue.text = ((int)ResultDataUnit["score"]).ToString();
    }
}
