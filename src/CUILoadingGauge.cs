/*
 * Drives a loading bar by easing a displayed fraction toward a target instead of jumping to it.
 * Callers report progress through SetGauge, which maps it into a target and, on the first call,
 * starts ProgressUpdateCoroutine. That coroutine advances the displayed value in small steps,
 * writes it to the fill image and label, and gets slower as the value rises. It reads and writes
 * pause, error, retry-count and last-check-time state on the resource manager singleton. If 30
 * seconds pass after the last check time while not paused, it opens an error dialog that leads
 * back to the title scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CUILoadingGauge : MonoBehaviour
{
    [SerializeField]
    private GameObject[] m_LoadingObjectList;
    [SerializeField]
    private GameObject[] m_FinishObjectList;
    [SerializeField]
    private Image m_GaugeImage;
    [SerializeField]
    private Text m_GaugeValue;
    /// <summary>
    /// Displayed fraction that the coroutine advances toward nowTarget, clamped to at most 1.
    /// </summary>
    public float nowPer = 0f;
    private float nowTarget = 0.0f;
    private Coroutine ProgressCoroutine;
    /// <summary>
    /// This phase covers the slice of the bar from nowBasePercent to nowBasePercent +
    /// nowTotalPercent.
    /// </summary>
    public float nowTotalPercent = 0.0f;
    public float nowBasePercent = 0.0f;

    /// <summary>
    /// Editor-only check from the context menu: hides the finish objects, then GaugeUpdate reports
    /// 0 through 100 of 100 once per second (101 calls) and shows the finish objects.
    /// </summary>
    [ContextMenu("TestUpdate")]
    public void Test()
    {
        SetFinish(false);
        StartCoroutine(GaugeUpdate());
    }
    IEnumerator GaugeUpdate()
    {
        int i = 0;
        int max = 100;
        while (i <= max)
        {
            SetGauge(i, max);
            i++;
            yield return new WaitForSeconds(1.0f);
        }
        SetFinish(true);
    }

    public void SetGauge(int now , int max)
    {
        // Runs only on the first call, because ProgressCoroutine stays set even after the
        // coroutine ends or breaks out on error. It resets the displayed value and download flags
        // and stamps the check time, so the 30-second timeout counts from here.
        if (ProgressCoroutine == null)
        {
            nowPer = 0;
            CMonoSingleton<CResourceManager>.Instance.DownLoadErrorOpen = false;
            CMonoSingleton<CResourceManager>.Instance.DownLoadPause = false;
            CMonoSingleton<CResourceManager>.Instance.DownLoadLastCheckTime = Time.realtimeSinceStartup;
            ProgressCoroutine = this.StartCoroutine(this.ProgressUpdateCoroutine());
        }
        // ダウンロード総容量に対しての現在の割合
        float v = (float)now / (float)max * this.nowTotalPercent;

        // 表示開始地点を足して現在のゲージ割合を計算する
        v = v + this.nowBasePercent;
        this.nowTarget = v;
    }

    private IEnumerator ProgressUpdateCoroutine()
    {

        while (true)
        {
            // Draws the value from the previous step before waiting, so the first frame shows 0.
            SetProgress(this.nowPer);
            // With the target at exactly 1 the loop steps at every frame end; otherwise it steps
            // every 0.1 seconds.
            if(nowTarget == 1.0f)
                yield return new WaitForEndOfFrame();
            else
                yield return new WaitForSeconds(0.1f);
            float a = 0.001f;

            // The displayed value normally sits below the target, so this is negative or truncates
            // to 0 and clamps to 1. For example, (0.2-0.5)*10 = -3 gives 1. It only exceeds 1 when
            // the value is well above the target: 0.55 against 0.3 gives 2.5, which truncates to
            // 2.
            int diff = (int)((this.nowPer - this.nowTarget) * 10);
            if (diff < 1)
            {
                diff = 1;
            }

            // At a final target of 1 the step is up to 0.037 and never overshoots the target.
            // Otherwise the step is fixed by the band the displayed value is in and shrinks as it
            // rises, down to 0 from 0.999 up.
            if (nowTarget == 1.0f)
            {
                a = Mathf.Min(0.037f, this.nowTarget - this.nowPer);
            }
            else if (this.nowPer < 0.3f)
            {
                a = 0.001f;
            }
            else if (this.nowPer < 0.5f)
            {
                a = 0.0005f;
            }
            else if (this.nowPer < 0.7f)
            {
                a = 0.00025f;
            }
            else if (this.nowPer < 0.8f)
            {
                a = 0.0001f;
            }
            else if (this.nowPer < 0.9f)
            {
                a = 0.00005f;
            }
            else if (this.nowPer < 0.999f)
            {
                a = 0.00001f;
            }
            else
            {
                a = 0f;
            }
            if (nowTarget == 1.0f)
                this.nowPer = this.nowPer + a;
            else
            {
                // Example: at nowPer 0.4 the step is 0.0005; with a retry count of 2 and diff 1,
                // the value gains 0.00025 every 0.1 seconds.
                this.nowPer = this.nowPer + a / CMonoSingleton<CResourceManager>.Instance.DownLoadRetryCount / diff;

                // The check subtracts the last check time from current time and is skipped while
                // paused. When it passes, the error dialog opens and this coroutine stops for
                // good.
                if (Time.realtimeSinceStartup - CMonoSingleton<CResourceManager>.Instance.DownLoadLastCheckTime > 30f && !CMonoSingleton<CResourceManager>.Instance.DownLoadPause)
                {
                    OpenErrorDialog();
                    yield break;
                }
            }
            // Keeps the fill amount and percent text within 100%.
            if (this.nowPer > 1f)
            {
                this.nowPer = 1f;
            }
            // Holds the loop each frame while paused, which also covers the pause set by
            // OpenErrorDialog.
            while (CMonoSingleton<CResourceManager>.Instance.DownLoadPause)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Sets the error and pause flags, then reuses the shared common message window with a title, a
    /// message and a single OK button. OK closes and hides the window, resets the retry count to 1
    /// and loads only the title scene.
    /// </summary>
    void OpenErrorDialog()
    {
        CMonoSingleton<CResourceManager>.Instance.DownLoadErrorOpen = true;
        CMonoSingleton<CResourceManager>.Instance.DownLoadPause = true;

        CUICmnMessageWin retryWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
        retryWin.TitleText = "通信エラーが発生しました。";
        retryWin.SetMessageText(0, "タイトルへ戻ります。\n通信状態の良いところで、再度お試しください。");
        retryWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        retryWin.OnButtonClickCallback = (buttonId) =>
        {
            retryWin.Close(() =>
            {
                retryWin.IsVisible = false;
                CMonoSingleton<CResourceManager>.Instance.DownLoadRetryCount = 1;
                CMonoSingleton<CSystemManager>.Instance.LoadScenes(new System.Collections.Generic.List<string>() { "title" });
            });
        };
        retryWin.Open(null, 0f, null);
    }

    /// <summary>
    /// Format P1 writes a percent with one decimal, e.g. 0.4567 becomes 45.7 with the current
    /// culture's percent sign.
    /// </summary>
    void SetProgress(float rate)
    {
        m_GaugeValue.text = rate.ToString("P1");
        m_GaugeImage.fillAmount = rate;
    }

    /// <summary>
    /// The two object groups are always opposite: loading objects show while not finished, finish
    /// objects show once finished.
    /// </summary>
    public void SetFinish(bool i_bFinish)
    {
        foreach(GameObject obj in m_LoadingObjectList)
        {
            obj.gameObject.SetActive(!i_bFinish);
        }
        foreach (GameObject obj in m_FinishObjectList)
        {
            obj.gameObject.SetActive(i_bFinish);
        }
    }
}
