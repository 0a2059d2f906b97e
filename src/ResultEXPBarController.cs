/*
 * Animates the result screen's EXP gauge, level number and EXP text. InitData reads "exp" (the
 * total before the battle) and "baseExp" (the gain) from the individual result table, then derives
 * the levels and thresholds through CDataBase. It must run before Unity calls Start, because Start
 * chooses between the plain fill and the level-up sequence based on that state.
 * IsExpBarAnimationFinished turns true when the chosen coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultEXPBarController : MonoBehaviour
{
    /// <summary>
    /// Set only at the end of either coroutine; other code can poll it to wait for the bar.
    /// </summary>
    public bool IsExpBarAnimationFinished { get; private set; }

    [SerializeField]
    private Image percentageGauge;
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Text expText;
    [SerializeField]
    private Text LevelUpText;
    [SerializeField]
    private GameObject LevelUpAnimationNode;
    [SerializeField]
    private GameObject RecoveredStamina;
    /// <summary>
    /// Duration in seconds of each gauge fill phase.
    /// </summary>
    [SerializeField]
    private float guagePeriod;
    [SerializeField]
    private float levelUPPeriod = 2f;
    
    /// <summary>
    /// Both values are total EXP. The bar and text show them minus the threshold of the level being
    /// filled.
    /// </summary>
    float startExperiece;
    float endExperiece;
    private bool isLevelUp;

    /// <summary>
    /// Thresholds from CalcNextLevelExp for level-1 (clamped at 0), level and level+1;
    /// previousMaxEXP is the zero point of the bar.
    /// </summary>
    float previousMaxEXP;
    float currentMaxEXP;
    float nextMaxEXP;
    int currentLevel;
    int nextLevel;

    public void InitData(CIndivisualResultData data)
    {
        CDataBase db = CMonoSingleton<CResourceManager>.Instance.DB;

        var dataTable = data.resultDataTable;
        int gotExp   = dataTable.ContainsKey("baseExp")   ? (int)dataTable["baseExp"] : 0;
        Debug.Log("============================================");
        Debug.Log(" gotexp " + gotExp);
        // A missing "exp" counts as 0; the value is unboxed as int before it widens to ulong.
        ulong currentUserTotalExp = (ulong)(dataTable.ContainsKey("exp") ? (int)dataTable["exp"] : 0);
        int level = db.CalcUserLevel(currentUserTotalExp);
        startExperiece = currentUserTotalExp;//データ投げてもらったexp、リザルトが複数出ないようにbeforeだったらbefore,afterだったらafter
        endExperiece = (float)currentUserTotalExp + gotExp;
        currentLevel = level;
        // The level reached after adding the gain decides whether a level-up is played.
        nextLevel = db.CalcUserLevel(currentUserTotalExp + (ulong)gotExp);
        Debug.Log("============================================");
        Debug.Log("Now exp " + currentUserTotalExp + " current level: " + currentLevel + " next level:" + nextLevel + 
            " startexp " + startExperiece + " endexp " + endExperiece);
        this.previousMaxEXP = db.CalcNextLevelExp(Mathf.Max(0, level - 1));
        this.currentMaxEXP = db.CalcNextLevelExp(this.currentLevel);
        this.nextMaxEXP = db.CalcNextLevelExp(Mathf.Max(0, level + 1));

        Debug.Log("============================================");
        Debug.Log("previousMaxEXP " + previousMaxEXP + " currentMaxEXP " + currentMaxEXP + " nextMaxEXP " + nextMaxEXP);

        isLevelUp = currentLevel < nextLevel;
        if (isLevelUp)
        {
            // The LTV events fire only when the new level is exactly 5 or 10.
            if (nextLevel == 5)
            {
                FoxLTVManager.SendLtvEvent(FoxLTVManager.LTVPoint.UserLevel5, 0);
            }
            else if (nextLevel == 10)
            {
                FoxLTVManager.SendLtvEvent(FoxLTVManager.LTVPoint.UserLevel10, 0);
            }
        }
    }

    private void Start()
    {
        // These values are only valid if InitData has already run.
        levelText.text = currentLevel.ToString();
        expText.text = generateExpText(startExperiece, currentMaxEXP);

        if (isLevelUp)
            StartCoroutine(levelUpCoroutine());
        else
            StartCoroutine(EXPUpCoroutine());
    }

    /// <summary>
    /// Example: previousMaxEXP 100, currentMaxEXP 250, start 150, gain 50 give maxEXP 150. The fill
    /// moves from 50/150 to 100/150, and the text from "50/150" to "100/150".
    /// </summary>
    private IEnumerator EXPUpCoroutine()
    {
        var maxEXP = currentMaxEXP - previousMaxEXP;
        var startEXP = startExperiece - previousMaxEXP;
        var endEXP = endExperiece - previousMaxEXP;

        RecoveredStamina.SetActive(false);
        LevelUpAnimationNode.SetActive(false);
        
        float exp = startEXP;
        var textEXP = 0f;
        // t may pass guagePeriod before the last frame, so the final values are set after the loop.
        for (float t = 0f; t <= guagePeriod; t += Time.deltaTime)
        {
            exp = Mathf.Lerp(startEXP, endEXP, t / guagePeriod);
            textEXP = Mathf.Lerp(startExperiece - previousMaxEXP, endExperiece - previousMaxEXP, t / guagePeriod);
            percentageGauge.fillAmount = exp / maxEXP;
            expText.text = generateExpText(textEXP, currentMaxEXP - previousMaxEXP);
            yield return null;
        }

        // The final values are set outright because the loop's last t can stop short of
        // guagePeriod.
        percentageGauge.fillAmount = endEXP / maxEXP;
        expText.text = generateExpText(endExperiece - previousMaxEXP, currentMaxEXP - previousMaxEXP);

        IsExpBarAnimationFinished = true;
    }

    /// <summary>
    /// Plays two phases: the old level fills to full, a pause shows the level-up nodes, then the
    /// new level fills from 0.
    /// </summary>
    private IEnumerator levelUpCoroutine()
    {
        // 初期設定時点では、currentMaxEXPが現在のマスタデータ的には次のレベルのため.
        var maxEXP = currentMaxEXP - previousMaxEXP;
        var startEXP = startExperiece - previousMaxEXP;

        float exp = 0f;
        var textEXP = startExperiece;

        yield return null;
        //Step 1: 現在のレベル状態 to レベルアップする状態
        for (float t = 0f; t <= guagePeriod; t += Time.deltaTime)
        {
            // Phase one always ends at a full bar, whatever the gain.
            exp = Mathf.Lerp(startEXP / maxEXP, 1f, t / guagePeriod);
            textEXP = Mathf.Lerp(startExperiece - previousMaxEXP, currentMaxEXP - previousMaxEXP, t / guagePeriod);
            percentageGauge.fillAmount = exp;
            expText.text = generateExpText(textEXP, currentMaxEXP - previousMaxEXP);
            yield return null;
        }

        //「レベルアップしました」表示（演出用）
        RecoveredStamina.SetActive(true);
        LevelUpAnimationNode.SetActive(true);

        expText.text = generateExpText(currentMaxEXP - previousMaxEXP, currentMaxEXP - previousMaxEXP);
        percentageGauge.fillAmount = 1f;
        levelText.text = nextLevel.ToString();
        LevelUpText.text = nextLevel.ToString();
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(10009);

        // The level-up display stays up for levelUPPeriod seconds before phase two starts.
        yield return new WaitForSeconds(levelUPPeriod);

        //Step 2: レベルアップ後の経験値推移
        maxEXP = nextMaxEXP;
        // Phase two measures from currentMaxEXP. Example: currentMaxEXP 250, nextMaxEXP 450, end
        // 300 fills from 0 to 50/200 = 0.25, and the text goes "0/200" to "50/200".
        var endEXP = endExperiece - currentMaxEXP;
        var max = nextMaxEXP - currentMaxEXP;
        exp = 0f;
        textEXP = currentMaxEXP;

        for (float t = 0f; t <= guagePeriod; t += Time.deltaTime)
        {
            exp = Mathf.Lerp(0f, endEXP, t / guagePeriod);
            textEXP = Mathf.Lerp(0f, endExperiece - currentMaxEXP, t / guagePeriod);
            percentageGauge.fillAmount = exp / max;
            expText.text = generateExpText(textEXP, nextMaxEXP - currentMaxEXP);
            yield return null;
        }

        percentageGauge.fillAmount = endEXP / max;
        expText.text = generateExpText(endExperiece - currentMaxEXP, nextMaxEXP - currentMaxEXP);

        IsExpBarAnimationFinished = true;
    }

    //21-10-27追加　表記をn0に変更
    private string generateExpText(float currentEXP, float maxEXP) {
        // "n0" rounds to a whole number with group separators, for example 1234.6 becomes "1,235"
        // in an English culture.
        return currentEXP.ToString("n0") + "/" + maxEXP.ToString("n0");
    }
}
