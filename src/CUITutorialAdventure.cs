/*
 * Plays a tutorial text sequence for one first-view page, only if the save data does not mark it
 * as seen. GetInstanceWithCheck runs the callback at once and returns null for a seen page.
 * Otherwise it creates or reuses the static prefab instance and hands it the page's text asset.
 * SetTextStart wires screen touches to advance the CUIAdventure text. Update runs the script until
 * it ends, then EndAdventure fires the callback and destroys the object.
 */
using UnityEngine;
using System;

public class CUITutorialAdventure : MonoBehaviour
{
    #region // SerializeField

    [SerializeField]
    private Collider2D mTouchCollider;

    #endregion

    /// <summary> アドベンチャー </summary>
    private CUIAdventure m_Adventure;

    /// <summary> 終了時のコールバック </summary>
    private Action m_EndCallback;

    /// <summary>
    /// Shared instance; after Destroy, Unity's overloaded null check treats it as null, so the next
    /// request instantiates the prefab again.
    /// </summary>
    private static CUITutorialAdventure mInstance;

    /// <summary>
    /// インスタンス取得処理
    /// チュートリアルを見たことがないか、
    /// リリースの場合は生成
    /// </summary>
    /// <param name="callback"> チュートリアル未視聴時のコールバック処理 </param>
    /// <param name="i_Parent"> チュートリアル生成時の親Transform </param>
    public static CUITutorialAdventure GetInstanceWithCheck(ETutorialFirstView viewPage, Action callback = null, Transform i_Parent = null)
    {
        // 視聴済ならreturn
        if (CMonoSingleton<CSaveDataManager>.Instance.UserData.IsViewedFirst(viewPage))
        {
            // For an already seen page the callback runs right away and null is returned, so
            // callers must accept null.
            if (callback != null)
            {
                callback();
            }
            return null;
        }

        // ここから先はチュートリアル処理
        if (mInstance == null)
        {
            GameObject obj = Instantiate(CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/Tutorial/Tutorial_AdvCanvas"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            // If the prefab cannot be instantiated, null is returned and the callback is not
            // called.
            if (obj.IsNull())
            {
                return null;
            }

            if (i_Parent != null)
            {
                // Passing false keeps the prefab's local layout under the new parent.
                obj.transform.SetParent(i_Parent, false);
            }

            mInstance = obj.GetComponent<CUITutorialAdventure>();
        }

        mInstance.gameObject.SetActive(true);

        // The asset name ends with the enum's numeric value, so each page needs a matching text
        // asset.
        string assetPath = "Text/tuto_view_" + ((int)viewPage);
        mInstance.SetTextStart(CMonoSingleton<CResourceManager>.Instance.Load(assetPath) as TextAsset, callback);

        return mInstance;
    }

    /// <summary>
    /// テキスト設定
    /// </summary>
    public void SetTextStart(TextAsset assets, Action i_EndCallback = null)
    {
        gameObject.SetActive(true);

        // Init must come before ReloadText so m_Adventure is fetched; NextText then shows the
        // first line without a touch.
        Init();

        m_EndCallback = i_EndCallback;

        m_Adventure.ReloadText(assets);
        m_Adventure.NextText();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Init()
    {
        if (m_Adventure == null)
        {
            m_Adventure = GetComponent<CUIAdventure>();
        }

        ButtonInit();
    }

    /// <summary>
    /// ボタン初期化
    /// </summary>
    private void ButtonInit()
    {
        // Each touch on the collider advances one text step; this is set up again on every
        // SetTextStart.
        CInputTouch.Initialize(mTouchCollider, () =>
        {
            m_Adventure.NextText();
        });
    }

    protected void Update()
    {
        if (m_Adventure == null)
        {
            return;
        }

        // Update polls the script every frame and ends the sequence as soon as the script reports
        // it is finished.
        if (!m_Adventure.IsEndScript)
        {
            m_Adventure.UpdateScript();
        }
        else
        {
            EndAdventure();
        }
    }

    /// <summary>
    /// アドベンチャー終了処理
    /// </summary>
    private void EndAdventure()
    {
        // The callback runs before the object is deactivated and destroyed; the instance is not
        // reusable after this.
        m_Adventure.Dispose();
        if (m_EndCallback != null)
        {
            m_EndCallback();
        }

        gameObject.SetActive(false);

        Destroy(gameObject);
    }
}
