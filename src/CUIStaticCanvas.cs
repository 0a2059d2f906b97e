/*
 * Holds a canvas that persists across scenes, with three parts: a message window, a maintenance
 * window and a retry window parented under m_MiddleRootRT; a black layer and a loading layer used
 * for screen fades; and a seconds counter plus debug objects. fadeOut picks one of the two layers
 * through setFadeType and stores it in targetCanvasGroup. fadeIn fades that same layer back to
 * transparent, so fadeIn does nothing until a fadeOut has run. Both fades share the skipping flag
 * with holdDelayCoroutine. The counter started by StartCount is redrawn in Update and hidden when
 * a fade goes transparent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 常駐するキャンバス
/// </summary>
public class CUIStaticCanvas : CMonoBehaviour {
    [SerializeField] private RectTransform m_MiddleRootRT;
    [SerializeField] private CUITips m_Tips;
    [SerializeField] private CanvasGroup m_NowLoadingCanvasGroup;
    [SerializeField] private CanvasGroup m_blackLayer;
    [SerializeField] private Text m_CountUpTxt;
    [SerializeField] private Text m_PhotonDebugText;
    /// <summary>
    /// The layer chosen by the last fadeOut; fadeIn reads it, so it must be set before any fadeIn
    /// can act.
    /// </summary>
    private CanvasGroup targetCanvasGroup;
    private CUICmnMessageWin m_CmnMessageWin;
    [SerializeField] private List<GameObject> DebugObjects;
    private List<Image> fadeImageList = new List<Image>();

    public StaticDebugPanel DebugPanel;
    public StaticDebugIngamePanel DebugIngamePanel;
    public ShopGoldListPanel GoldPanel;


    private CUICmnMessageWin m_MaintenanceWin;
    private CUICmnMessageWin m_RetryWin;

    //==================================================================================================================
    //==================================================================================================================
    public CUICmnMessageWin CmnMessageWinRef
    {
        get
        {
            return m_CmnMessageWin;
        }
    }

    public CUICmnMessageWin MaintenanceWinRef
    {
        get
        {
            // インスタンス化
            if (m_MaintenanceWin == null) {
                // Created on first access, parented under m_MiddleRootRT and hidden; later
                // accesses return the same window.
                GameObject prefab = CMonoSingleton<CResourceManager>.Instance.Load<GameObject>("Prefabs/UI/Common/MaintenanceWin");
                GameObject go = (GameObject)Instantiate(prefab);
                if (go != null) {
                    RectTransform rt = go.GetComponent<RectTransform>();
                    // SetParent keeps the world transform by default, so position, size and scale
                    // are reset afterwards to fit the window to its anchors inside m_MiddleRootRT.
                    rt.SetParent(m_MiddleRootRT);
                    rt.anchoredPosition = Vector2.zero;
                    rt.sizeDelta = Vector2.zero;
                    rt.localScale = Vector3.one;
                    m_MaintenanceWin = go.GetComponent<CUICmnMessageWin>();
                    if (m_MaintenanceWin != null) {
                        m_MaintenanceWin.IsVisible = false;
                    }
                }
            }
            return m_MaintenanceWin;
        }
    }

    public CUICmnMessageWin RetryWinRef
    {
        get
        {
            // インスタンス化
            if (m_RetryWin == null) {
                // Built the same way as MaintenanceWinRef, from the retry window prefab.
                GameObject prefab = CMonoSingleton<CResourceManager>.Instance.Load<GameObject>("Prefabs/UI/Common/CmnRetryWindow");
                GameObject go = (GameObject)Instantiate(prefab);
                if (go != null) {
                    RectTransform rt = go.GetComponent<RectTransform>();
                    rt.SetParent(m_MiddleRootRT);
                    rt.anchoredPosition = Vector2.zero;
                    rt.sizeDelta = Vector2.zero;
                    rt.localScale = Vector3.one;
                    m_RetryWin = go.GetComponent<CUICmnMessageWin>();
                    if (m_RetryWin != null) {
                        m_RetryWin.IsVisible = false;
                    }
                }
            }
            return m_RetryWin;
        }
    }

    //==================================================================================================================
    //==================================================================================================================
    protected override void Awake()
	{
        // The counter stays hidden until StartCount is called.
        m_CountUpTxt.gameObject.SetActive(false);

        // Unlike the other two windows, the common message window is created eagerly here, so
        // CmnMessageWinRef is ready once Awake has run.
        GameObject prefab = CMonoSingleton<CResourceManager>.Instance.Load<GameObject>("Prefabs/UI/Common/CmnMessageWinNew");
        GameObject go = (GameObject)Instantiate(prefab);
		if (go != null) {
			RectTransform rt = go.GetComponent<RectTransform>();
			rt.SetParent(m_MiddleRootRT);
			rt.anchoredPosition = Vector2.zero;
			rt.sizeDelta = Vector2.zero;
			rt.localScale = Vector3.one;
			m_CmnMessageWin = go.GetComponent<CUICmnMessageWin>();
			if (m_CmnMessageWin != null) {
				m_CmnMessageWin.IsVisible = false;
			}
		}

        // Debug objects start hidden, and DebugObjectChange can show them again; null entries are
        // skipped.
        foreach (GameObject debugObj in DebugObjects)
        {
            if (debugObj != null)
			    debugObj.gameObject.SetActive(false);
        }
    }

    public void DebugObjectChange(bool flg)
    {
        foreach (GameObject debugObj in DebugObjects)
        {
            if (debugObj != null)
                debugObj.gameObject.SetActive(flg);
        }
    }

    // フェードイン フェードアウトはcoroutineで呼び出す
	public void fadeOutCall( EScreenFadeType fadeType, float duration, bool skipAble=false, float holdDelay=0f, System.Action callback = null)
    {
        // The coroutine runs on this component, so it stops if this object is deactivated or
        // destroyed.
        StartCoroutine(fadeOut(fadeType, duration, skipAble, holdDelay, callback));
    }

	public void fadeInCall( float duration, bool skipAble = false, float holdDelay = 0f, System.Action callback = null)
    {
        StartCoroutine(fadeIn(duration, skipAble, holdDelay, callback));
    }

    // フェードアウト中にヒント表示
    // DataBaseの内容を更新したい時にtry ~ finallyで呼び出す
    // fadeタイプ、時間、見逃しを渡す 見逃しを許す場合3~4秒以上推奨
	public IEnumerator fadeOut(EScreenFadeType fadeType, float duration = GameDef.DefaultFadeTime, bool skipAble = false, float holdDelay = 0f, System.Action callback = null)
    {
        // Tips are refreshed before the layer appears.
        m_Tips.SetTips();  // ヒント表示
        setFadeType(fadeType);
        // Raises the chosen layer's alpha from 0 to 1, covering the screen; the callback runs only
        // after the fade ends.
        yield return fadeCoroutine(0f, 1f, duration, skipAble, holdDelay);  // アルファ値変更
		if (callback != null) {
			callback();
		}
    }

    // 見逃しを許す場合3秒以上推奨
	public IEnumerator fadeIn(float duration = GameDef.DefaultFadeTime, bool skipAble = false, float holdDelay = 0f, System.Action callback = null)
    {
        // With no layer chosen yet, the coroutine ends at once and the callback is not invoked.
        if (targetCanvasGroup == null) { yield break; }
        yield return fadeCoroutine(1f, 0f, duration, skipAble, holdDelay);
        // The layer is deactivated once it is fully transparent, and only then does the callback
        // run.
        targetCanvasGroup.gameObject.SetActive(false);
		if (callback != null) {
			callback();
		}
    }

    // ブラックorロード画面表示
	void setFadeType(EScreenFadeType fadeType)
	{
		bool isBlack = (fadeType == EScreenFadeType.Black);
		// Any type other than Black selects the loading layer, and only the selected layer is left
		// active.
		targetCanvasGroup = isBlack ? m_blackLayer : m_NowLoadingCanvasGroup;
		m_blackLayer.gameObject.SetActive(isBlack);
        m_NowLoadingCanvasGroup.gameObject.SetActive(!isBlack);
    }

    // アルファ値変更
    // hold調整
	IEnumerator fadeCoroutine(float startTransparency, float endTransparency, float duration, bool skipAble, float holdDelay)
    {
        // Fading to transparent also hides the seconds counter.
        if (endTransparency == 0f) { m_CountUpTxt.gameObject.SetActive(false); }

        float t = 0f;
        // skipping is reset first so that a key press from an earlier fade cannot speed up this
        // one; the hold before the fade only happens when skipAble is true.
        skipping = false;
        if (skipAble) { yield return holdDelayCoroutine(holdDelay); }
        t = 0f;
        while (t < duration) {
            float transparency = Mathf.Lerp(startTransparency, endTransparency, t / duration);
            targetCanvasGroup.alpha = transparency;
            t += Time.deltaTime;
            // After a skip, each frame advances t by five frame times, so a 1-second fade at 60
            // fps takes about 12 frames instead of 60.
            if(skipping) { t += Time.deltaTime * 4; }
            yield return null;
        }
        // The ratio t / duration stays below 1 inside the loop, so the end value is written here;
        // with a duration of 0 the loop is skipped and alpha jumps straight to it.
        targetCanvasGroup.alpha = endTransparency;
    }

    // hold
	bool skipping = false;
	/// <summary>
	/// Waits up to holdDelay seconds and ends early on the first frame any key goes down; skipping
	/// is then true and stays true for the fade that follows.
	/// </summary>
	IEnumerator holdDelayCoroutine(float holdDelay)
    {
        float t = 0f;
        while (t < holdDelay) {
            t += Time.deltaTime;
            skipping = Input.anyKeyDown;
            if (skipping) { break; }
            yield return null;
        }
    }

	private float countStartTime;
	void Update()
    {
        // Shows whole seconds since StartCount, truncated: 3.7 seconds shows "3".
        if(m_CountUpTxt.gameObject.activeSelf) { m_CountUpTxt.text = string.Empty + (int)(Time.time - countStartTime); }
    }

	public void StartCount()
    {
        m_CountUpTxt.gameObject.SetActive(true);
		// Calling StartCount again restarts the count from zero.
		countStartTime = Time.time;
    }

	public void PlaySortieVoice(int cueID)
	{
		// Passes the cue together with this object's transform to CAdxManager.
		CMonoSingleton<CAdxManager>.Instance.PlayVOICE(cueID, null, null, gameObject.transform);
	}

    public void SetPhotonDebug(string txt)
    {
        m_PhotonDebugText.gameObject.SetActive(false);
    }
}
