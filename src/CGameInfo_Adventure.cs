/*
 * Runs a story script screen on the out-game base class. Start wires the touch area and the log
 * and skip buttons, keeps the CUIAdventure component disabled with its background hidden, and
 * sends its text updates to the CLogController. GameProcessCoroutine installs story voice data and
 * downloads an asset bundle set when SetStoryDef stored a definition; EndDownload then enables the
 * adventure. Update steps the script each frame. Reaching the end or pressing skip goes through
 * EndAdventure, which picks the next state. MatchInProgressCoroutine waits for that state, and
 * SetupNextLoadScene returns it as "home" or "MatchingScene".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CGameInfo_Adventure : AGameInfoOutGame
{
	//@Setting
	[SerializeField]
	Collider2D mTouchCollider = null;   // タッチを拾うオブジェクト
	[SerializeField]
	Button     mBtn_Skip      = null;   // スキップボタン
	[SerializeField]
	Button     mBtn_Log       = null;   // ログボタン

	// ダウンロードキャンバス
	public AssetbundleDownLoadCanvas downloadCanvas;

	// 次のアクション
	private enum eNextstate
	{
		/// <summary>
		/// -1 marks that no next scene has been chosen yet; MatchInProgressCoroutine keeps waiting
		/// while the state is None.
		/// </summary>
		None = -1,

		Return = 0,
		MultiPlay,
	}

	//================================================
	// クラスから参照する変数
	//================================================

	private CUIAdventure m_Adventure = null;
	private CLogController m_LogCtrl = null;

	/// <summary>
	/// Only EndAdventure sets this to a real state and MatchInProgressCoroutine resets it, so it is
	/// the handshake between ending the script and leaving the scene.
	/// </summary>
	private eNextstate m_eNextstate = eNextstate.None;

	/// <summary>
	/// Guards EndAdventure. Update calls it on every frame once the script has ended, and the skip
	/// button can call it too, so without this flag BGM stop, Dispose and the fade would repeat.
	/// </summary>
	private bool m_IsEnded = false;

	/// <summary>
	/// Real-time stamp taken just before the download starts, so DownloadProgress and EndDownload
	/// can report elapsed seconds independent of time scale.
	/// </summary>
	private float startDownloadTime = 0f;

	//================================================
	// Static
	//================================================

	private static IStoryDef	storyDef = null;	// destroyされた後にリセットされるのはまずい

	//========================================================================================
	// MonoBehaviour event

	protected override void Start()
	{
		// ボタン制御を設定
		this.ButtonInit ();

		//-----------------------

		// 参照を取得
		this.m_LogCtrl = this.GetComponent<CLogController>();
		// Both components are read from this same GameObject, and the lines below use them
		// directly, so both must be attached.
		this.m_Adventure = this.GetComponent<CUIAdventure> ();

        // 準備ができた後で動かす
        this.m_Adventure.enabled = false;
        // Disabled and hidden here; EndDownload reverses both once the download completes, or
        // after a 0.1 second delay when there is no story definition.
        this.m_Adventure.SetBackgroundVisible (false);
        
		// クラスのデリゲートにセット
		this.m_Adventure.m_TextUpdateDelegate = this.m_LogCtrl.Add;

		// the game process starts last: with nothing to download it ends the download (EndDownload) at once
		base.Start ();
	}

	protected override void Update()
	{
		base.Update ();

		// Steps the script each frame; once it ends, EndAdventure runs its ending work only once.
		if (!this.m_Adventure.IsEndScript) 
		{
			this.m_Adventure.UpdateScript ();
		} else {
			// 終了
			EndAdventure();
		}
	}

    //========================================================================================

    /// <summary>
    /// テキストの設定
    /// 遷移前に指定してください
    /// </summary>
    /// <param name="_textFile"></param>
    public static void SetText(TextAsset _textFile)
    {
        // Forwards to CUIAdventure's static SetText, so the text can be given before this scene
        // object exists.
        CUIAdventure.SetText(_textFile);
    }

	public static void SetStoryDef( IStoryDef i_StoryDef )
	{
		// Kept in a static field so it outlives this object. Nothing here clears it, so a later
		// adventure started without SetStoryDef reuses the last definition. Null skips both the
		// voice install and the download.
		storyDef = i_StoryDef;
	}

	//========================================================================================
	
	private void ButtonInit()
	{

        // The lambda reads m_Adventure when the touch happens, not now, which is why ButtonInit
        // can run before Start fetches that component.
        CInputTouch.Initialize(
            this.mTouchCollider,
            () =>
            {
                m_Adventure.NextText();
            }
        );

		// ログ
		if( this.mBtn_Log != null )
		{
			this.mBtn_Log.onClick.AddListener( 
				() =>
				{
					// Opens the log only when it is not already showing, so repeated taps do
					// nothing extra.
					if( !this.m_LogCtrl.IsLog )
					{
						this.m_LogCtrl.LogActives();
					}
				}
			);
		}

		// スキップ
		if( this.mBtn_Skip != null )
		{
			this.mBtn_Skip.onClick.AddListener( 
				() => 
				{
					// Skipping uses the same ending path as a finished script; m_IsEnded keeps the
					// ending from running twice.
					this.EndAdventure();
				}
			);
		}
	}

	//----

	private void EndAdventure()
	{
		if (this.m_IsEnded)
		{
			return;
		}
		this.m_IsEnded = true;

		// BGMの停止
		CMonoSingleton<CAdxManager>.Instance.StopBGM ();

		this.m_Adventure.Dispose ();

		// ロード用フェード
		CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOutCall (
			EScreenFadeType.NowLoading, 
			0.25f);

		// A nonzero storyId leads to MultiPlay and therefore "MatchingScene", and zero leads to
		// "home". For example, storyId 5 gives MatchingScene. Setting the state last releases the
		// wait loop in MatchInProgressCoroutine.
		if (CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId != 0) {
			this.m_eNextstate = eNextstate.MultiPlay;
		} 
		else 
		{
			this.m_eNextstate = eNextstate.Return;
		}
	}


	//========================================================================================

	protected override List<string> SetupNextLoadScene()
	{
		// None and any unlisted value give null instead of a scene list.
		switch (this.m_eNextstate ) 
		{
		case eNextstate.None:
			// 不明
			return null;			

		case eNextstate.Return:
			// ホームへ戻る
			return new List<string>{"home"};
			

		case eNextstate.MultiPlay:
			// マルチプレイへ
			return new List<string>{"MatchingScene"};

		default:
			break;
		}
		return null;
	}

	protected override void OnSceneLoaded()
	{
		base.OnSceneLoaded ();

		// BGMの開始がここに来たので停止させる
		if( CMonoSingleton<CAdxManager>.Instance.IsPlayingBGM )
		{
			CMonoSingleton<CAdxManager>.Instance.StopBGM ();
		}

		// Adds a CCameraController to the main camera only when it has none, so repeated loads
		// never stack duplicates.
		if( Camera.main != null ) 
		{
            var camera = Camera.main.gameObject.GetComponent<CCameraController>();
            if (camera == null)
            {
                Camera.main.gameObject.AddComponent<CCameraController>();
            }
		}
	}

	//================================================

	protected override IEnumerator GameProcessCoroutine ()
	{
		if( storyDef != null )
		{
			// The first argument is true only for EStoryType.Main stories; the page number and
			// index pick which voice data to install.
			yield return CAdxInstallHelper.InstallStoryVoice(
					(storyDef.StoryType == EStoryType.Main),
					storyDef.PageNo,
					storyDef.PageIndex,
					this );
		}

		var gameSettings = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings;

		this.startDownloadTime = Time.realtimeSinceStartup;

		if( storyDef != null ) 
		{
			// Downloads the set for the team-0 base map id, reporting progress through
			// DownloadProgress and completion through EndDownload.
			yield return CMonoSingleton<CResourceManager>.Instance.DownloadAssetbundleSet(
					gameSettings.baseMapIdTeam0,
				    this.DownloadProgress,
					this.EndDownload
                );
            
		}
        else
        {
            // With no story definition there is nothing to download, so EndDownload runs through
            // DelayAction after 0.1 seconds.
            this.DelayAction(0.1f, EndDownload);
        }

		// フェードイン
		// loadが発生しているので、完了したら処理を開始する

		// ロード用フェード
		// こちらのフェードの方が先に消えてしまうので、同じ長さにしておく
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(0.5f);

        yield return base.GameProcessCoroutine();

	}

	//----------------------------------------------------------
	// CMatchServer like
	
	protected override IEnumerator MatchInProgressCoroutine ()
	{
        // Reset at the start, then the coroutine waits until EndAdventure picks the next scene.
        // A script that ended before this point (none given) runs its ending again from here.
        this.m_eNextstate = eNextstate.None;
        this.m_IsEnded = false;
		
		while(this.m_eNextstate == eNextstate.None)
        {
            yield return null;
        }

        yield return null;
	}

    private void DownloadProgress(float rate)
    {
        // Seconds since startDownloadTime.
        float current = Time.realtimeSinceStartup - this.startDownloadTime;

        // The download canvas shows only once 2 seconds have passed, so a fast download never
        // shows it. For example, it is hidden at 1.5 s and visible at 2.0 s.
        this.downloadCanvas.SetVisible(2f <= current);

        this.downloadCanvas.SetPercentage ( rate );
        // The cast truncates, so 3.9 seconds displays as 3.
        this.downloadCanvas.SetTimeText( (int)current );

		// Debugビュー
		CMonoSingleton<CUIManager>.Instance.StaticCanvas.DebugPanel.SetDownLoadTime((int)current);
    }

	private void EndDownload()
	{
        // Turns on the adventure that Start disabled, hides the download canvas and shows the
        // background.
        this.m_Adventure.enabled = true;

		this.downloadCanvas.SetVisible (false);
        this.m_Adventure.SetBackgroundVisible ( true );

		float current = Time.realtimeSinceStartup - this.startDownloadTime;

        // Debugビュー
		CMonoSingleton<CUIManager>.Instance.StaticCanvas.DebugPanel.SetDownLoadTime((int)current);
	}
}
