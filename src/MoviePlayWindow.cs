/*
 * Provides one shared movie window, instantiated from a prefab, and plays the opening movie full
 * screen from persistent data storage. GetInstance creates the window on first call, reparents it
 * when a parent is given and resets its local position. PlayMovie invokes its callback right after
 * starting playback. SkipMovie runs OnEnd, which unloads unused assets, marks the window finished
 * and, if movieFinish is set, calls it and re-enables the back key.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MoviePlayWindow : MonoBehaviour
{
    //自身のインスタンス
    private static MoviePlayWindow m_Instance;

    [SerializeField]
    private string fileName;

    [SerializeField]
    private CriManaMovieControllerForUI movieController;

    //スキップボタン
    [SerializeField]
    private Button skipButton;

    //終了判定
    private bool m_bFinish = false;

    private bool isPlaying;
    System.Action movieFinish;


    /// <summary>
    /// 自身のプレハブを生成して返す
    /// </summary>
    /// <param name="i_Parent">親に指定するViewControllerのTransform</param>
    /// <returns></returns>
    public static MoviePlayWindow GetInstance(Transform i_Parent)
    {
        if (m_Instance == null)
        {
            // If the loaded prefab is not a GameObject, null is returned and m_Instance stays
            // unset, so the next call tries again.
            var obj = Instantiate(CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/Tutorial/VideoManagerWindow"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            if (obj == null)
            {
                return null;
            }


            m_Instance = obj.GetComponent<MoviePlayWindow>();
        }


        if (i_Parent != null)
        {
            m_Instance.gameObject.transform.parent = i_Parent;
        }


        m_Instance.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        return m_Instance;
    }

    [ContextMenu("Play Opening Movie")]
    public void PlayTest()
    {
        PlayMovie(null, true);
    }
    public void PlayMovie(Action i_MovieFinish, bool canSkip = false)
    {
        fileName = CResourceManager.OPENING_MOVIE_NAME;
        // The movie is read from the Data folder under persistentDataPath, not from bundled
        // resources.
        string path = Application.persistentDataPath + "/Data/" + fileName;
        Debug.Log("Play == " + path);
        Handheld.PlayFullScreenMovie(path);

        if (i_MovieFinish != null)
        {
            i_MovieFinish();
        }
    }
    public void SkipMovie()
    {
        OnEnd();
    }
    private void OnEnd()
    {
        //リソースの開放
        Resources.UnloadUnusedAssets();
        //終了フラグを立てる。
        this.m_bFinish = true;

        //movieFinish(null)のnullは無視する
        if (movieFinish != null)
        {
            movieFinish();
            BackKeyContoroller.Instance.EnableBackKey();
        }
    }
}
