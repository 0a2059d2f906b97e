/*
 * Runs as a singleton that applies startup settings, loads scenes while keeping a back-navigation
 * history, and offers static date, duration and ID conversion helpers. LoadScenes fills a queue,
 * updates the history list and starts LoadSceneCoroutine, which loads the first queued scene as
 * the single active scene. Unity then calls OnLevelWasLoaded, which starts
 * LoadSceneAdditiveCoroutine for any scenes still queued. The m_bSceneLoading flag spans that
 * whole chain and blocks new requests until the last scene is in. The asset bundle coroutines use
 * the same hold-at-0.9 activation pattern but do not touch the queue or the flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AssetBundles;
using Pb;
using System.Text;

using UnityEngine.SceneManagement;


public class CSystemManager : CMonoSingleton<CSystemManager>
{
    // ===== デバッグ用のメニューの表示制御
    static private bool s_bEnableDebugMenu = false;
    static public bool EnableDebugMenu
    {
        get
        {
            return false;
        }

        set
        {
        }
    }

	/// <summary>
	/// Set true when LoadSceneCoroutine starts. It is cleared by OnLevelWasLoaded when nothing is
	/// left queued, or at the end of the additive coroutine. While it is true, LoadScenes rejects
	/// every request.
	/// </summary>
	private bool m_bSceneLoading;
	/// <summary>
	/// True while LoadSceneAdditiveCoroutine runs. Unity also calls OnLevelWasLoaded for each
	/// additive scene, and this flag stops those calls from starting a second additive coroutine on
	/// the same queue.
	/// </summary>
	private bool m_bAdditiveLoading = false;

	public bool IsSceneLoading
	{
		get
		{
			return m_bSceneLoading;
		}
	}

	private CGameConfig m_GameConfig;

	public CGameConfig GameConfig
	{
		get
		{
			return m_GameConfig;
		}
	}

	//===コンフィグ用のコマンド引数をパースするメソッド=====
	static public void ParseCommandLineArgs( ref CGameConfig io_Config )
	{

	}

	// 初期化
	protected override void OnInitialize()
	{
		//===コンフィグ用のコマンド引数をパースする=====
		this.m_GameConfig = new CGameConfig( );
		// Runs before the frame rate below is read from the config, so any value it writes is
		// already in effect for this first setup.
		ParseCommandLineArgs( ref this.m_GameConfig );
		
		// ターゲットフレームレート
		Application.targetFrameRate = this.m_GameConfig.m_SystemSettings.targetFrameRate;

		// スリープ時間
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// シーン管理関連初期化
        m_bSceneLoading = false;
	}

	// 終了処理
	protected override void OnFinalize()
	{

	}

    //--- シーン
    static readonly string ABMRoot = "http://203.0.113.10/bundles/ABMTest/";
    static readonly Dictionary<string, List<string>> abSceneTable = new Dictionary<string, List<string>>()
    {
        {   // シーン名
            "scene", new List<string>()
            {
                "home",
                "CharacterCustom",
                "clan",
                "gacha",
                "scenario",
                "GameField_Stage01",
                "GameField_Stage01",
                "GameField_Stage01",
            }
        },
    };

    /// <summary>
    /// The first entry is loaded as the single scene; the rest are dequeued one by one and loaded
    /// additively, in the order given.
    /// </summary>
    private Queue<string> m_LoadSceneQueue = new Queue<string>();
    /// <summary>
    /// The scene most recently requested through LoadScenes, set before its load finishes. It stays
    /// empty until the first successful call.
    /// </summary>
    protected string m_LastSceneName = string.Empty;
    /// <summary>
    /// Works as a back stack of earlier scenes. Its top is what GetLastScene returns and what a
    /// request must match to count as going back.
    /// </summary>
    protected List<string> m_LastSceneNames = new List<string>();

    public bool LoadScenes( List<string> i_SceneNameList )
    {
        // A request made during a load is dropped rather than queued, and the history is left
        // untouched.
        if( m_bSceneLoading )
        {
            return false;
        }

        // シーンを読み込む準備
        m_LoadSceneQueue.Clear();
        // A null list leaves the queue empty, so the call returns false below.
        if( i_SceneNameList != null ) {
            foreach( string sceneName in i_SceneNameList ) {
                if( string.IsNullOrEmpty( sceneName ) ) {
                    continue;
                }
                m_LoadSceneQueue.Enqueue( sceneName );
            }
        }
        // If every entry was null or empty, nothing is loaded and the history and current name
        // stay as they were.
        if( m_LoadSceneQueue.Count == 0 ) {
            return false;
        }

        if( 0 < m_LastSceneNames.Count )
        {
            // A request that starts with "home" cuts the history back to just before its first
            // "home" entry, dropping every screen visited after it. If no "home" is stored, the
            // current scene is pushed, as for a new screen.
            if( i_SceneNameList[0] == "home" ) {
                // home の場合
                int i = -1;
                for( int j = 0; j < m_LastSceneNames.Count && i < 0; j ++ ) {
                    if( m_LastSceneNames[ j ] == "home" ) {
                        i = j;
                    }
                }
                // Example: history [home, gacha], current clan, request home gives i = 0.
                // RemoveRange(0, 2) leaves [] and the current name becomes home.
                if( i >= 0 ) {
                    // Home に戻る
                    m_LastSceneNames.RemoveRange( i, m_LastSceneNames.Count - i );
                }
                else {
                    // 新しいシーンに進む
                    if( m_LastSceneName != null && m_LastSceneName != string.Empty ) {
                        m_LastSceneNames.Add( m_LastSceneName );
                    }
                }
            }
            else {
                // Requesting the scene on top of the history counts as going back and pops it;
                // anything else pushes the current scene. Example: history [home], current clan,
                // request gacha pushes clan, giving [home, clan]. A later request for clan pops it
                // back to [home].
                if( m_LastSceneNames[ m_LastSceneNames.Count - 1 ] == i_SceneNameList[ 0 ] ) {
                    // 戻る
                    m_LastSceneNames.RemoveAt( m_LastSceneNames.Count - 1 );
                }
                else {
                    // 新しいシーンに進む
                    if( m_LastSceneName != null && m_LastSceneName != string.Empty ) {
                        m_LastSceneNames.Add( m_LastSceneName );
                    }
                }
            }
        }
        else
        {
            // Home に戻る
            if( m_LastSceneName != null && m_LastSceneName != string.Empty ) {
                // With an empty history, the current scene becomes the first entry if there is
                // one. On the very first call m_LastSceneName is empty, so nothing is pushed.
                m_LastSceneNames.Add( m_LastSceneName );
            }
        }
        // This is updated before the scene exists, so GetCurrentScene reports the requested scene
        // while it is still loading.
        m_LastSceneName = i_SceneNameList[ 0 ];
        
        // Returns true once the load has started; the scenes arrive over later frames.
        StartCoroutine(LoadSceneCoroutine());

        return true;
    }
    
    // コルーチン(バンドルから読み込み)
    private IEnumerator LoadSceneCoroutine()
    {
        // StartCoroutine runs this body synchronously up to its first yield, so the flag is
        // already set when LoadScenes returns.
        m_bSceneLoading = true;

        //キューからシーン名を取り出す
        string mainSceneName = m_LoadSceneQueue.Dequeue();

        // Unity holds progress at 0.9 while allowSceneActivation is false. The loop below
        // therefore waits until the scene data is ready, then allows the switch.
        Debug.Log( "Start system LoadSceneAsync( " + mainSceneName + " )" );
        {
            //読み込むシーンを非同期で読み込みを開始
            AsyncOperation op = SceneManager.LoadSceneAsync(mainSceneName);
            
            //読み込みが終わってもすぐにシーンを移動しない
            op.allowSceneActivation = false;
            
            //シーンの読み込みが終わるまで待機
            while( op.progress < 0.9f )
            {
                //1フレーム処理を待機
                yield return new WaitForEndOfFrame();
            }
            
            //シーンを移動
            op.allowSceneActivation = true;

            // 前のシーンの後始末
            if( AGameInfo.Current != null ) {
                // Called before yielding op, so the outgoing scene's game info is notified before
                // the switch completes on a later frame.
                AGameInfo.Current.OnExitScene();
            }

            Debug.Log( "Done system LoadSceneAsync( " + mainSceneName + " )" );
            // Waiting here lets Unity finish activation. That raises OnLevelWasLoaded, which
            // decides whether additive scenes follow.
            yield return op;
        }
        
        // Runs after the new scene is active. This coroutine never clears m_bSceneLoading;
        // OnLevelWasLoaded does.
        yield return CResourceManager.Instance.AllCacheClear();
    }

    // コルーチン(シーンを複数)
	private IEnumerator LoadSceneAdditiveCoroutine()
	{
        // Each additive scene is fully activated before the next is dequeued, so they load
        // strictly one at a time.
        for( ; 0 < m_LoadSceneQueue.Count; )
        {
            // キューからシーン名を取り出す
            string sceneName = m_LoadSceneQueue.Dequeue();

            Debug.Log( "Start system LoadSceneAsyncAdditive( " + sceneName + " )" );
            {
                //読み込むシーンを非同期で読み込みを開始
                AsyncOperation op = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

                //読み込みが終わってもすぐにシーンを移動しない
                op.allowSceneActivation = false;

                // シーン読み込み中にバックラグしないように、アクティベート遅延で追加読み込みシーンを一つずつロードする
                while (op.progress < 0.9f)
                {
                    //1フレーム処理を待機
                    yield return new WaitForEndOfFrame();
                }

                //シーンを移動
                op.allowSceneActivation = true;
                
                // Each completed additive load raises OnLevelWasLoaded, which returns at once
                // because m_bAdditiveLoading is still true.
                yield return op;
            }
            Debug.Log( "Done system LoadSceneAsyncAdditive( " + sceneName + " )" );
        }

        // Both flags clear only after the last queued scene is active; from then on LoadScenes
        // accepts requests again.
        m_bAdditiveLoading = false;
        m_bSceneLoading = false;
	}

    // AssetBundleから
    private IEnumerator LoadAssetBundleSceneCoroutineUABM(string i_BundleName, string i_SceneName, bool i_bAdditive)
    {
        // Real time is used so the logged duration ignores Time.timeScale.
        float startTime = Time.realtimeSinceStartup;

        // Start a load operation for a level.
        AssetBundleManager.Log( "START LoadSceneAsync< " + i_SceneName + " >" + ( !i_bAdditive ? string.Empty : "[ADD]" ) );

        // The manifest and bundles are fetched relative to this root, so it must be set before
        // Initialize.
        AssetBundleManager.SetSourceAssetBundleURL(ABMRoot);

        // Initialize AssetBundleManifest which loads the AssetBundleManifest object.
        var request = AssetBundleManager.Initialize();
        // A non-null request means the manifest is being loaded; already loaded bundles are
        // unloaded through CAssetBundleManager before waiting on it.
        if (request != null)
        {
            CAssetBundleManager.Instance.UnloadAll( true );

            yield return StartCoroutine(request);
        }

        // A failed cast leaves load null. Nothing is then loaded and the coroutine just ends.
        var load = AssetBundleManager.LoadLevelAsync( i_BundleName, i_SceneName, i_bAdditive ) as AssetBundleLoadLevelOperation;
        if ( load != null)
        {
            // The level operation only creates its AsyncOperation once its bundle is available, so
            // this polls each frame until it exists.
            while( load.ASyncOp == null ) {
                yield return null;
            }

            AsyncOperation op = load.ASyncOp;
            op.allowSceneActivation = false;
            while( op.progress < 0.9f )
            {
                //1フレーム処理を待機
                yield return new WaitForEndOfFrame();
            }
            op.allowSceneActivation = true;

            // 前のシーンの後始末
            if( !i_bAdditive && AGameInfo.Current != null ) {
                // Only a single-mode load replaces the current scene, so the exit hook is skipped
                // for additive loads.
                AGameInfo.Current.OnExitScene();
            }

            float elapsedTime = Time.realtimeSinceStartup - startTime;
            AssetBundleManager.Log("DONE LoadSceneAsync< " + i_SceneName + " >" + ( !i_bAdditive ? string.Empty : "[ADD]" ) + " in " + elapsedTime + " seconds");

            // The DONE log above is written before this wait, so its time excludes the final
            // activation.
            yield return load;
        }
    }

    // AssetBundleから
    private IEnumerator LoadAssetBundleSceneCoroutine(string i_BundleName, string i_SceneName, bool i_bAdditive)
    {
        float startTime = Time.realtimeSinceStartup;

        // Start a load operation for a level.
        AssetBundleManager.Log( "START LoadSceneAsync< " + i_SceneName + " >" + ( !i_bAdditive ? string.Empty : "[ADD]" ) );

        // Loads the scene by name through SceneManager; the bundle name parameter is not read in
        // this method.
        AsyncOperation op = SceneManager.LoadSceneAsync(i_SceneName, !i_bAdditive ? LoadSceneMode.Single : LoadSceneMode.Additive);
        op.allowSceneActivation = false;
        while( op.progress < 0.9f )
        {
            //1フレーム処理を待機
            yield return new WaitForEndOfFrame();
        }
        op.allowSceneActivation = true;

        // 前のシーンの後始末
        if( !i_bAdditive && AGameInfo.Current != null ) {
            AGameInfo.Current.OnExitScene();
        }

        // Unlike the bundle version, this waits for activation before logging, so the elapsed time
        // covers the full switch.
        yield return op;
        
        float elapsedTime = Time.realtimeSinceStartup - startTime;
        AssetBundleManager.Log("DONE LoadSceneAsync< " + i_SceneName + " >" + ( !i_bAdditive ? string.Empty : "[ADD]" ) + " in " + elapsedTime + " seconds");
    }

    /// <summary>
    /// A Unity message raised after each scene load, including additive ones. It is where the
    /// single-scene load hands over to the additive phase.
    /// </summary>
    protected virtual void OnLevelWasLoaded(int i_SceneIndex)
	{
        // An additive pass is already draining the queue.
        if( m_bAdditiveLoading ) {
            return;
        }
        // Scenes left in the queue after the first load are loaded additively by a new coroutine.
        if( 0 < m_LoadSceneQueue.Count ) {
            m_bAdditiveLoading = true;
            StartCoroutine(LoadSceneAdditiveCoroutine());
        }
		else {
            // With nothing queued, the load chain ends here and new requests are accepted.
            m_bSceneLoading = false;
        }
	}
	
    //　現在のシーン名を取得する
    public string GetCurrentScene()
    {
        // Returns the requested name even while it is still loading; it is empty before any
        // request.
        return m_LastSceneName;
    }
    
    //　直前のシーン名を取得する
    public string GetLastScene()
    {
        // The top of the history stack, or null when no earlier scene is recorded.
        if( 0 < m_LastSceneNames.Count ) {
            return m_LastSceneNames[ m_LastSceneNames.Count - 1 ];
        }
        return null;
    }

    //===== 日付関係のロジック=======
    static public readonly System.DateTime UnixEpoch =
    new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

    static public long DateTimeToUnixTime(System.DateTime i_DateTime)
    {
        // Converting first lets both local and UTC inputs measure from the UTC epoch.
        i_DateTime = i_DateTime.ToUniversalTime();
        long unixtime = (long)(i_DateTime.Subtract(UnixEpoch)).TotalSeconds;
        // Times before the epoch clamp to 0. Example: one minute before the epoch gives -60
        // seconds, which returns 0. The cast also drops fractional seconds.
        if (unixtime < 0) { unixtime = 0; }
        return unixtime;
    }

    static public System.DateTime UnixTimeToDateTime(long i_UnixTime)
    {
        System.DateTime UnixTime;
        try
        {
            // The result has UTC kind, since UnixEpoch is UTC.
            UnixTime = UnixEpoch.AddSeconds(i_UnixTime);
        }
        catch (System.ArgumentOutOfRangeException)
        {
            // AddSeconds throws when the result falls outside the DateTime range. Any such value,
            // in either direction, yields DateTime.MaxValue.
            UnixTime = System.DateTime.MaxValue;
        }
        return UnixTime;
        //UTCな時間が戻る
    }

    static public string GetTimeSapnText(int timeSec)
    {
        // The span is built from seconds only; the parts below are read back from it.
        System.TimeSpan span = new System.TimeSpan(0, 0, timeSec);

        // Hours come from TotalHours, so they do not wrap at a day. Example: 90000 seconds gives
        // 25 hours and the text 25:00:00, and 3725 seconds gives 01:02:05.
        int tmpHours = (int)span.TotalHours;
        int tmpMinutes = span.Minutes;
        int tmpSeconds = span.Seconds;

        string txtTime = tmpHours.ToString("D2") + ":" +tmpMinutes.ToString("D2") + ":" + tmpSeconds.ToString("D2");
        return txtTime;
    }

    /// <summary>
    /// Returns a single unit, not a full breakdown: whole hours if there are any, otherwise
    /// minutes, otherwise seconds, each followed by its unit suffix. A count of 0 suppresses the
    /// minute and second cases; the default -1 never equals 0.
    /// </summary>
    static public string GetTimeSpanLabelText(int timeSec, int count = -1)
    {
        System.TimeSpan span = new System.TimeSpan(0, 0, timeSec);

        int tmpHours = (int)span.TotalHours;
        int tmpMinutes = span.Minutes;
        int tmpSeconds = span.Seconds;

        string txtTime = string.Empty;
        // Example: 3725 seconds gives 1 with the hour suffix, and 125 gives 2 with the minute
        // suffix. 45 gives 45 with the second suffix, but an empty string when count is 0.
        if (tmpHours > 0)
        {
            txtTime = tmpHours.ToString() + "時間";
            count--;  // 時間
        }
        else if (tmpMinutes > 0 && count != 0)
        {
            txtTime = tmpMinutes.ToString() + "分";
            count--;
        }
        else if(count != 0)
        {
            txtTime = tmpSeconds.ToString() + "秒";
        }

        return txtTime;
    }

    //=== ユーザーIDのなんやかんや
    static public System.Guid ToGuid(long i_Val)
    {
        // The long fills bytes 0 to 7 in BitConverter's byte order; bytes 8 to 15 stay zero.
        byte[] tempBuff = new byte[16];

        // Example: on a little-endian device, 1 becomes a Guid whose first byte is 1 and whose
        // other bytes are 0. ToLong turns that back into 1.
        System.Array.Copy(System.BitConverter.GetBytes(i_Val), tempBuff, 8);
        return new System.Guid(tempBuff);
    }

    static public System.Int64 ToLong(System.Guid i_Guid)
    {
        // Any nonzero byte in the upper half means the Guid did not come from ToGuid's layout, so
        // it cannot round-trip to a long.
        if (System.BitConverter.ToInt64(i_Guid.ToByteArray(), 8) != 0)
        {
            throw new System.OverflowException("Value was either too large or too small for an Int64.");
        }
        // Reads bytes 0 to 7 back in the same BitConverter order that ToGuid wrote them.
        return System.BitConverter.ToInt64(i_Guid.ToByteArray(), 0);
    }
}
