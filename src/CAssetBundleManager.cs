/*
 * Downloads, caches and unloads Unity asset bundles for the running platform. Requests go into a
 * queue that one coroutine works through in order. LoadAssetBundleProcess peeks at the head
 * request, loads that bundle's manifest dependencies through LoadProcess_Sub, then loads the
 * bundle itself, and dequeues the request only after that finishes. m_AssetBundles holds a null
 * placeholder while a bundle is being fetched and the AssetBundle once updateBunndleCache stores
 * it, so repeat requests wait in waitLoadAssetBundle instead of downloading again. While no
 * manifest is set, the next finished download is read as the manifest, so LoadAssetBundleManifest
 * has to complete before content bundles are requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CAssetBundleManager : CMonoSingleton<CAssetBundleManager>
{
	// TargetsのName
	public static readonly string NameAtBytes = "_bytes";
	/// <summary>
	/// Platform folder names placed between the base URL and the bundle name, as in
	/// base/Android/name; GetPlatformForAssetBundles picks one of them.
	/// </summary>
	public static readonly string TargetNameWindows	= "Windows";
	public static readonly string TargetNameOSX		= "OSX";
	public static readonly string TargetNameLinux	= "Linux";
	public static readonly string TargetNameAndroid	= "Android";
	public static readonly string TargetNameiOS		= "iOS";
	/// <summary>
	/// Null until SetManifest reads a downloaded manifest bundle. While it is null, LoadProcess_Sub
	/// downloads without a hash and updateBunndleCache treats the result as the manifest.
	/// </summary>
	private AssetBundleManifest	m_AssetBundleManifest = null;

	/// <summary>
	/// Set by SetBaseURL or TestMode. LoadProcess_Sub polls every frame until it is non-null.
	/// </summary>
	private string m_BaseURL = null; // Codeからの制御を一旦Cacheする。

	/// <summary>
	/// Seconds of stalled progress after which LoadProcess_Sub stops waiting. The unfinished
	/// download then goes to updateBunndleCache, which takes its retry path.
	/// </summary>
	private readonly float	m_AssetBundleTimeOutSec = 10f;
	private readonly int	m_RetryCount			= 3;
	/// <summary>
	/// Reset to 0 after each successful content bundle load in updateBunndleCache.
	/// </summary>
	private int				m_RetryCounter			= 0;

	/// <summary>
	/// Progress callback from the most recent LoadAssetBundleFromWWW call. It is one shared field,
	/// so a later call replaces it, with null too, for the download already in flight.
	/// </summary>
	private Action<float>	downloadProgressing;

	/// <summary>
	/// One queued request: the bundle name plus the callbacks for success and failure.
	/// </summary>
	private class AssetBundleLoadInfo
	{
		public string m_LoadFileName;
		public Action<AssetBundle> m_OnComplete;
		public Action m_OnError;
	};

	// AssetBundle.
	private Dictionary<string, AssetBundle>	m_AssetBundles	= new Dictionary<string, AssetBundle>();
	public delegate void CompleteGetAllAssetsAsyncDelegate( UnityEngine.Object[] objs );
	public delegate void CompleteGetAssetAsyncDelegate( UnityEngine.Object obj );

	/// <summary>
	/// Unloads every tracked bundle when the singleton is finalized, keeping objects already loaded
	/// from them (UnloadAll's default is false).
	/// </summary>
	protected override void OnFinalize()
	{
		Debug.Log("============================================");
		Debug.Log("assetbundle finalized");
		this.UnloadAll();
	}

	/*****************************************************************
	 * @brief   全てのアセットの削除
	 * @return  なし
	 *****************************************************************/
	public void UnloadAll( bool unloadAllLoadedObjects = false )
	{
		// Null entries are bundles still downloading. They are skipped here but still dropped by
		// Clear.
		foreach(var record in m_AssetBundles) {
			if (record.Value != null) {
				record.Value.Unload(unloadAllLoadedObjects);
			}
		}
		m_AssetBundles.Clear();
	}

	/*****************************************************************
	 * @brief   全てのアセットの削除
	 * @return  なし
	 *****************************************************************/
	public IEnumerator UnloadAllAsync( bool unloadAllLoadedObjects = false, Action callback = null )
	{
		// Yields one frame after each real unload so the work is spread over frames. Because the
		// foreach spans frames, no other code may add or remove m_AssetBundles entries until it
		// ends, or the enumerator throws.
		foreach(var record in m_AssetBundles) {
			if (record.Value != null) {
				record.Value.Unload(unloadAllLoadedObjects);
				yield return null;
			}
		}
		m_AssetBundles.Clear();
		if(callback!=null)
		{
			callback();
		}
	}


	/*****************************************************************
	 * @brief   指定のアセットの削除
	 * @return  なし
	 *****************************************************************/
	public void Unload( string assetbundlename , bool unloadAllLoadedObjects = false , bool unloadDependencyBundle = false ) {
		// Names that are not tracked do nothing.
		if( m_AssetBundles.ContainsKey( assetbundlename ) )
		{
			m_AssetBundles[assetbundlename].Unload( unloadAllLoadedObjects );
			m_AssetBundles.Remove( assetbundlename );
			// A dependency of the removed bundle is unloaded only if no other tracked bundle lists
			// it among its own dependencies. Example: A and B both depend on C, so unloading A
			// with this flag keeps C because B still needs it. This path reads
			// m_AssetBundleManifest.
			if (unloadDependencyBundle) 
			{
				string[] dependencies = m_AssetBundleManifest.GetAllDependencies(assetbundlename);
				bool used = false;
				foreach( var name in dependencies ) {
					used = false;
					foreach (var kvp in m_AssetBundles) {
						// The dependency's own entry is not counted as a user of itself.
						if( kvp.Key == name ) { continue; }
						string[] dependencies2 = m_AssetBundleManifest.GetAllDependencies(kvp.Key);
						foreach( var name2 in dependencies2 ) {
							if (name2 == name ) {
								used = true;
								break;
							}
						}
					}
					if( !used ) {
						// The entry may still be a null placeholder; it is removed either way.
						if( m_AssetBundles.ContainsKey( name ) && m_AssetBundles[name] != null ) { m_AssetBundles[name].Unload( unloadAllLoadedObjects ); }
						m_AssetBundles.Remove( name );
					}
				}
			}
		}
	}

	/// <summary>
	/// The head request stays queued until LoadAssetBundleProcess finishes it. A count of 1 right
	/// after Enqueue therefore means no loader coroutine is running.
	/// </summary>
	private Queue<AssetBundleLoadInfo> m_LoadFileQueue = new Queue<AssetBundleLoadInfo>();
	private readonly string m_LoadProcess	= "LoadAssetBundleProcess";
	/*****************************************************************
	 * @brief   アセットバンドルマニフェストを取得
	 * @param   なし
	 * @return  なし
	 *****************************************************************/
	public void LoadAssetBundleManifest() 
	{
		// ダウンロード中のファイル名と渡されたファイル名が同じであったら、ロードしない。
		string filename	= GetPlatformForAssetBundles(Application.platform);
		// The manifest bundle is named after the platform folder, so a queued request with that
		// name means a manifest load is already pending.
		foreach (AssetBundleLoadInfo item in this.m_LoadFileQueue) 
		{
			if( item.m_LoadFileName == filename ) {
				return;
			}
		}
		// Clearing the manifest first makes updateBunndleCache read the next finished download as
		// the manifest.
		m_AssetBundleManifest = null;
		this.LoadAssetBundleFromWWW( filename , null , null , null ); // キューの順番でマニフェストは最後に読み込んでほしい。
	}

	public void ClearManifest()
	{
		m_AssetBundleManifest = null;
	}

	/// <summary>
	/// Also true for names whose download is still pending, which hold null.
	/// </summary>
	private bool ContainAssetBundle( string assetbundlename )
	{
		return m_AssetBundles.ContainsKey( assetbundlename );
	}

	/*****************************************************************
	 * @brief   AssetBundleから要求されたファイルをダウンロード
	 * @param   filename    ファイル名
	 * @param   proc        ダウンロード完了後のコールバック
	 * @return  キューに追加した = true
	 *****************************************************************/
	public bool LoadAssetBundleFromWWW(string filename, Action<AssetBundle> endProc = null, Action errProc = null, Action<float> progressing = null)
	{
		// Overwrites the shared progress callback, including for whatever download is in flight.
		downloadProgressing = progressing;

		bool is_contain	= false;


		if( !is_contain ) {
			AssetBundleLoadInfo loadInfo = new AssetBundleLoadInfo();
			loadInfo.m_LoadFileName	= filename;
			loadInfo.m_OnComplete	= endProc;
			loadInfo.m_OnError		= errProc;
			this.m_LoadFileQueue.Enqueue(loadInfo); 
		}

		// When the queue holds only the request just added, the loader is idle, so a new loader is
		// started. Otherwise the running loop reaches this request in turn.
		if (this.m_LoadFileQueue.Count == 1) 
		{ 
			this.StopCoroutine(this.LoadAssetBundleProcess());
			// ローディング処理を開始
			this.StartCoroutine(this.LoadAssetBundleProcess());
		}
		return !is_contain;
	}

	/*****************************************************************
	 * @brief   AssetBundleから要求されたファイルをダウンロード
	 * @param   filename    ファイル名(リスト)
	 * @param   proc        ダウンロード完了後のコールバック
	 * @return  なし
	 *****************************************************************/
	public void LoadAssetBundleFromWWW(List<string> filenames, Action<AssetBundle> endProc, Action errProc) {
		// Each name is queued separately with the same callbacks. Progress is passed as null,
		// which clears any shared progress callback.
		foreach( var str in filenames ) {
			LoadAssetBundleFromWWW( str , endProc , errProc, null );
		}
	}

	/*****************************************************************
	// アセットバンドルローディングプロセス
	 * @brief   AssetBundle読み込み処理
	 * @param   なし
	 * @return  なし
	 *****************************************************************/
	private IEnumerator LoadAssetBundleProcess() 
	{
		// Works through the queue one request at a time until it is empty, then the coroutine
		// ends.
		while( m_LoadFileQueue.Count > 0 ) {
			AssetBundleLoadInfo loadInfo = m_LoadFileQueue.Peek();

			// ロード中であったら、通過まで待つ
			if( m_AssetBundles.ContainsKey( loadInfo.m_LoadFileName ) )
			{
				// The name is already tracked, either loaded or pending. The loop waits a frame,
				// then waits until the entry is non-null, and passes it to the completion callback
				// without downloading again.
				yield return null;
				yield return StartCoroutine( waitLoadAssetBundle( loadInfo.m_LoadFileName , loadInfo.m_OnComplete ) );
			} else
			{
				// The null placeholder marks the bundle as pending, so later requests for it wait
				// instead of downloading it a second time.
				m_AssetBundles.Add( loadInfo.m_LoadFileName , null );
				// AssetBundle読み込み
				if( m_AssetBundleManifest != null )
				{
					// Dependencies load first, one at a time and with no callbacks. Any dependency
					// already tracked, loaded or pending, is skipped.
					string[]    dependencies  = m_AssetBundleManifest.GetAllDependencies( loadInfo.m_LoadFileName );

					// ダウンロードして読み込んでいるかチェック
					foreach(string dependencyFile in dependencies) {
						if( !m_AssetBundles.ContainsKey( dependencyFile ) )
						{
							m_AssetBundles.Add( dependencyFile , null );
							// 依存するファイルをロードしなおす
							yield return StartCoroutine( LoadProcess_Sub( dependencyFile ) );
						}
					}
				}
				yield return StartCoroutine( LoadProcess_Sub( loadInfo.m_LoadFileName , loadInfo.m_OnComplete , loadInfo.m_OnError ) );
			}
			// Dequeued only after loading, which keeps Count above 0 while the loop runs so new
			// requests do not start a second loader.
			m_LoadFileQueue.Dequeue();
		}

		yield return null;
	}


	/// <summary>
	/// Loads one bundle named typeName + fileName outside the queue; for example "scene" + "01"
	/// becomes base/&lt;platform&gt;/scene01. It reads the manifest hash, so the manifest must be
	/// set first, and it passes no callbacks.
	/// </summary>
	public IEnumerator LoadStaticSceneAssetBundleCoroutine( string typeName , string fileName )
	{
		string downloadName = typeName + fileName;
		string downloadURL	= m_BaseURL + "/" + GetPlatformForAssetBundles(Application.platform) + "/" + downloadName;
		
		WWW www	= WWW.LoadFromCacheOrDownload( downloadURL , m_AssetBundleManifest.GetAssetBundleHash( downloadName ) );
		
		do {
			if( !www.error.CheckNullOrEmpty() ) {
				break;
			}
			yield return null;
		} while(!www.isDone);

		yield return updateBunndleCache(www, downloadName, downloadName, null, null);// キャッシュ更新
		www.Dispose();
	}

	/*****************************************************************
	 * @brief   AssetBundle読み込み待ち処理
	 * @param   filename    ファイル名
	 * @param   proc        読み込み完了後のコールバック
	 * @return  なし
	 *****************************************************************/
	private IEnumerator waitLoadAssetBundle(string filename , Action<AssetBundle> proc )
	{
		// Polls every frame while the entry exists and is still null. If the entry is removed
		// meanwhile, for example by Unload or the cancel path, the wait ends and the callback is
		// not called.
		while(m_AssetBundles != null && m_AssetBundles.ContainsKey(filename) && m_AssetBundles[filename]==null)
		{
			yield return null;
		}
		if( m_AssetBundles != null && m_AssetBundles.ContainsKey(filename))
		{
			if( proc!=null )
			{
				proc(this.m_AssetBundles[filename]);
			}
		}
	}

	/*****************************************************************
	 * @brief   AssetBundle読み込み処理
	 * @param   filename    ファイル名
	 * @return  なし
	 *****************************************************************/
	private IEnumerator LoadProcess_Sub( string filename , Action<AssetBundle> proc = null , Action errProc = null ) 
	{
		// Waits until a base URL is set and Unity's cache is ready, so requests may be queued
		// before SetBaseURL.
		while( this.m_BaseURL == null || !Caching.ready )
		{
			yield return null;
		}

		string		downloadName	= filename;
		string		downloadURL		= m_BaseURL + "/" + GetPlatformForAssetBundles(Application.platform) + "/" + downloadName;

		WWW www;
		// With no manifest there is no hash, so a plain download is made; that download is the
		// manifest fetch itself. With a manifest, its hash lets Unity reuse a cached copy whose
		// hash matches.
		if( m_AssetBundleManifest == null )
		{
			www = new WWW( downloadURL );
		} else
		{
			www = WWW.LoadFromCacheOrDownload( downloadURL , m_AssetBundleManifest.GetAssetBundleHash( filename ) );
			
		}
		{
			// ロード中処理を行う
			float	prevProgress		= 0f;
			float	stopProgressTime	= 0f;
			bool	timeOutRetry		= false;

			{
				// A frame counts as stalled when progress rose less than 0.01 / DownLoadRetryCount
				// since the last advance. With a count of 2, a gain below 0.005 adds the frame
				// time to the stall timer. A larger gain resets the timer, unpauses the download
				// and records the time.
				do {
					// 進捗が止まって10秒経過したらタイムアウト
					if (www.progress - prevProgress < 0.01f / CMonoSingleton< CResourceManager >.Instance.DownLoadRetryCount )
					{
						stopProgressTime	+= Time.deltaTime;
						// A stall longer than m_AssetBundleTimeOutSec (10 s) ends the wait without
						// the download being done.
						if( stopProgressTime > m_AssetBundleTimeOutSec ) {
							timeOutRetry	= true;
						}
					} else
					{
						CMonoSingleton< CResourceManager >.Instance.DownLoadPause	= false;
						stopProgressTime	= 0f;
						prevProgress		= www.progress;
						CMonoSingleton< CResourceManager >.Instance.DownLoadLastCheckTime	= Time.realtimeSinceStartup;
					}
					yield return null;
					// Progress is reported after each frame's yield.
					if( downloadProgressing != null ) { downloadProgressing( www.progress ); }
				} while(!www.isDone && !timeOutRetry);

				// Runs for finished, failed and timed-out downloads alike. A timed-out WWW is not
				// done, so it takes the retry path, which disposes it.
				yield return updateBunndleCache(www, filename, downloadName, proc, errProc);
				// In the timeout case the WWW was already disposed on updateBunndleCache's retry
				// path.
				if( !timeOutRetry ) {
					www.Dispose();
				}
			}
		}

	}

	/// <summary>
	/// Stores a finished download or asks the player to retry. On success with no manifest, the
	/// bundle is read as the manifest, unloaded and its name dropped from tracking. On success with
	/// a manifest, the bundle replaces its placeholder and the completion callback receives it.
	/// </summary>
	private IEnumerator updateBunndleCache( WWW www ,string filename, string downloadName, Action<AssetBundle> proc , Action errProc )
	{
		if (www.error == null && www.isDone) 
		{
			if( m_AssetBundleManifest == null )
			{
				// マニフェストの取得
				SetManifest(www.assetBundle);
				www.assetBundle.Unload(false);
				// Removes the manifest's placeholder so m_AssetBundles tracks content bundles
				// only.
				m_AssetBundles.Remove( filename );
			}else
			{
				
				// A name can be missing here when the call comes from
				// LoadStaticSceneAssetBundleCoroutine, which adds no placeholder.
				if( m_AssetBundles.ContainsKey( filename ) )
				{
					m_AssetBundles[filename]	= www.assetBundle;
				}else
				{
					m_AssetBundles.Add( filename , www.assetBundle );
				}
				if (proc != null) 
				{
					proc(www.assetBundle);
				}
				m_RetryCounter		= 0;
			}
		} else 
		{
			// ダウンロードリトライ

			if ( CMonoSingleton< CResourceManager >.Instance.DownLoadErrorOpen ) { yield return null; }
			
			// Pauses the resource manager's download state while the dialog is up. LoadProcess_Sub
			// clears the pause once progress moves again.
			CMonoSingleton< CResourceManager >.Instance.DownLoadPause	= true;

			www.Dispose();

            // リトライの選択肢がありまして・・・
            int selectButtonId = -1;
            // selectButtonId is set only inside the close callback, so the wait below lasts until
            // the dialog has finished closing.
            CUICmnMessageWin retryWin = CUIManager.Instance.StaticCanvas.RetryWinRef;
            retryWin.TitleText = "サーバーとの通信に失敗しました";
            retryWin.SetMessageText( 0 , "通信状態の良いところで\n再度お試しください。" );
            retryWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
            retryWin.OnButtonClickCallback = ( int buttonId )=>{
                retryWin.Close( ()=> { retryWin.IsVisible = false;
                    selectButtonId = buttonId;
                } );
            };
            retryWin.Open();

            while( selectButtonId == -1 ) { yield return null; }

            // Button 0 retries. The retry count rises, which loosens the stall threshold, and the
            // same file is loaded again in a nested coroutine.
            if( selectButtonId == 0 )
            {
                CMonoSingleton< CResourceManager >.Instance.DownLoadRetryCount++;
                yield return StartCoroutine( LoadProcess_Sub( filename , proc, errProc ) );
            } else
            {
                // Any other button cancels everything. It stops all of this object's coroutines
                // including the loader, empties the queue, drops pending null entries so later
                // requests download afresh, resets the retry count to 1 and loads the title scene.
                StopAllCoroutines();
                m_LoadFileQueue.Clear();
                List<string> pendingNames = new List<string>();
                // Names are collected first because entries cannot be removed while the dictionary
                // is being enumerated.
                foreach( var record in m_AssetBundles ) { if( record.Value == null ) { pendingNames.Add( record.Key ); } }
                foreach( var name in pendingNames ) { m_AssetBundles.Remove( name ); }
                CMonoSingleton< CResourceManager >.Instance.DownLoadRetryCount = 1;
                CMonoSingleton<CSystemManager>.Instance.LoadScenes( new List<string> { "title" } );
            }
		}
	}	

	/*****************************************************************
	 * @brief   AssetBundle用にプラットフォームに合った文字列にして返す
	 * @param   platform    プラットフォーム
	 * @return  プラットフォーム名
	 *****************************************************************/	
	public string GetPlatformForAssetBundles(RuntimePlatform platform) 
	{
		var target = string.Empty;
		switch (platform) 
		{
		case RuntimePlatform.Android:target = TargetNameAndroid;break;
		case RuntimePlatform.IPhonePlayer:target = TargetNameiOS;break;
		case RuntimePlatform.LinuxPlayer:target = TargetNameLinux;break;
		// Editor and player builds share one folder on macOS and likewise on Windows.
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.OSXEditor:target = TargetNameOSX;break;
		case RuntimePlatform.WindowsEditor:
		case RuntimePlatform.WindowsPlayer:target = TargetNameWindows;break;
		}
		// GetMD5String returns its input as given, so the folder is the plain target name.
		return GetMD5String( target , false );
	}
	public static string GetMD5String( string i_String ,  bool i_bNameAtBytes )
	{
		return i_String;
	}
	
	/*****************************************************************
	 * @brief   アセットバンドルマニフェストを生成
	 * @param   assetBundle アセットバンドル
	 * @return  なし
	 *****************************************************************/
	private void SetManifest(AssetBundle assetBundle) {
		// Loads the asset named "assetbundlemanifest" from the downloaded bundle and casts it to
		// AssetBundleManifest.
		UnityEngine.Object	manifestObj			= assetBundle.LoadAsset("assetbundlemanifest");
		m_AssetBundleManifest	= (AssetBundleManifest)manifestObj;
	}
	
	/*****************************************************************
	 * @brief   
	 * @param   なし
	 * @return  
	 *****************************************************************/
	public bool isSetedManifest()
	{
		return this.m_AssetBundleManifest != null;
	}

	/*****************************************************************
	 * @brief   マニフェストの名前一覧を取得する。
	 * @param   なし
	 * @return  マニフェストの名前配列
	 *****************************************************************/
	public string[] GetAssetBundleManifestAll()
	{
		// Returns null while no manifest is loaded.
		if( m_AssetBundleManifest == null )
		{
			return null;
		}
		return m_AssetBundleManifest.GetAllAssetBundles();
	}
	
	/*****************************************************************
	 * @brief   該当キーを含むマニフェストの名前一覧を取得する。
	 * @param   なし
	 * @return  一致したマニフェストの名前配列
	 *****************************************************************/
	public string[] GetAssetBundleManifestContainKeyAll( string key )
	{
		if( m_AssetBundleManifest == null )
		{
			return null;
		}

		// Matching uses string.Contains, which is ordinal and case-sensitive; for example, key
		// "ui" matches both "ui/menu" and "build".
		string[] assetbundleNames	= m_AssetBundleManifest.GetAllAssetBundles();
		
		List<string> result = new List<string>();
		for( int i = 0 ; i < assetbundleNames.Length ; i++)
		{
			if(assetbundleNames[i]!=null && assetbundleNames[i].Contains(key))
			{
				result.Add(assetbundleNames[i]);
			}
		}
		return result.ToArray();
	}
	
	/*****************************************************************
	 * @brief   
	 * @param   なし
	 * @return  
	 *****************************************************************/
	public Hash128 GetAssetBundleHash(string assetBundleName) 
	{
		if (m_AssetBundleManifest == null) 
		{
			// Returns a default Hash128 when no manifest is loaded.
			return new Hash128();
		}
		return m_AssetBundleManifest.GetAssetBundleHash(assetBundleName);
	}
	
	/*****************************************************************
	 * @brief   
	 * @param   なし
	 * @return  
	 *****************************************************************/
	public void SetBaseURL(string baserUrl) 
	{
		// "/" and the platform folder are appended to this value. Setting it lets LoadProcess_Sub
		// coroutines that are waiting on a URL continue.
		this.m_BaseURL = baserUrl;
	}
	
	public string GetBaseURL()
	{
		return this.m_BaseURL;
	}
	
	/// <summary>
	/// Clears Unity's bundle cache and points the base URL at the shipped streaming assets: inside
	/// the APK through jar:file on Android, and as a file URL elsewhere.
	/// </summary>
	public void TestMode()
	{
		Caching.CleanCache();
		if( Application.platform == RuntimePlatform.Android )
		{
			m_BaseURL	= "jar:file://" + Application.dataPath + "!/assets";
		}else
		{
			m_BaseURL	= "file://" + Application.streamingAssetsPath;
		}
	}
	
	/*****************************************************************
	 * @brief   
	 * @param   なし
	 * @return  
	 *****************************************************************/
	public bool UnloadAsset(UnityEngine.Object obj)
	{
		return false;
	}
	 
	
	/*****************************************************************
	 * @brief   
	 * @param   なし
	 * @return  
	 *****************************************************************/
	public void UnloadUnusedAssets()
	{
	}
	
	/*****************************************************************
	 * @brief   
	 * @param   なし
	 * @return  
	 *****************************************************************/
	public T LoadAssetFromBundle<T>(string bundleName,string assetName) where T : UnityEngine.Object
	{
		// Returns null both for unknown bundles and for bundles still loading, whose entry is
		// null.
		if( !m_AssetBundles.ContainsKey( bundleName ) || m_AssetBundles[bundleName] == null ) { return null; }

		return m_AssetBundles[bundleName].LoadAsset<T>(assetName);

	}

	public UnityEngine.Object LoadAssetFromBundle(string bundleName,string assetName)
	{
		if( !m_AssetBundles.ContainsKey( bundleName ) || m_AssetBundles[bundleName] == null ) { return null; }
		
		return m_AssetBundles[bundleName].LoadAsset(assetName);
		
	}
}
