/*
 * Downloads CRI audio cue sheet files (.acb and .awb) from the sound URL into the CriWare install
 * path, and names each local copy with a version name from the resource manager.
 * SequenceInstallStart and InstallStoryVoice collect the files whose versioned local copy is
 * missing. SequenceInstallStart also removes old versions through SequenceDeleteFile. Both then
 * hand the list to SequenceInstall, which runs Install for each file in turn. Install streams the
 * data to disk through FileDownloadHandler and watches for stalled progress. On an error or a
 * stall it asks the user to retry the file or return to the title scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class CAdxInstallHelper
{
	/// <summary>
	/// ファイル名情報
	/// </summary>
	public class FileInfo
	{
		public string FileName;
		/// <summary>
		/// Chooses the extension: true gives ".awb" and false gives ".acb".
		/// </summary>
		public bool IsAwbFile;

		public FileInfo(string name, bool isAwb) { FileName = name; IsAwbFile = isAwb; }

		/// <summary>
		/// Builds the unversioned remote name; for example "BGM" with IsAwbFile true gives
		/// "BGM.awb".
		/// </summary>
		public string FileNameWithExtension() { return FileName + (IsAwbFile ? ".awb" : ".acb"); }
	}

	private static readonly string ACF_FILE_NAME = "TALLERIA.acf";	// csbを使えるようにするため.

	/// <summary>
	/// Seconds of too-slow progress that Install allows before it treats the download as stalled.
	/// </summary>
	private static float m_AssetBundleTimeOutSec = 10f;		// ダウンロードタイムアウト秒数

	/// <summary>
	/// インストール開始
	/// </summary>
	public static IEnumerator SequenceInstallStart(System.Action<int, int> progressFunction, MonoBehaviour target)
	{
		// Order of entries sets the order of download and of progress counts.
		List<FileInfo> acbFileNames = new List<FileInfo>();

		// Cueを確認
		foreach ( var cs in CSoundDefine.CueSheetInfoList )
		{
			// acb確認
			if( CAdxInstallHelper.CheckExistsFile( cs.Value.m_CueSheetName, false ) == false )
			{
				acbFileNames.Add( new FileInfo( cs.Value.m_CueSheetName, false ) );	
			}

			// Cue sheets without an awb add only their acb to the list.
			if( cs.Value.m_ExistAwbFlag )
			{
				// awbが存在する場合のみチェック
				if( CAdxInstallHelper.CheckExistsFile( cs.Value.m_CueSheetName, true ) == false )
				{
					acbFileNames.Add( new FileInfo( cs.Value.m_CueSheetName, true ) );	
				}
			}
		}

		// ボイスを確認
		foreach ( ECharacter cId in System.Enum.GetValues( typeof(ECharacter) ) )
		{
			// Unknown is no real character, so it gets no voice files.
			if( cId == ECharacter.Unknown )	continue;

			int id = (int)cId;

			// D2 pads to two digits; id 3 gives "CharaVoice_03".
			string charaSound = string.Format( "CharaVoice_{0}", id.ToString("D2") );

			// acb確認
			if( CAdxInstallHelper.CheckExistsFile( charaSound, false ) == false )
			{
				acbFileNames.Add( new FileInfo( charaSound, false ) );	
			}

			// 例外対応
			if( cId == ECharacter.PC_Seri ) continue;

			// awb確認
			if( CAdxInstallHelper.CheckExistsFile( charaSound, true ) == false )
			{
				acbFileNames.Add( new FileInfo( charaSound, true ) );	
			}
		}

		// When every file is present, nothing is deleted or downloaded and progressFunction is
		// never called.
		if ( acbFileNames != null && acbFileNames.Count > 0 )
		{

			// 古いボイスを削除
			yield return CAdxInstallHelper.SequenceDeleteFile(
				target,
				acbFileNames
			);

			yield return CAdxInstallHelper.SequenceInstall(
				target,
				ACF_FILE_NAME,
				acbFileNames,
				progressFunction
			);
		}
	}

	/// <summary>
	/// シナリオボイス取得
	/// </summary>
	public static IEnumerator InstallStoryVoice(
		bool isMain,
		int scenarioId,
		int subId,
		MonoBehaviour target )
	{
		List<FileInfo> acbFileNames = new List<FileInfo>();

		string fileName = string.Empty;
		if(isMain)
		{
			// For example, scenario 1 and sub 2 give "MainScenario_01_02".
			fileName = string.Format( "MainScenario_{0}_{1}", scenarioId.ToString("D2"), subId.ToString("D2") );
		}
		else
		{
			// A result of zero or less means no character was found, and the scenario id itself is
			// used.
			int characterId = SingletonBase<StoryDataManager>.Instance.GetCharacterIdFromPageId( scenarioId );

			if(characterId <= 0)
			{
				characterId = scenarioId;
			}

			fileName = string.Format( "CharaScenario_{0}_{1}", characterId.ToString("D2"), subId.ToString("D2") );
		}

		// acb確認
		if( CAdxInstallHelper.CheckExistsFile( fileName, false ) == false )
		{
			acbFileNames.Add( new FileInfo( fileName, false ) );	
		}

		// awb確認
		if( CAdxInstallHelper.CheckExistsFile( fileName, true ) == false )
		{
			acbFileNames.Add( new FileInfo( fileName, true ) );	
		}

		// No progress callback is passed, and an empty list returns at once.
		yield return SequenceInstall(
			target,
			ACF_FILE_NAME,
			acbFileNames,
			null
			);
	}

	/// <summary>
	/// インストール
	/// </summary>
	public static IEnumerator SequenceInstall(
		MonoBehaviour target,
		string acfFile,
		List<FileInfo> acbFileNames,
		System.Action<int, int> progressFunction
		)
	{
		// インストール先パス
		string localDataDir = CriWare.installTargetPath;

		// ダウンロード先パス
        string remoteUrl = CResourceManager.Instance.SoundUrl;

		// インストール回数
		int cnt = 0;

		// Files download one after another; with three files progress reports (3,1), (3,2), (3,3).
		// The remote name has no version, while the local name carries one.
		foreach ( var acbFile in acbFileNames )
		{
			// acbインストール
			yield return Install(
				remoteUrl + acbFile.FileNameWithExtension(),
				System.IO.Path.Combine( localDataDir, GetVersionFileNameWithExtension(acbFile.FileName, acbFile.IsAwbFile) ),
				target
			);

			// 進捗関数呼び出し
			if( progressFunction != null ) progressFunction( acbFileNames.Count, ++cnt );
		}
	}

	/// <summary>
	/// acb、awbの存在確認
	/// </summary>
	public static bool CheckExistsFile( string fileName, bool isAwbFile )
	{
		// インストール先パス
		var localDataDir = CriWare.installTargetPath;

		// jsonファイルで管理されているバージョン情報付きファイル名を取得
		string fileVersionStr = GetVersionFileNameWithExtension( fileName, isAwbFile );

		// The versioned name is checked, so an older version on disk counts as missing.
		string path = Path.Combine(localDataDir, fileVersionStr );

		// acb、awbの存在確認
		return File.Exists(path);
	}

	/// <summary>
	/// バージョンの付加された拡張子まで含んだファイル名を取得
	/// </summary>
	private static string GetVersionFileNameWithExtension( string fileName, bool isAwbFile )
	{
		return GetVersionFileName( fileName ) + (isAwbFile ? ".awb" : ".acb");
	}

	/// <summary>
	/// バージョンの付加されたファイル名を取得
	/// </summary>
	public static string GetVersionFileName( string fileName )
	{
		CSO_ResourceVersion.SoundVersionInfo soundData = CResourceManager.Instance.GetSoundVersionInfo( fileName );

		// Without version info the plain name is used, so the local file is just "name.acb" or
		// "name.awb".
		if( soundData == null ) return fileName;

		return soundData.GetNowVersionName();
	}

    /// <summary>
    /// 不要ファイル削除
    /// </summary>
    public static IEnumerator SequenceDeleteFile(MonoBehaviour target, List<FileInfo> acbFileList )
    {
		// インストール先パス
		string localDataDir = CriWare.installTargetPath;

		// ファイルリスト
		List<string> deleteFileNameList = new List<string>();

		foreach ( var file in acbFileList )
		{
			// Null entries are skipped.
			if( file == null ) continue;

			// 消去するファイルのリストを取得
			List<string> list = CResourceManager.Instance.GetOldSoundVersionName( file.FileName );

			foreach ( var fileName in list )
			{
				string deleteFileName = fileName + (file.IsAwbFile ? ".awb" : ".acb");

				// ファイル追加
				if (!deleteFileNameList.Contains(deleteFileName))
				{
					deleteFileNameList.Add( deleteFileName );
				}
			}
		}

		foreach ( var fileName in deleteFileNameList )
		{
			string path = Path.Combine(localDataDir, fileName);

			// ファイルの消去
			if (File.Exists(path))
			{
				File.Delete(path);
			}

			// Deletes one file per frame.
			yield return null;
		}
    }

	//==================================
	// ここからサブ関数
	//==================================

	/// <summary>
	/// インストール
	/// </summary>
	private static IEnumerator Install(string srcPath, string dstPath, MonoBehaviour target)
	{
		// An existing destination file skips the download entirely.
		if( System.IO.File.Exists( dstPath ) == true ) yield break;

		// URLのアセットをロード
		UnityEngine.Networking.UnityWebRequest www =  new UnityEngine.Networking.UnityWebRequest(srcPath);

		// A 256 KB buffer is handed to DownloadHandlerScript for receiving chunks, so data goes
		// straight to the file rather than into memory.
		byte[] buffer = new byte[ 256 * 1024 ];
		FileDownloadHandler fileHandler = new FileDownloadHandler( dstPath, buffer );
		www.downloadHandler = fileHandler;
		www.Send();

		// DLが止まっているかの確認
		float prevProgress = 0f;
		float stopProgressTime = 0f;

		// DL時間のタイムアウト
		bool timeOutRetry = false;
		
		do
		{
			// Progress must rise by 0.1 divided by the retry count since the last recorded value:
			// 0.1 at count 1 and 0.05 at count 2. Otherwise stall time grows, and past 10 seconds
			// the loop ends as a timeout.
			if( (www.downloadProgress - prevProgress) < 0.1f / CResourceManager.Instance.DownLoadRetryCount )
			{
				stopProgressTime += Time.deltaTime ;

				if( stopProgressTime > m_AssetBundleTimeOutSec )
				{
					timeOutRetry = true;
				}
			}
			else
			{
				// Real progress clears the pause flag, resets the stall timer and records the
				// time.
				CResourceManager.Instance.DownLoadPause = false;

				// 進んでいるときは中断していた時間を戻す
				stopProgressTime = 0f;
				prevProgress = www.downloadProgress;
				// 前回の時間を保存しておく
				CResourceManager.Instance.DownLoadLastCheckTime = Time.realtimeSinceStartup;
			}

			// Checks once per frame until the request is done or times out.
			yield return null;

		} while ( !www.isDone && !timeOutRetry );

		// エラー発生でやり直し
		if (!string.IsNullOrEmpty(www.error) || timeOutRetry)
		{
			// Waits a single frame when the error window is flagged open; it does not wait for the
			// window to close.
			if (CResourceManager.Instance.DownLoadErrorOpen)
			{
				yield return null;
			}

			CResourceManager.Instance.DownLoadPause = true;

			// 最後まで行ってないwwwを破棄する
			www.Dispose();
			// CompleteContent is not reached on failure, so the stream is closed here. The partial
			// file is then deleted so the next attempt does not skip it as already present.
			fileHandler.CloseFile();

			if (System.IO.File.Exists(dstPath))
			{
				System.IO.File.Delete(dstPath);
			}

			// -1 means no choice yet; the loop below polls each frame until the close callback
			// stores the pressed button.
			int selectButtonId = -1;

			// ダウンロードエラー表示
			var retryWin = CUIManager.Instance.StaticCanvas.RetryWinRef;
			retryWin.TitleText = "サーバーとの通信に失敗しました";
			retryWin.SetMessageText(0, "通信状態の良いところで\n再度お試しください。");
			retryWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
			retryWin.OnButtonClickCallback =(buttonId) => 
			{
				// The choice is stored only after the window finishes closing.
				retryWin.Close(()=> 
				{
					retryWin.IsVisible = false;
					selectButtonId = buttonId;
				});
			};
			retryWin.Open();

			while (selectButtonId == -1)
			{
				yield return null;
			}	

			// ダウンロード再開
			if (selectButtonId == CUICmnMessageWin.BUTTONID_OK)
			{
				// Raising the retry count lowers the progress threshold for the next attempt,
				// which restarts the same file from scratch.
				CResourceManager.Instance.DownLoadRetryCount++;
				
				yield return Install( srcPath, dstPath, target);
			}
			// タイトルに戻る
			else
			{
				// Cancel resets the count, loads the title scene and stops all coroutines on
				// target. The endless loop keeps this iterator from continuing before the scene
				// changes.
				CResourceManager.Instance.DownLoadRetryCount = 1;
				CSystemManager.Instance.LoadScenes(new List<string>() { "title" } );

				target.StopAllCoroutines();

				// シーン切り替わるまで処理を止める
				while(true)
				{
					yield return null;
				}
			}
		}
		else
		{
			// バッファ解放
			buffer = null;
			// Success path: the handler closed the file in CompleteContent.
			www.Dispose();
		}
	}
}

#region ダウンロードハンドラ
/// <summary>
/// ファイルに直接書き出すDownloadHandler
/// </summary>
class FileDownloadHandler : UnityEngine.Networking.DownloadHandlerScript
{
    /// <summary>
    /// offset counts bytes written so far; length holds the reported content length for
    /// GetProgress.
    /// </summary>
    FileStream fs;
    int offset;
    int length;

    public FileDownloadHandler(string path, byte[] buffer) : base(buffer)
    { 
        // FileMode.Create truncates any existing file at path.
        fs = new FileStream(path, FileMode.Create, FileAccess.Write);
    }

    override protected bool ReceiveData(byte[] data, int dataLength)
    {
        if (fs != null)
        {
            fs.Write(data, 0, dataLength);
            offset += dataLength;
            return true;
        }
        // Once CloseFile has cleared the stream, returning false tells the request to stop
        // receiving.
        return false;
    }

    override protected void CompleteContent()
    {
        if (fs != null)
        {
            fs.Flush();
            fs.Close();
        }
    }

    /// <summary>
    /// CompleteContent が呼ばれずに終わった場合にファイルを閉じる
    /// </summary>
    public void CloseFile()
    {
        if (fs != null)
        {
            fs.Close();
            fs = null;
        }
    }

    protected override void ReceiveContentLength(int contentLength)
    {
        length = contentLength;
    }

    override protected float GetProgress()
    {
        // With no reported length, progress stays 0. Otherwise, 512 KB of 2 MB gives 0.25.
        if (length == 0) return 0f;
        return (float)offset / length;
    }
}
#endregion
