/*
 * Keeps the game's server session over two channels: a WebSocket "request" channel opened with the
 * WebSocketSharp library, and a "polling" channel that is tracked only as a state value. Socket
 * threads only set state flags or append raw messages under a lock. Update on the main thread
 * turns those flags into state changes, decodes the messages and routes them through
 * ReceiveRequestResponse or ReceivePollingResponse to callbacks keyed by response command number.
 * A connect runs Connect, then the socket's open event, then OnConnectDLL, then a game start
 * request one frame later; the request channel becomes ready only when the game start or player
 * register response reports success. Sends made while not ready go to a retry list that
 * ConnectCoroutine replays after reconnecting, and CheckCallbackTimeoutCoroutine polls pending
 * request callbacks once a second and applies the configured timeout mode. DispatchCoroutine
 * fetches the host addresses that GetURL and the resource manager then use.
 */
using System.Collections;
using System.Collections.Generic;
using Pb;
using UnityEngine;
using UnityEngine.Events;
using WebSocketSharp;

using Debug = UnityEngine.Debug;

/// <summary>
/// セッション接続管理.
/// </summary>
public class CWebSocketManager : CMonoSingleton<CWebSocketManager>
{
	/************************************
		public variabls.
	*************************************/
	[SerializeField] private CSO_NetworkSettings m_NetworkSettings = null;

	/// <summary>
	/// Log prefix that GetPrefix returns for the request channel.
	/// </summary>
	public const string PREFIX_REQUEST = "(REQ)";
	public const string PREFIX_POLLING = "(POLL)";		// ※websocketエミュレータでポーリングに対してはRequest、Responseで通信するので、それを判定するために使用.
	private const string PREFIX_SEND = "SND:";
	private const string PREFIX_RECV = "RCV:";

	// ドメイン名取得先.
	private const string DISPATCH_URL = "http://dispatch.example:8001/talleria/front/dispatch";

	/************************************
		private variabls.
	*************************************/
	private WebSocket m_WebSockRequest = null;
	/// <summary>
	/// Polling socket handle. IsAlive and the send paths read it, while IsConnected for the polling
	/// channel goes by m_PollingState instead.
	/// </summary>
	private WebSocket m_WebSockPolling = null;

	/// <summary>
	/// Server-assigned player ID. SetReqConnectionReady sets it, and it goes back to
	/// InvalidPlayerID when the request channel disconnects or Shutdown runs.
	/// </summary>
	private long m_PlayerID = InvalidPlayerID;

	/// <summary> 不正なプレイヤーID. </summary>
	public const long InvalidPlayerID = -1;


	// 受信メッセージリスト.
	private List<MessageEventArgs> m_IncomingMsgRequest = new List<MessageEventArgs>();
	/// <summary>
	/// Raw binary messages appended by the socket's message handler on its own thread and drained
	/// by Update; both sides lock the list's SyncRoot.
	/// </summary>
	private List<MessageEventArgs> m_IncomingMsgPolling = new List<MessageEventArgs>();

	// 通信状態.
	private EConnectionState m_RequestState = EConnectionState.Disconnected;
	/// <summary>
	/// The OnConnectDLL and OnDisconnectDLL values are flags set off the main thread. Update turns
	/// them into Connected or Disconnected.
	/// </summary>
	private EConnectionState m_PollingState = EConnectionState.Disconnected;

	// タイムアウトチェック用コルーチン.
	private Coroutine m_CheckCallbackTimeoutCoroutine = null;
	// 通信接続用コルーチン (再試行が高々1箇所から行われるようにする).
	private Coroutine m_ConnectCoroutine = null;
	
	// コールバックのバックアップ
	private Dictionary<uint, List<CCallback>> m_dicCallbackRequest = new Dictionary<uint, List<CCallback>>();
	/// <summary>
	/// Pending callbacks keyed by response command number, each list in send order. The request
	/// dictionary also keeps the send data for timeout resends; the polling one does not.
	/// </summary>
	private Dictionary<uint, List<CCallback>> m_dicCallbackPolling = new Dictionary<uint, List<CCallback>>();

	// 再送リスト.
	private List<CRetrySend> m_RetrySendList = new List<CRetrySend>();

	// ゲーム開始通信のコールバック保持用.
	private CCallback m_cbOnGameStart = new CCallback();

	/// <summary> タイムアウト時の動作 </summary>
	public ETimeoutHandleMode TimeoutHandleMode { get; set; }
	/// <summary> エラー受信時の動作 </summary>
	public EErrorHandleMode ErrorHandleMode { get; set; }
	/// <summary> メンテナンス時の動作 </summary>
	public EMaintenanceHandleMode MaintenanceHandleMode { get; set; }

	// デバッグ：FakeID再利用するために使用.
	private string m_DbgUIID = string.Empty;

	/// <summary> デバッグ用UIID. </summary>
	public string DbgUIID
	{
		get { return m_DbgUIID; }
		set { m_DbgUIID = value; }
	}

	// デバッグ：ログに出力しないコマンドを設定.
	private List<uint> m_DbgOmitLogCmdNo = new List<uint>();

	// デバッグ：通信待ちを表示するためのインジケータ表示.
	private int m_ConnectIndicator = 0;
	/// <summary>
	/// When set, Update draws a growing dot indicator while request callbacks or retries are
	/// pending.
	/// </summary>
	private bool m_bDbgShowIndicator = true;

	// デバッグ：通信状態表示.
	private bool m_bDbgShowState = false;

	// デバッグ：スクリーンへのログ出力.
	private static bool m_bDbgLogScreen = false;

	// デバッグ：DLLログ出力対象.
	private byte m_DbgLogDLL = 0;

	// デバッグ：コマンド設定用.
	private Dictionary<string, CDebugManager.DebugCommandDelegate> m_DbgCmds = new Dictionary<string, CDebugManager.DebugCommandDelegate>();

	/************************************
		public methods.
	*************************************/

	/// <summary>
	/// サーバからの応答待ちのタイムアウトを取得.
	/// </summary>
	public double Timeout
	{
		// Seconds. It is compared with elapsed TotalSeconds in CheckCallbackTimeout and with
		// Time.time differences in the connect and disconnect coroutines.
		get { return m_NetworkSettings.WS_Timeout; }
	}

	/// <summary>サーバからの応答を受け取った後の待ち時間.</summary>
	public float RespWaitTime
	{
		// Delay between replayed sends in ConnectCoroutine.
		get { return 0.1f; }
	}

	/// <summary>プレイヤーIDを取得.</summary>
	public long PlayerID
	{
		get { return m_PlayerID; }
	}

	/// <summary>WebViewを開く際のURLを取得.</summary>
	public string WebViewTopURL
	{
		// Built from the same master server address that GetURL uses, so an address set by
		// DispatchCoroutine changes these URLs too.
		get { return "http://" + m_NetworkSettings.MasterServerIP + ":8001/talleria/webview/news"; }
	}

	/// <summary>WebViewを開く際のURLを取得. (ヘルプ)</summary>
	public string WebViewHelpURL
	{
		get { return "http://" + m_NetworkSettings.MasterServerIP + ":8001/talleria/webview/help"; }
	}

	/// <summary>WebSocketのURLを取得.</summary>
	public string WebSocketURL
	{
		// Returns the bare host, not a full socket URL; GetURL builds that.
		get { return m_NetworkSettings.MasterServerIP; }
	}

	/// <summary>通信状態取得.</summary>
	public EConnectionState ReqState
	{
		get { return m_RequestState; }
	}

	/// <summary>通信状態取得.</summary>
	public EConnectionState PollState
	{
		get { return m_PollingState; }
	}

	/// <summary>通信状態取得. デバッグ用.</summary>
	public string GetStateString()
	{
		// Debug text that Update draws when m_bDbgShowState is on.
		return "REQ: " + m_RequestState.ToString() + " / POLL(emu): " + m_PollingState.ToString();
    }

	/// <summary>アドレスを設定.</summary>
	public void SetMasterServer(string ServerIP)
	{
		// Written into the shared settings object, so every later GetURL call and web view URL
		// uses it; DispatchCoroutine calls this on success.
		m_NetworkSettings.MasterServerIP = ServerIP;
    }

	/// <summary>アドレスを取得.</summary>
	private string GetURL(EWebSockType i_SockType)
	{
		string subpath = null;
		switch(i_SockType)
		{
		case EWebSockType.Request:	subpath = m_NetworkSettings.WS_URL_Head_Request;	break;
		case EWebSockType.Polling:	subpath = m_NetworkSettings.WS_URL_Head_Polling;	break;
		// Any socket type other than Request and Polling gives a null URL.
		default:					return null;
		}

		// Joins protocol, host, ":", port, "/", target, the per-channel head and the common body,
		// adding no separators between the last three parts. For example, protocol P, host H, port
		// 80, target T, head R and body B give P + H + ":80/" + T + R + B.
		return m_NetworkSettings.WS_URL_Protocol + m_NetworkSettings.MasterServerIP + ":" + m_NetworkSettings.MasterServerPort + "/" +
					m_NetworkSettings.WS_Target + subpath + m_NetworkSettings.WS_URL_Body;
	}

	/// <summary>ユーザ識別子取得.</summary>
	public string GetUIID()
	{
		// Androidのユーザ識別IDをベースに管理.
		return UnityEngine.SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>
	/// プラットフォーム取得.
	/// </summary>
	public PBGameStart.Platform GetPlatform()
	{
		// Always reports Android, whatever platform is running.
		return PBGameStart.Platform.ANDROID;
	}

	/// <summary>
	/// プレイヤーID有効性取得.
	/// </summary>
	public bool IsPlayerIDValid()
	{
		// Any value other than the -1 sentinel counts as valid, zero included.
		if( m_PlayerID == InvalidPlayerID )
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// プレイヤーID有効性チェック.
	/// </summary>
	private bool CheckPlayerIDValid()
	{
		// Same result as IsPlayerIDValid.
		if( !this.IsPlayerIDValid() )
		{
			return false;
		}
		return true;
	}
	

	//--------------------- MonoSingleton block from here ---------------------

	/// <summary> 初期化時. </summary>
	protected override void OnInitialize()
	{
	}

	/// <summary> 後始末時. </summary>
	protected override void OnFinalize()
	{
		// Tears down both channels, disposing the request socket rather than closing it with a
		// close handshake.
		this.Disconnect(EWebSockSelect.Both, true);
	}


	//--------------------- MonoBehaviour block from here ---------------------

	/// <summary>
	/// 更新処理.
	/// </summary>
	private void Update()
	{
		// デバッグ用文字表示.
		if( m_bDbgShowState )
		{
			CMonoSingleton<CDebugManager>.Instance.DrawText(this.GetStateString(), -1.0f);
		}

		// 通信中ならインジケータ表示.
		if( m_bDbgShowIndicator )
		{
			// Pending request callbacks or queued retries mean traffic is outstanding; polling
			// callbacks are not counted.
			if( m_dicCallbackRequest.HasContents() || m_RetrySendList.HasContents() )
			{
				// Adds one dot per frame, capped at Timeout × 30 dots; with a 10 second timeout
				// the line stops growing at 300 dots.
				string indicator = new string('.', System.Math.Min(m_ConnectIndicator++, (int)(this.Timeout * 30)));
				CMonoSingleton<CDebugManager>.Instance.DrawText("WebSock Connecting" + indicator, -1.0f);
			}
			else
			{
				// Restarts from zero once nothing is pending, so the next wait starts with an
				// empty indicator.
				m_ConnectIndicator = 0;
			}
		}

		// メッセージの受信チェック.
		{
			// Request.
			this.Update_RequestMsg();

			// Polling.
			this.Update_PollingMsg();
		}
	}

	/// <summary>
	/// 通信メッセージ更新処理(Request通信).
	/// </summary>
	private void Update_RequestMsg()
	{
		// まず接続として成立するか.
		if( m_RequestState == EConnectionState.OnConnectDLL )
		{
			// The open and close flags set by the socket thread become real state changes here on
			// the main thread; only one of the two is handled per frame.
			this.OnConnectDLL(EWebSockSelect.Request);
		}
		// 切断通知到達.
		else if( m_RequestState == EConnectionState.OnDisconnectDLL )
		{
			this.OnDisconnectDLL(EWebSockSelect.Request);
		}

		// 受信メッセージチェック.
		if( m_IncomingMsgRequest.Count > 0 )
		{
			// Locks the same SyncRoot the socket thread uses when adding, so no message can be
			// appended while the batch is iterated and cleared.
			lock(((System.Collections.ICollection)m_IncomingMsgRequest).SyncRoot)
			{
				foreach( var msg in m_IncomingMsgRequest )
				{
					uint CmdNo;
					object pbData;
					// Messages that fail to decode are skipped but still removed by the Clear
					// below.
					if( CProtoBufUtility.ReadBytes(msg.RawData, out CmdNo, out pbData) )
					{
						// メンテナンス停止通知なら画面遷移させる.
						if( this.MaintenanceHandleMode == EMaintenanceHandleMode.ResetToTitle &&
							CmdNo == (uint)WebSocketRespCommandID.ERROR_MAINTENANCE )
						{
							// A maintenance notice is handled here only in ResetToTitle mode, and
							// a notice whose status is not Maintenance is then consumed without
							// reaching any callback. In other modes it goes on to
							// ReceiveRequestResponse like any other response.
							PBErrorMaintenance errorMaintenance = pbData as PBErrorMaintenance;
							if( errorMaintenance.CheckValid() )
							{
								if( errorMaintenance.status == PBErrorMaintenance.EStatus.Maintenance &&
									AGameInfo.Current.IsValid() )
								{
									// メンテナンス中ならタイトルに遷移..
									AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.NetworkMaintenance);
								}
							}
						}
						else
						{
							this.ReceiveRequestResponse(CmdNo, pbData);
						}
					}
				}
				// Cleared while the lock is still held, so the socket thread can only append once
				// this frame's batch is gone.
				m_IncomingMsgRequest.Clear();
			}
		}
	}

	/// <summary>
	/// 通信メッセージ更新処理(Polling通信).
	/// </summary>
	private void Update_PollingMsg()
	{
		// まず接続として成立するか.
		if( m_PollingState == EConnectionState.OnConnectDLL )
		{
			// Same steps as Update_RequestMsg, applied to the polling state, message list and
			// callback dictionary.
			this.OnConnectDLL(EWebSockSelect.Polling);
		}
		// 切断通知到達.
		else if( m_PollingState == EConnectionState.OnDisconnectDLL )
		{
			this.OnDisconnectDLL(EWebSockSelect.Polling);
		}

		// 受信メッセージチェック.
		if( m_IncomingMsgPolling.Count > 0 )
		{
			lock(((System.Collections.ICollection)m_IncomingMsgPolling).SyncRoot)
			{
				foreach( var msg in m_IncomingMsgPolling )
				{
					uint CmdNo;
					object pbData;
					if( CProtoBufUtility.ReadBytes(msg.RawData, out CmdNo, out pbData) )
					{
						// メンテナンス停止通知なら画面遷移させる.
						if( this.MaintenanceHandleMode == EMaintenanceHandleMode.ResetToTitle &&
							CmdNo == (uint)WebSocketRespCommandID.ERROR_MAINTENANCE )
						{
							PBErrorMaintenance errorMaintenance = pbData as PBErrorMaintenance;
							if( errorMaintenance.CheckValid() )
							{
								if( errorMaintenance.status == PBErrorMaintenance.EStatus.Maintenance &&
									AGameInfo.Current.IsValid() )
								{
									// メンテナンス中ならタイトルに遷移..
									AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.NetworkMaintenance);
								}
							}
						}
						else
						{
							this.ReceivePollingResponse(CmdNo, pbData);
						}
					}
				}
				m_IncomingMsgPolling.Clear();
			}
		}
	}

	/// <summary>
	/// タイムアウトを調べるコルーチン.
	/// </summary>
	private IEnumerator CheckCallbackTimeoutCoroutine()
	{
		// Runs once a second until CheckCallbackTimeout reports that no request callback is still
		// inside its time limit. RegisterCallback starts it again whenever the handle is null.
		while(true)
		{
			// タイムアウトすべてを調べ終えるまで繰り返し.
			if( !this.CheckCallbackTimeout(m_dicCallbackRequest) )
			{
				break;
			}

			// 一秒間待って再度チェック.
			yield return new WaitForSeconds(1.0f);
		}
		// 以降処理はないので後始末する.
		m_CheckCallbackTimeoutCoroutine = null;
	}

	/// <summary>
	/// リクエスト途中の通信に対してタイムアウトを調べる.
	/// </summary>
	private bool CheckCallbackTimeout(Dictionary<uint, List<CCallback>> i_DicCallback)
	{
		// タイムアウトすべてを調べるかどうかの判定用.
		bool bCheckThrough = false;
		// bCheckThrough turns true once any callback is found still inside its limit, and it is
		// the return value; the retry and reset paths force it false. bJumpOut stops the scan at
		// the first timeout in DisconnectAndRetry and ResetToTitle modes.
		bool bIsTimeout    = false;
		bool bRetryAborted = false;
		bool bJumpOut      = false;

		// Keys whose lists become empty are collected here and removed after the loop, because the
		// dictionary cannot change while its keys are enumerated.
		List<uint> emptyKeyList = new List<uint>();
		foreach (var key in i_DicCallback.Keys)
		{
			var callbackList = i_DicCallback[key];

			// 誰もコールバック待ちしていない場合は抜ける.
			if( callbackList.CheckNull() ) continue;

			// タイムアウトしたものがないかをリバース走査で調べる.
			for (int miRequest = callbackList.Count - 1; 0 <= miRequest; --miRequest)
			{
				// Scanning from the end lets Callback mode remove entries by index without
				// skipping any. Example: with Timeout 10, a request sent 12 seconds ago gives 12 >
				// 10 and counts as timed out.
				if( (System.DateTime.Now - callbackList[miRequest].m_RequestTime).TotalSeconds > this.Timeout )
				{
					// タイムアウトが発生したことにする.
					bIsTimeout = true;

					// タイムアウトのハンドリング.
					if( this.TimeoutHandleMode == ETimeoutHandleMode.Callback )
					{
						// タイムアウトにより再送中断　呼び出し元へ返答.
						if( callbackList[miRequest].m_Object.IsValid() && callbackList[miRequest].m_Action.IsValid() )
						{
							// Callback mode reports Timeout with no payload to live owners and
							// drops the entry either way, so no resend happens.
							callbackList[miRequest].m_Action(EWebSockResult.Timeout, null);
						}
						callbackList.RemoveAt(miRequest);
					}
					else if( this.TimeoutHandleMode == ETimeoutHandleMode.DisconnectAndRetry )
					{
						// カウントをインクリメント.
						if( callbackList[miRequest].m_RetryCount++ >= 3 )
						{
							// The count is tested before it is incremented. Values 0, 1 and 2
							// allow another retry and become 1, 2 and 3; the fourth timeout of the
							// same entry, seen at 3, aborts to the title.
							bRetryAborted = true;
						}

						// 以降の走査を打ち切る.
						bJumpOut = true;
						// Only the first timed-out entry found is counted; the retry or reset
						// below then covers every pending request at once.
						break;
					}
					else if( this.TimeoutHandleMode == ETimeoutHandleMode.ResetToTitle )
					{
						// 以降の走査を打ち切る.
						bJumpOut = true;
						break;
					}
				}
				else
				{
					// あとで処理終了させるためのフラグ.
					bCheckThrough = true;
				}
			} // if ( timeout ) {...}

			if( bJumpOut )
			{
				break;
			}

			// 多数に対して要求していたものがすべて終わっていたなら保持しているリストを削除する.
			// ※C#3.0のリスト操作は削除中に列挙操作が出来ないのでキーを取得しておき外で削除.
			if( callbackList.Count == 0 )
			{
				emptyKeyList.Add(key);
			}

		} // foreach (var key in i_DicCallback.Keys) {...}

		// 多数に対して要求していたものがすべて終わっていたなら保持しているリストを削除する.
		if( !bJumpOut )
		{
			// Skipped after an early exit. The reset path clears everything anyway, and in the
			// retry path an empty list adds nothing to the resend queue.
			foreach( var key in emptyKeyList )
			{
				i_DicCallback.Remove(key);
			}
		}

		if( bIsTimeout )
		{
			// Retry path: everything still pending is queued for resend with a later deadline,
			// then the sockets are torn down and the host is fetched again.
			if( !bRetryAborted && this.TimeoutHandleMode == ETimeoutHandleMode.DisconnectAndRetry )
			{
				// ゲーム開始コマンドがあったら削除.
				if( i_DicCallback.ContainsKey((uint)WebSocketRespCommandID.GAME_START) )
				{
					// The game start entry is dropped rather than resent, because a reconnect
					// sends a fresh game start from OnConnectCoroutine.
					i_DicCallback.Remove((uint)WebSocketRespCommandID.GAME_START);
				}

				// 再送キーを積む.
				foreach( var key in i_DicCallback.Keys )
				{
					// Every pending request callback is queued, not only the one that timed out.
					var callbackList = i_DicCallback[key];

					// すべて調べていくので、空要素はチェック.
					if( callbackList.CheckNull() ) continue;

					foreach( var callback in callbackList )
					{
						// 前回時間に加算時間分を積む（タイムアウト時間を増やしていく.
						callback.m_RequestTime = System.DateTime.Now.AddSeconds(callback.m_RetryCount * this.Timeout);
						// The deadline moves ahead by retry count × Timeout. With Timeout 10, an
						// entry on its first retry gets a time 10 seconds in the future and times
						// out 20 seconds from now; on its second retry, 30 seconds. The entries
						// keep their callbacks, so the resent request's response still reaches its
						// owner.
						m_RetrySendList.Add(new CRetrySend(callback.m_SendData, EWebSockSelect.Request));
					}
				}
				// Returning false ends the polling coroutine; it starts again the next time a
				// request callback is registered.
				bCheckThrough = false;

				// 再接続 -> 再送.
				StartCoroutine(this.ReconnectForTimeoutCoroutine());
			}
			else if( bRetryAborted || this.TimeoutHandleMode == ETimeoutHandleMode.ResetToTitle )
			{
				// Reset path, taken when retries run out or the mode is ResetToTitle: every
				// pending request callback is dropped without being called.
				i_DicCallback.Clear();
				bCheckThrough = false;

				// タイトルに遷移.
				if( AGameInfo.Current.CheckValid() )
				{
					AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.NetworkError);
				}
			}
		} // if ( bTimeout ) {...}

		// すべて調べ終えたかどうか.
		return bCheckThrough;
	}

	/// <summary>
	/// リクエストが生きているか（再接続してるかをチェック）.
	/// </summary>
	/// <returns>true for 生きている.</returns>
	public bool IsAlive(EWebSockSelect i_SocketSelect = EWebSockSelect.Both)
	{
		// Starts true and ANDs in each selected channel, so Both is alive only when both sockets
		// are; a selection with neither flag yields true.
		var isAlive = true;
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			isAlive &= this.IsAlive(m_WebSockRequest);
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			isAlive &= this.IsAlive(m_WebSockPolling);
		}
		return isAlive;
	}

	/// <summary>
	/// リクエストが生きているか（再接続してるかをチェック）.
	/// </summary>
	/// <returns>true for 生きている.</returns>
	private bool IsAlive(WebSocket i_Sock)
	{
		if( i_Sock.IsNull() )
		{
			return false;
		}

		// Needs both an open ready state and the library's IsAlive check to pass.
		if( i_Sock.ReadyState == WebSocketState.Open && i_Sock.IsAlive )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// リクエスト準備できているか（送信してOKか）.
	/// </summary>
	/// <returns>true for 送信OK.</returns>
	public bool IsConnectedAndReady(EWebSockSelect i_SocketSelect = EWebSockSelect.Both)
	{
		// Each selected channel must pass its connection check and be in ConnectedAndReady. The
		// request channel reaches that only after a successful game start or register response,
		// and the polling channel right after its connect step.
		var isConnectedAndReady = true;
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			isConnectedAndReady &= this.IsConnected(EWebSockSelect.Request) && m_RequestState == EConnectionState.ConnectedAndReady;
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			isConnectedAndReady &= this.IsConnected(EWebSockSelect.Polling) && m_PollingState == EConnectionState.ConnectedAndReady;
		}
		return isConnectedAndReady;
	}

	/// <summary>
	/// リクエストが繋がっているか（再接続してるかをチェック）.
	/// </summary>
	/// <returns>true for 生きている.</returns>
	public bool IsConnected(EWebSockSelect i_SocketSelect = EWebSockSelect.Both)
	{
		var isConnected = true;
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			isConnected &= this.IsConnected(m_WebSockRequest);
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			// The request side checks the socket itself, while the polling side goes by
			// m_PollingState alone.
			isConnected &= 
				m_PollingState == EConnectionState.Connected ||
				m_PollingState == EConnectionState.ConnectedAndReady;
		}
		return isConnected;
	}

	/// <summary>
	/// リクエストが繋がっているか（再接続してるかをチェック）.
	/// </summary>
	/// <returns>true for 生きている.</returns>
	private bool IsConnected(WebSocket i_Sock)
	{
		if( i_Sock.IsNull() )
		{
			return false;
		}

		// ready以上は接続ができている.
		if( i_Sock.ReadyState == WebSocketState.Open )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 生存確認と取りうる手段.
	/// </summary>
	public bool CheckConnected(EWebSockSelect i_SocketSelect)
	{
		// Same result as IsConnected; SendNoReadyCheck uses it.
		var result = this.IsConnected(i_SocketSelect);
		return result;
	}

	/// <summary>
	/// 生存確認と取りうる手段.
	/// </summary>
	public bool CheckConnectedAndReady(EWebSockSelect i_SocketSelect)
	{
		var result = this.IsConnectedAndReady(i_SocketSelect);
		return result;
	}

	/// <summary>
	/// ドメイン名を取得する
	/// </summary>
	public IEnumerator DispatchCoroutine
	(

	)
	{
		string nowVersion = Application.version;
		string send_url = "http://dispatch.example:8001/talleria/front/dispatch?version=" + nowVersion;
        // A failed request is retried three times, 3 seconds apart, so up to four requests run
        // before the title fallback below; the loop itself ends only on success.
        int    reconnectCount = 0;

        while (true)
        {
            WWW www = new WWW(send_url);

            while (!www.isDone)
            {
                yield return null;
            }

            if
            (
                www.error == null
            )
            {
                // The reply is JSON with webSocketHostDomain and assetBundle fields. The first
                // becomes the master server host used by GetURL and the web view URLs; the second
                // goes to the resource manager.
                DispatchJson dispatchJson = JsonUtility.FromJson<DispatchJson>(www.text);

                CMonoSingleton<CWebSocketManager>.Instance.SetMasterServer( dispatchJson.webSocketHostDomain );
				CMonoSingleton<CResourceManager>.Instance.SetAssetBundleIP( dispatchJson.assetBundle );

				yield break;
            }
			else
			{
				// 3回再試行して、ダメならタイトルから再起動へ
                if
                (
                    reconnectCount < 3
                )
                {
                    www.Dispose();

                    reconnectCount++;

                    yield return new WaitForSeconds(3.0f);
                }
                else
                {
					// Once the retries are used up, every further failure sends the game to the
					// title when game info is valid and waits 10 seconds before trying again.
					if( AGameInfo.Current.CheckValid() )
					{
						AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.NetworkError);
					}

					yield return new WaitForSeconds(10.0f);
				}
			}
        }
    }

	/// <summary>
	/// 再接続の上リトライ機構を備えた接続コルーチン.
	/// </summary>
	public IEnumerator ConnectCoroutine(EWebSockSelect i_SocketSelect)
	{
		// 接続中は終了.
		if( m_ConnectCoroutine.IsValid() )
		{
			// Only one connect coroutine runs at a time; a call made while a handle is held ends
			// at once.
			yield break;
		}

		if( !this.IsConnectedAndReady(i_SocketSelect) )
		{
			// 再に接続時はゲーム開始コマンドから.
			if( m_cbOnGameStart.m_Object.IsValid() && m_cbOnGameStart.m_Action.IsValid() )
			{
				// The stored game start callback is reused, so the owner that first asked to
				// connect still receives the result of the fresh game start after a reconnect.
				this.Connect(i_SocketSelect, m_cbOnGameStart.m_Object, m_cbOnGameStart.m_Action);
			}
			else
			{
				// Without a live owner and action, the holder object itself is passed as the owner
				// with no action, so no game start result is forwarded.
				this.Connect(i_SocketSelect, m_cbOnGameStart);
			}

			// 接続できるか時間をはかる.
			float startTime = Time.time;
			bool timeout = false;
			// Checks every 0.5 seconds until the channels are ready or Timeout seconds pass. On
			// timeout the retry list is left untouched.
			while( !this.IsConnectedAndReady(i_SocketSelect) )
			{
				// タイムアウトまで抜けない.
				if( Time.time - startTime > this.Timeout )
				{
					timeout = true;
					break;
				}

				yield return new WaitForSeconds(0.5f);
			}

			// 接続出来たら再送.
			if( !timeout )
			{
				while( m_RetrySendList.HasContents() )
				{
					// Replays in queue order with retrying turned off, so a send that again finds
					// the channel not ready is dropped instead of queued again; the head is
					// removed only after it has been passed to Send.
					this.Send(m_RetrySendList[0].m_SendData, m_RetrySendList[0].m_SocketSelect, false);
					m_RetrySendList.RemoveAt(0);

					// 1件送るごとに0.1秒待つ(WEBSOCKETでのタイムアウトをしないように).
					yield return new WaitForSeconds(RespWaitTime);
				}
			}
		}

		// Clearing the handle lets the next Send made while not ready start a new attempt.
		m_ConnectCoroutine = null;
	}

	/// <summary>
	/// 切断を試み止まるまで待つコルーチン.
	/// </summary>
	public IEnumerator DisconnectCoroutine(EWebSockSelect i_SocketSelect, bool i_bClearRetryList = true, bool i_bDispose = false, bool i_bForceDisconnect = false)
	{
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			// Without the force flag a channel is closed only when it is fully ready, so a
			// connecting or half-ready socket is left alone.
			if( i_bForceDisconnect || this.IsConnectedAndReady(EWebSockSelect.Request) )
			{
				this.Disconnect(EWebSockSelect.Request, i_bDispose);
			}
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			if( i_bForceDisconnect || this.IsConnectedAndReady(EWebSockSelect.Polling) )
			{
				this.Disconnect(EWebSockSelect.Polling, i_bDispose);
			}
		}

		float startTime = Time.time;
		// Waits until the selected channels stop being ready or Timeout seconds pass, checking
		// every 0.5 seconds.
		while( this.IsConnectedAndReady(i_SocketSelect) )
		{
			// タイムアウトしたら終了.
			if( Time.time - startTime > this.Timeout )
			{
				break;
			}

			yield return new WaitForSeconds(0.5f);
		}

		if( i_bClearRetryList )
		{
			// By default queued resends are discarded; the timeout retry path passes false to keep
			// them.
			m_RetrySendList.Clear();
		}
	}

	/// <summary>
	/// タイムアウト時に再接続してからリトライ.
	/// </summary>
	private IEnumerator ReconnectForTimeoutCoroutine()
	{
		// The teardown runs from the next frame, after CheckCallbackTimeout has returned.
		yield return null;

		// Forced, disposing disconnect of both channels that keeps the retry list for
		// ConnectCoroutine to replay.
		yield return this.StartCoroutine(this.DisconnectCoroutine(EWebSockSelect.Both, false, true, true));

		yield return null;

		// Fetches the server addresses again; this coroutine does not open a connection itself.
		yield return this.StartCoroutine(this.DispatchCoroutine());
	}

	/// <summary>
	/// 非同期で接続を開始. このスレッドの場合、DLLの特性上即時に接続が終わることがある.
	/// </summary>
	public bool Connect(EWebSockSelect i_SocketSelect, object i_cbObj = null, UnityAction<EWebSockResult, object> i_cbOnGameStart = null)
	{
		// A selection that is already ready returns true without replacing the stored game start
		// callback.
		if( this.IsConnectedAndReady(i_SocketSelect) )
		{
			return true;
		}

		// Stored before connecting so OnWSReqResp_GameStart can forward the game start result; any
		// earlier stored callback is replaced.
		m_cbOnGameStart = new CCallback(i_cbObj, i_cbOnGameStart, null);

		// True only means the connect was started; readiness arrives later through Update.
		if( !this.Connect_Internal(i_SocketSelect) )
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// DLLスレッドから実行する内容、Updateから参照される.
	/// </summary>
	private void OnConnectDLL(EWebSockSelect i_SocketSelect)
	{
		// Runs on the main thread from Update after the open event, moving the selected states to
		// Connected before the game start step.
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			m_RequestState = EConnectionState.Connected;
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			m_PollingState = EConnectionState.Connected;
		}

		// The game start step runs in a coroutine that first waits one frame.
		StartCoroutine(this.OnConnectCoroutine(i_SocketSelect));
	}

	/// <summary>
	/// DLLスレッドから実行する内容、Coroutineで処理させるようにする.
	/// </summary>
	private IEnumerator OnConnectCoroutine(EWebSockSelect i_SocketSelect)
	{
		// ゲーム開始のタイミングを自前で送るように合わせておく.
		yield return null;

		// Request channel: the game start request must succeed before the channel becomes
		// ConnectedAndReady and ordinary Send calls stop being queued.
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			// ユーザ認証要求.
			this.SendReq_GameStart();
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			// Polling接続では外観パラメータ.
			this.SendPoll_GameStart();
		}
	}

	/// <summary>
	/// 非同期で接続を開始.
	/// </summary>
	private bool Connect_Internal(EWebSockSelect i_SocketSelect)
	{
		if( this.IsConnectedAndReady(i_SocketSelect) )
		{
			return true;
		}

		bool bRet = true;
		// Each selected channel is attempted even if the other fails; the result is true only if
		// every attempt started.
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			bRet &= this.Connect_Request();
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			bRet &= this.Connect_Polling();
		}

		return bRet;
	}

	/// <summary>
	/// 非同期で接続を開始.
	/// </summary>
	private bool Connect_Request()
	{
		// すでに接続済みならなにもしない.
		if( this.IsConnected(EWebSockSelect.Request) )
		{
			// IsConnected checks for an open socket, so a channel that is connected but not yet
			// ready is kept as it is.
			return true;
		}

		// 切断扱い.
		if( m_WebSockRequest.IsValid() )
		{
			// An existing socket that is not open is closed or disposed first, and the ref call
			// clears its field.
			Disconnect_Internal(ref m_WebSockRequest);
		}

		// 接続開始.
		m_WebSockRequest = new WebSocket( this.GetURL(EWebSockType.Request) );
		if( m_WebSockRequest.CheckNull() )
		{
			return false;
		}

		// メッセージ処理を受付開始.
		m_WebSockRequest.OnOpen += (sender, e) =>
		{
			// 接続かどうかわからないのでフラグをセットして別スレッドで処理.
			m_RequestState = EConnectionState.OnConnectDLL;
		};

		// 受信時の処理.
		m_WebSockRequest.OnMessage += (sender, e) =>
		{
			// WebSockにはTextとBinaryがある.正式に利用するのはBinaryのみ
			if( e.IsBinary )
			{
				// 受信をリストに保持しておき、Callback実行はメインスレッド.
				// .NET4.5以下の仕様では.Countを逐次参照するので、すべてロック.
				lock(((System.Collections.ICollection)m_IncomingMsgRequest).SyncRoot)
				{
					// Runs on the socket's thread. Only binary frames are stored here;
					// Update_RequestMsg decodes them on the main thread.
					m_IncomingMsgRequest.Add(e);
				}
			}
		};

		// 切断時の処理.
		m_WebSockRequest.OnClose += (sender, e) =>
		{
			// 接続したかどうかわからないのでフラグをセットして別スレッドで処理.
			m_RequestState = EConnectionState.OnDisconnectDLL;
		};

		// エラー発生時の処理.
		m_WebSockRequest.OnError += (sender, e) =>
		{
		};

		// 接続開始.
		m_WebSockRequest.ConnectAsync();

		// 接続中.
		m_RequestState = EConnectionState.Connecting;

		// True means the connect was started, not that it succeeded.
		return true;
	}

	/// <summary>
	/// 非同期で接続を開始.
	/// </summary>
	private bool Connect_Polling()
	{
		// No socket is opened for the polling channel; it goes straight to OnConnectDLL, so the
		// next Update runs the same connect steps as for the request socket.
		m_PollingState = EConnectionState.OnConnectDLL;

		return true;
	}

	/// <summary>
	/// 切断通知を受けた後の処理.
	/// </summary>
	public void OnDisconnectDLL(EWebSockSelect i_SocketSelect)
	{
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			// Losing the request channel also invalidates the player ID, so IsPlayerIDValid stays
			// false until the next game start succeeds.
			m_PlayerID = InvalidPlayerID;
			m_RequestState = EConnectionState.Disconnected;
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			m_PollingState = EConnectionState.Disconnected;
		}
	}

	/// <summary>
	/// 同期的に切断.
	/// </summary>
	public void Disconnect(EWebSockSelect i_SocketSelect = EWebSockSelect.Both, bool i_bDispose = false)
	{
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			// The state becomes Disconnecting only when a socket existed; the socket's close event
			// then leads to Disconnected through Update.
			if( this.Disconnect_Internal(ref m_WebSockRequest, i_bDispose) )
			{
				m_RequestState = EConnectionState.Disconnecting;
			}
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			// The polling channel is marked directly, and the next Update sets it to Disconnected.
			m_PollingState = EConnectionState.OnDisconnectDLL;
		}
	}

	/// <summary>
	/// 同期的に切断.
	/// </summary>
	private bool Disconnect_Internal(ref WebSocketSharp.WebSocket i_WebSocket, bool i_bDispose = false)
	{
		if( i_WebSocket.IsValid() )
		{
			// Disposing ends the socket at once; otherwise a close with the Normal status code is
			// started.
			if( i_bDispose )
			{
				((System.IDisposable)i_WebSocket).Dispose();
			}
			else
			{
				// 引数なしだと1001になるのでAbstracts.SocketだとBadRequest判定に引っかかる.
				i_WebSocket.CloseAsync(CloseStatusCode.Normal);
			}
			// The ref parameter clears the caller's field, so later IsValid checks find no socket.
			i_WebSocket = null;
			return true;
		}

		return false;
	}

	/// <summary>
	/// 送信　ゲーム開始.
	/// </summary>
	private void SendReq_GameStart()
	{
		// ゲーム開始リクエスト作成.
		PBGameStart pbGameStart = new PBGameStart();
		// Identifies the device by Unity's deviceUniqueIdentifier. The manager's own handler is
		// registered as the callback, so the stored game start callback receives the result.
		pbGameStart.Uiid = this.GetUIID();
		pbGameStart.platform = this.GetPlatform();

		// リクエストコールバックは強制で紐付け(このコールバックが通らないと次の処理に進めない).
		this.SendNoReadyCheck(pbGameStart, this, OnWSReqResp_GameStart, EWebSockSelect.Request);
	}

	/// <summary>
	/// Sends a game start request on demand, by the same path the connect sequence uses.
	/// </summary>
	public void SendGameStartDebug()
	{
		this.SendReq_GameStart();
	}

	/// <summary>
	/// 送信　ユーザ登録.
	/// </summary>
	public void SendReq_PlayerRegister(string i_UserName, MonoBehaviour i_CallbackObj, UnityAction<EWebSockResult, object> i_Callback)
	{
		// ユーザ登録リクエスト作成.
		PBPlayerRegister pbPlayerRegister = new PBPlayerRegister();
		// Sent without the ready check because registration happens before the channel is ready; a
		// SUCCESS response makes it ready through SetReqConnectionReady.
		pbPlayerRegister.Name = i_UserName;

		// 接続中しか送らないので強制で紐付ける.
		this.SendNoReadyCheck(pbPlayerRegister, i_CallbackObj, i_Callback, EWebSockSelect.Request);
	}

	/// <summary>
	/// 応答　ゲーム開始.
	/// </summary>
	private void OnWSReqResp_GameStart(EWebSockResult i_Result, object i_RespPBObj)
	{
		// 古い情報を参照してるかもしれないので先に参照.
		if( m_cbOnGameStart.m_Object.IsValid() && m_cbOnGameStart.m_Action.IsValid() )
		{
			// The stored callback runs once and is then reset, so later game start responses reach
			// no stored owner until Connect stores one again.
			m_cbOnGameStart.m_Action(i_Result, i_RespPBObj);

			m_cbOnGameStart.Reset();
		}
	}

	/// <summary>
	/// 送信　ゲーム開始.
	/// </summary>
	private void SendPoll_GameStart()
	{
		// Pollingの接続自体ことが確認できた時点でReady状態にしちゃう.
		m_PollingState = EConnectionState.ConnectedAndReady;
	}

	/// <summary>
	/// 応答　ゲーム開始.
	/// </summary>
	private void OnWSPollResp_GameStart(EWebSockResult i_Result, object i_RespPBObj)
	{
		// エラーでもなんであろうと、ConnectedAndReadyにしてしまう.
		m_PollingState = EConnectionState.ConnectedAndReady;
	}

	/// <summary>
	/// データ送信処理.
	/// </summary>
	public void Send(byte[] i_SendData, EWebSockSelect i_SocketSelect = EWebSockSelect.Request, bool i_bRetryIfDisconnected = true)
	{
		if( i_SendData.CheckNull() || i_SendData.Length == 0 )
		{
			return;
		}

		// 再送リストに投げておく.
		if( !this.IsConnectedAndReady(i_SocketSelect) )
		{
			// When not ready, the data is queued and a single ConnectCoroutine is started to
			// reconnect and replay it; with retrying turned off, the data is dropped.
			if( i_bRetryIfDisconnected )
			{
				// 通信インジケータ消去のためにリトライリストに格納.
				m_RetrySendList.Add(new CRetrySend(i_SendData, i_SocketSelect));

				// 通信再確率のコールバックが登録されていなかったら登録.
				if( m_ConnectCoroutine.IsNull() )
				{
					m_ConnectCoroutine = StartCoroutine(this.ConnectCoroutine(i_SocketSelect));
				}

			}
			return;
		}

		// 実際に通信を送信する.
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			// With Both selected, the same bytes go to both sockets.
			m_WebSockRequest.SendAsync(i_SendData, null);
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			m_WebSockPolling.SendAsync(i_SendData, null);
		}
	}

	/// <summary>
	/// 準備できなくても実行する送信処理.
	/// </summary>
	private void SendNoReadyCheck(byte[] i_SendData, EWebSockSelect i_SocketSelect = EWebSockSelect.Request)
	{
		if( i_SendData.CheckNull() || i_SendData.Length == 0 )
		{
			return;
		}

		// 送信する通信先が接続されてないならスルー.
		if( !this.CheckConnected(i_SocketSelect) )
		{
			// Unlike Send, this needs only an open connection, not a ready one, and never queues;
			// data for a channel that is not connected is dropped.
			return;
		}

		// 実際に通信を送信する.
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			m_WebSockRequest.SendAsync(i_SendData, null);
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			m_WebSockPolling.SendAsync(i_SendData, null);
		}
	}

	/// <summary>
	/// 送信済みの通信に対して応答コールバックを登録し、送信する処理.
	/// </summary>
	private void Send(byte[] i_SendData, uint i_RespCmdNo, object i_CallbackObj = null, UnityAction<EWebSockResult, object> i_Callback = null, EWebSockSelect i_SocketSelect = EWebSockSelect.Request)
	{
		// 通信先が複数あっても手段を問わず管理すると、相互に情報を使ってしまう可能性があるので、それぞれ別にする.
		this.RegisterCallback(i_SocketSelect, i_RespCmdNo, i_CallbackObj, i_Callback, i_SendData);

		// The callback is registered before sending, so its timeout counts from the send.
		this.Send(i_SendData, i_SocketSelect);
	}

	/// <summary>
	/// WebSocket専用送信処理.
	/// </summary>
	public static void StaticSend(PBBase i_pbSendData, UnityAction<EWebSockResult, object> i_Callback = null)
	{
		// pbbaseのCommandNoで切り替えて送信する.
		CMonoSingleton<CWebSocketManager>.Instance.Send(i_pbSendData, CMonoSingleton<CWebSocketManager>.Instance, i_Callback, EWebSockSelect.Request);
	}

	/// <summary>
	/// PBデータを送る場合の、送信データ作成＆送信処理.
	/// </summary>
	public void Send(PBBase i_pbSendData, MonoBehaviour i_CallbackObj = null, UnityAction<EWebSockResult, object> i_Callback = null, EWebSockSelect i_SocketSelect = EWebSockSelect.Request)
	{
		// PB messages are forwarded to CWebRequestManager, not sent on this class's sockets.
		CMonoSingleton<CWebRequestManager>.Instance.Send(i_pbSendData, i_CallbackObj, i_Callback, i_SocketSelect);
	}

	/// <summary>
	/// ゲーム開始応答前の準備できていないタイミングでの送信.
	/// </summary>
	public void SendNoReadyCheck(PBBase i_pbSendData, MonoBehaviour i_CallbackObj = null, UnityAction<EWebSockResult, object> i_Callback = null, EWebSockSelect i_SocketSelect = EWebSockSelect.Request)
	{
		// Same forwarding as Send; the ready check does not apply here either.
		CMonoSingleton<CWebRequestManager>.Instance.Send(i_pbSendData, i_CallbackObj, i_Callback, i_SocketSelect);
	}

	/// <summary>
	/// 送信によるバックアップ保持をするために実装された公開メソッド.
	/// </summary>
	public void RegisterCallback(EWebSockSelect i_SocketSelect, uint i_RespCmdNo, object i_CallbackObj, UnityAction<EWebSockResult, object> i_Callback, byte[] i_SendData)
	{
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			// Request callbacks keep the send data so a timeout retry can resend it, and the
			// timeout coroutine is started here if it is not running.
			this.RegisterCallback(m_dicCallbackRequest, i_RespCmdNo, i_CallbackObj, i_Callback, i_SendData);

			// タイムアウトし再送リクエストを待つコルーチンが動作してなかったら登録.
			if( m_CheckCallbackTimeoutCoroutine.IsNull() )
			{
				m_CheckCallbackTimeoutCoroutine = StartCoroutine(this.CheckCallbackTimeoutCoroutine());
			}
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			// Polling callbacks get no send data and no timeout polling.
			this.RegisterCallback(m_dicCallbackPolling, i_RespCmdNo, i_CallbackObj, i_Callback, null);
		}
	}

	/// <summary>
	/// 送信によるバックアップ保持をするための非公開登録処理.
	/// </summary>
	private void RegisterCallback(Dictionary<uint, List<CCallback>> i_DicCallback, uint i_RespCmdNo, object i_CallbackObj, UnityAction<EWebSockResult, object> i_Callback, byte[] i_SendData)
	{
		CCallback newCallback = new CCallback(i_CallbackObj, i_Callback, i_SendData);
		List<CCallback> callbackList;
		// Callbacks for the same response command queue up in send order; ProcessCallbackRequest
		// answers them first in, first out.
		if( i_DicCallback.TryGetValue(i_RespCmdNo, out callbackList) )
		{
			callbackList.Add(newCallback);
		}
		else
		{
			callbackList = new List<CCallback>();
			callbackList.Add(newCallback);
			i_DicCallback.Add(i_RespCmdNo, callbackList);
		}
	}

	/// <summary>
	/// 送信によるコールバック登録と紐付けの削除.
	/// </summary>
	public void UnregisterCallback(EWebSockSelect i_SocketSelect, uint i_RespCmdNo, object i_CallbackObj, UnityAction<EWebSockResult, object> i_Callback)
	{
		if( i_SocketSelect.HasFlag(EWebSockSelect.Request) )
		{
			this.UnregisterCallback(m_dicCallbackRequest, i_RespCmdNo, i_CallbackObj, i_Callback);
		}
		if( i_SocketSelect.HasFlag(EWebSockSelect.Polling) )
		{
			this.UnregisterCallback(m_dicCallbackPolling, i_RespCmdNo, i_CallbackObj, i_Callback);
		}
	}

	/// <summary>
	/// 送信によるコールバック登録と紐付けの削除.
	/// </summary>
	private void UnregisterCallback(Dictionary<uint, List<CCallback>> i_DicCallback, uint i_RespCmdNo, object i_CallbackObj, UnityAction<EWebSockResult, object> i_Callback)
	{
		List<CCallback> callbackList;
		if( !i_DicCallback.TryGetValue(i_RespCmdNo, out callbackList) )
		{
			return;
		}

		// An empty list is removed rather than left in the dictionary.
		if( callbackList.IsNullOrEmpty() )
		{
			i_DicCallback.Remove(i_RespCmdNo);
			return;
		}

		for(int i = callbackList.Count - 1; i >= 0; --i)
		{
			// Matches the owner by reference and the action by delegate equality, and removes only
			// the last matching entry, so two identical registrations need two calls.
			if(  callbackList[i].m_Object == i_CallbackObj && 
				callbackList[i].m_Action == i_Callback )
			{
				callbackList.RemoveAt(i);
				break;
			}
		}

		if( callbackList.Count == 0 )
		{
			i_DicCallback.Remove(i_RespCmdNo);
		}
	}

	/// <summary>
	/// リクエスト経由でのコネクション準備完了処理.
	/// </summary>
	private void SetReqConnectionReady(long i_ID, string i_Name)
	{
		// サーバー側で発行されたプレイヤーIDを取得しておく.
		m_PlayerID = i_ID;
		{
			// The server's ID and name are written to save data before the channel is marked
			// ready; an empty name is replaced with a default.
			var savedata = CMonoSingleton<CSaveDataManager>.Instance;
			savedata.UserData.UserId   = CNetworkManager.CreateUserId(m_PlayerID);
			savedata.UserData.UserName = !string.IsNullOrEmpty(i_Name) ? i_Name : "(名無しさん)";
			savedata.SaveUserData();
		}

		// 通信確率.
		m_RequestState = EConnectionState.ConnectedAndReady;
	}

	/// <summary>
	/// サーバエラー系(20*番台)
	/// </summary>
	private bool IsServerError(uint i_CommandNo)
	{
		// Only ERROR_SERVER_INTERNAL counts; other error codes go on to normal callback handling.
		bool bRet = false;
		switch(i_CommandNo)
		{
		case (uint)WebSocketRespCommandID.ERROR_SERVER_INTERNAL:
			bRet = true;
			break;
		}
		return bRet;
	}

	/// <summary>
	/// セッション系エラー(21*番台)
	/// </summary>
	private bool IsSessionError(uint i_CommandNo)
	{
		bool bRet = false;
		switch(i_CommandNo)
		{
		// Only ERROR_SESSION counts as a session error.
		case (uint)WebSocketRespCommandID.ERROR_SESSION:
			bRet = true;
			break;
		}
		return bRet;
	}

	/// <summary>
	/// ユーザー認証無効のエラー(22*番台)
	/// </summary>
	private bool IsAuthDisableError(uint i_CommandNo)
	{
		bool bRet = false;
		switch(i_CommandNo)
		{
		// Only ERROR_DISABLED_USER_AUTH counts as an auth error.
		case (uint)WebSocketRespCommandID.ERROR_DISABLED_USER_AUTH:
			bRet = true;
			break;
		}
		return bRet;
	}

	/// <summary>
	/// リクエスト応答を受信時の処理.
	/// </summary>
	private void ReceiveRequestResponse(uint i_CommandNo, object i_DesirializedPB)
	{
		// Responses whose command has no registered type, or whose payload gives a null
		// conversion, are dropped here.
		if( !this.CheckTypeAndOutputStatus(i_DesirializedPB, i_CommandNo, EWebSockType.Request) )
		{
			return;
		}

		// Session and auth errors go to the title and never reach callbacks, whatever
		// ErrorHandleMode is.
		if( this.IsSessionError(i_CommandNo) )
		{
			// セッションが切れているのでタイトルに戻る.
			if( AGameInfo.Current.IsValid() )
			{
				AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.NetworkError);
			}
			return;
		}
		if( this.IsAuthDisableError(i_CommandNo) )
		{
			// 認証が無効なのでタイトルに戻る.
			if( AGameInfo.Current.IsValid() )
			{
				AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.NetworkAuthDisable);
			}
			return;
		}

		switch(i_CommandNo)
		{
		// Readiness is set before the callbacks run, so a game start or register callback already
		// sees ConnectedAndReady and the new player ID.
		case (uint)WebSocketRespCommandID.GAME_START:
			{
				PBGameStartResp desirializedPB = i_DesirializedPB as PBGameStartResp;
				// Any other status leaves the channel not ready, so Send keeps queuing.
				if( desirializedPB.status == PBGameStartResp.Status.NORMAL )
				{
					this.SetReqConnectionReady(desirializedPB.PlayerId, desirializedPB.Name);
				}
			} break;

		case (uint)WebSocketRespCommandID.PLAYER_REGISTER:
			{
				PBPlayerRegisterResp desirializedPB = i_DesirializedPB as PBPlayerRegisterResp;
				if( desirializedPB.status == PBPlayerRegisterResp.Status.SUCCESS )
				{
					this.SetReqConnectionReady(desirializedPB.PlayerId, desirializedPB.Name);
				}
			} break;
		}

		this.ProcessCallbackRequest(m_dicCallbackRequest, i_CommandNo, i_DesirializedPB);
	}

	/// <summary>
	/// Polling応答を受信時の処理.
	/// </summary>
	private void ReceivePollingResponse(uint i_CommandNo, object i_DesirializedPB)
	{
		// Same checks as ReceiveRequestResponse, but polling responses never change connection
		// state.
		if( !this.CheckTypeAndOutputStatus(i_DesirializedPB, i_CommandNo, EWebSockType.Polling) )
		{
			return;
		}

		if( this.IsSessionError(i_CommandNo) )
		{
			// セッションが切れているのでタイトルに戻る.
			if( AGameInfo.Current.IsValid() )
			{
				AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.NetworkError);
			}
			return;
		}
		if( this.IsAuthDisableError(i_CommandNo) )
		{
			// 認証が無効なのでタイトルに戻る.
			if( AGameInfo.Current.IsValid() )
			{
				AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.NetworkAuthDisable);
			}
			return;
		}

		// Pollingの場合、ここで各PollingIDに対する処理を書いていく.
		this.ProcessCallbackPolling(this.m_dicCallbackPolling, i_CommandNo, i_DesirializedPB);
	}

	/// <summary>
	/// 応答の処理（Request）.
	/// </summary>
	private void ProcessCallbackRequest(Dictionary<uint, List<CCallback>> i_DicCallback, uint i_CommandNo, object i_DesirializedPB)
	{
		// エラーチェック. 共通のエラー形式が存在せず、クライアント呼び出し先は結果チェックを独自に書いており、
		// エラーチェックしてコールバックへ処理を渡す(そちらに任せるのは可能だが意識に依存するのをなくしたいので).
		EWebSockResult wsSockResult = EWebSockResult.Success;
		// The callback key is normally the response command number; a server error carries the
		// request number instead.
		uint keyRespCmdNo = i_CommandNo;
		if( this.IsServerError(i_CommandNo) )
		{
			// エラー要求コマンド番号から応答コマンド番号を作って、そのコールバックを参照する.
			var errorOnServer = i_DesirializedPB as PBErrorOnServer;
			// Request callbacks are stored under the response number, taken to be the request
			// number plus one; an error for request 100 completes the callback waiting on 101.
			keyRespCmdNo = (uint)errorOnServer.RequestedCommandNo + 1;
			wsSockResult = EWebSockResult.Error;
		}

		// 以下通信エラーなどは外部からのハンドラを実行させない.
		if( wsSockResult == EWebSockResult.Error && this.ErrorHandleMode == EErrorHandleMode.ResetToTitle )
		{
			// タイトルに遷移.
			if( AGameInfo.Current.CheckValid() )
			{
				// In ResetToTitle mode the callback is not called here and its entry stays in the
				// dictionary.
				AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.NetworkError);
			}
			return;
		}
		// メンテナンスエラー.
		if( wsSockResult == EWebSockResult.Maintenance && this.ErrorHandleMode == EErrorHandleMode.ResetToTitle )
		{
			// タイトルに遷移.
			if( AGameInfo.Current.CheckValid() )
			{
				AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.NetworkMaintenance);
			}
			return;
		}

		// コールバックする.
		List<CCallback> callbackList;
		// No entry means the request was sent without a callback.
		if( i_DicCallback.TryGetValue(keyRespCmdNo, out callbackList) == false )
		{
			// 応答待ちなしで送信することがあるのでスルー.
			return;
		}

		if( callbackList.CheckNull() || callbackList.Count == 0 )
		{
			i_DicCallback.Remove(keyRespCmdNo);
			return;
		}

		// Only the oldest callback for this command is answered. If its owner or action is gone,
		// it is still removed, so the next response goes to the next waiter.
		if (callbackList[0].m_Object.IsValid() && callbackList[0].m_Action.IsValid())
		{
			callbackList[0].m_Action(wsSockResult, i_DesirializedPB);
		}

		// 先頭を削除し、空になったらリストは消す.
		callbackList.RemoveAt(0);
		if( callbackList.Count == 0 )
		{
			callbackList = null;
			i_DicCallback.Remove(keyRespCmdNo);
		}
	}

	/// <summary>
	/// 応答の処理（Polling).
	/// </summary>
	private void ProcessCallbackPolling(Dictionary<uint, List<CCallback>> i_DicCallback, uint i_CommandNo, object i_DesirializedPB)
	{
		// エラーチェック. 共通のエラー形式が存在せず、クライアント呼び出し先は結果チェックを独自に書いており、
		// エラーチェックしてコールバックへ処理を渡す(そちらに任せるのは可能だが意識に依存するのをなくしたいので).
		EWebSockResult wsSockResult = EWebSockResult.Success;
		uint keyRespCmdNo = i_CommandNo;
		if( this.IsServerError(i_CommandNo) )
		{
			// エラーの場合は要求コマンド番号からコールバックを探す.
			var errorOnServer = i_DesirializedPB as PBErrorOnServer;
			// Unlike requests, polling callbacks are looked up by the request number itself, with
			// no +1.
			keyRespCmdNo = (uint)errorOnServer.RequestedCommandNo;
			wsSockResult = EWebSockResult.Error;
		}

		// 以下通信エラーなどは外部からのハンドラを実行させない.
		if( wsSockResult == EWebSockResult.Error && this.ErrorHandleMode == EErrorHandleMode.ResetToTitle )
		{
			// タイトルに遷移.
			if( AGameInfo.Current.CheckValid() )
			{
				AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.NetworkError);
			}
			return;
		}
		// メンテナンスエラー.
		if( wsSockResult == EWebSockResult.Maintenance && this.ErrorHandleMode == EErrorHandleMode.ResetToTitle )
		{
			// タイトルに遷移.
			if( AGameInfo.Current.CheckValid() )
			{
				AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.NetworkMaintenance);
			}
			return;
		}

		// コールバックする.
		List<CCallback> callbackList;
		if( i_DicCallback.TryGetValue(keyRespCmdNo, out callbackList) == false )
		{
			return;
		}

		if( callbackList.CheckNull() || callbackList.Count == 0 )
		{
			i_DicCallback.Remove(keyRespCmdNo);
			return;
		}

		// Every live polling callback is called for each message and stays registered. Only
		// entries whose owner or action is gone are removed, scanning backwards so removals keep
		// the indexes valid.
		for(int i = callbackList.Count - 1; i >= 0; --i)
		{
			if( callbackList[i].m_Object.IsValid() && callbackList[i].m_Action.IsValid() )
			{
				callbackList[i].m_Action(wsSockResult, i_DesirializedPB);
			}
			else
			{
				callbackList.RemoveAt(i);
			}
		}

		// 空になったらリストは消す.
		if( callbackList.Count == 0 )
		{
			callbackList = null;
			i_DicCallback.Remove(keyRespCmdNo);
		}
	}

	/// <summary>
	/// 型チェック.
	/// </summary>
	private bool CheckTypeAndOutputStatus(object i_DesirializedPB, uint i_CommandNo, EWebSockType i_SockType)
	{
		System.Type type;
		// Looks up the type registered for the command number.
		if( !CProtoBufUtility.GetType(i_CommandNo, out type) )
		{
			return false;
		}

		// A null payload gives a null result, and the response is then dropped.
		object tmp = System.Convert.ChangeType(i_DesirializedPB, type);
		if( tmp.CheckNull() )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 終了時処理.
	/// </summary>
	public void Shutdown()
	{
		// Disconnecting first disposes the request socket; the states are then forced to
		// Disconnected instead of waiting for the close event.
		this.Disconnect(EWebSockSelect.Both, true);

		m_RequestState = EConnectionState.Disconnected;
		m_PollingState = EConnectionState.Disconnected;

		m_PlayerID = InvalidPlayerID;

		m_IncomingMsgRequest.Clear();
		m_IncomingMsgPolling.Clear();

		m_dicCallbackRequest.Clear();
		m_dicCallbackPolling.Clear();

		m_RetrySendList.Clear();

		// コルーチンハンドル.
		m_CheckCallbackTimeoutCoroutine = null;
		// Only the handles are cleared, so the next Send or RegisterCallback starts fresh
		// coroutines.
		m_ConnectCoroutine = null;

		// コールバック.
		m_cbOnGameStart.Reset();

		// インジケータ.
		m_ConnectIndicator = 0;
	}

	/// <summary>
	/// ログ出力への接頭語取得.
	/// </summary>
	public static string GetPrefix(EWebSockType i_SockType)
	{
		// Any other socket type gives an empty prefix.
		string prefix = string.Empty;
		switch(i_SockType)
		{
		case EWebSockType.Request: prefix = PREFIX_REQUEST; break;
		case EWebSockType.Polling: prefix = PREFIX_POLLING; break;
		}

		return prefix;
	}

	/// <summary>
	/// 情報出力.
	/// </summary>
	[System.Diagnostics.Conditional("TALLERIA_DEBUG")]
	public static void Log(object i_Msg)
	{
		// The Conditional attribute removes calls to these log methods from builds without
		// TALLERIA_DEBUG; the body returns early once the app has quit.
		if( CDebugManager.IsAppQuitted )
		{
			return;
		}
	}
	/// <summary>
	/// Overload taking a socket type, compiled out the same way.
	/// </summary>
	[System.Diagnostics.Conditional("TALLERIA_DEBUG")]
	public static void Log(EWebSockType i_SockType, object i_Msg)
	{
		if( CDebugManager.IsAppQuitted )
		{
			return;
		}
	}
	
	/// <summary>
	/// エラー情報出力.
	/// </summary>
	[System.Diagnostics.Conditional("TALLERIA_DEBUG")]
	public static void LogError(object i_Msg)
	{
		if( CDebugManager.IsAppQuitted )
		{
			return;
		}
	}
	/// <summary>
	/// Overload taking a socket type, compiled out the same way.
	/// </summary>
	[System.Diagnostics.Conditional("TALLERIA_DEBUG")]
	public static void LogError(EWebSockType i_SockType, object i_Msg)
	{
		if( CDebugManager.IsAppQuitted )
		{
			return;
		}
	}
	
	/// <summary>
	/// 警告情報出力.
	/// </summary>
	[System.Diagnostics.Conditional("TALLERIA_DEBUG")]
	public static void LogWarning(object i_Msg)
	{
		if( CDebugManager.IsAppQuitted )
		{
			return;
		}
	}
	/// <summary>
	/// Overload taking a socket type, compiled out the same way.
	/// </summary>
	[System.Diagnostics.Conditional("TALLERIA_DEBUG")]
	public static void LogWarning(EWebSockType i_SockType, object i_Msg)
	{
		if( CDebugManager.IsAppQuitted )
		{
			return;
		}
	}

	/// <summary>
	/// DLLスレッド(WebSock内部)の出力.
	/// </summary>
	[System.Diagnostics.Conditional("TALLERIA_DEBUG")]
	private void LogDLL(object i_Msg, ELogDLLType i_Type)
	{
		if( CDebugManager.IsAppQuitted )
		{
			return;
		}

		// Prints only when the message's type bit is set in m_DbgLogDLL. With m_DbgLogDLL at 3
		// (State and Data), an Err message (4) gives 4 & 3 = 0 and is skipped.
		if( ((byte)i_Type & m_DbgLogDLL) == 0 )
		{
			return;
		}

		Debug.Log(CDebugManager.GetTimestamp() + "[WebSockDLL] " + i_Msg);
	}
	[System.Diagnostics.Conditional("TALLERIA_DEBUG")]
	private void LogDLL(EWebSockType i_SockType, object i_Msg, ELogDLLType i_Type)
	{
		// 引数を合わせるためだけの定義なので実体は存在しない.
	}

	/// <summary>
	/// 文字列からDLLのログ型取得(Debug).
	/// </summary>
	private bool GetLogDLLType(string i_Str, out ELogDLLType o_Type)
	{
		// Compares enum names case-insensitively by upper-casing both sides, so "err" and "ERR"
		// both give Err; unknown text gives NONE and false.
		foreach(ELogDLLType logType in System.Enum.GetValues(typeof(ELogDLLType)))
		{
			if( logType.ToString().ToUpper() == i_Str.ToUpper() )
			{
				o_Type = logType;
				return true;
			}
		}

		o_Type = ELogDLLType.NONE;
		return false;
	}

	//--------------------------------------------------------------
	// 各種デバッグ用処理：ここから.
	//--------------------------------------------------------------
	/// <summary>
	/// 情報出力: pbsバイト列からデバッグ表示.
	/// </summary>
	[System.Diagnostics.Conditional("TALLERIA_DEBUG")]
	private void LogPBBytes(EWebSockType i_SockType, byte[] i_pbData, string i_Prefix = "")
	{
		if( i_pbData.IsNull() )
		{
			return;
		}

		uint cmdNo;
		object desirializedObj;
		string outputStr = null;
		if( CProtoBufUtility.ReadBytes(i_pbData, out cmdNo, out desirializedObj) )
		{
			// コマンド単位での出力指定にヒットしてるなら捨てる
			if( m_DbgOmitLogCmdNo.Contains(cmdNo) )
			{
				// Commands toggled into the omit list with the DISLOG subcommand are skipped.
				return;
			}
			outputStr = i_Prefix + " " + cmdNo + " " + CProtoBufUtility.GetNameDesc(desirializedObj) + "\n";
		}
	}

	/// <summary>
	/// デバッグ用：コマンドの設定.
	/// </summary>
	private void SetupDebugCommand()
	{
		// Adds the ws command, then removes each name from the debug manager before adding it, so
		// an already registered name is replaced rather than duplicated.
		if( m_DbgCmds.CheckNull() ) return;

		m_DbgCmds.Add("ws", DebugCommand_WS);

		foreach( var dbgCmdPair in m_DbgCmds )
		{
			CMonoSingleton<CDebugManager>.Instance.RemoveDebugCommand(dbgCmdPair.Key);
			CMonoSingleton<CDebugManager>.Instance.AddDebugCommand(dbgCmdPair.Key, dbgCmdPair.Value);
		}
	}

	/// <summary>
	/// デバッグ用：コマンドの削除.
	/// </summary>
	private void RemoveDebugCommand()
	{
		if( m_DbgCmds.IsNull() ) return;
		if( CDebugManager.IsAppQuitted ) return;

		foreach( var dbgCmdPair in m_DbgCmds )
		{
			CDebugManager.Instance.RemoveDebugCommand(dbgCmdPair.Key);
		}
	}

	/// <summary>
	/// デバッグ用：コマンド入力.
	/// </summary>
	public void DebugCommand_WS
	(
		List<string> i_Args
	)
	{
		// i_Args[1] is the subcommand, matched case-insensitively; subcommands that need a value
		// read it from i_Args[2] and do nothing when it is missing or negative.
		if( i_Args.Count < 2 ) return;

		var param1 = i_Args[1].ToUpper();
		switch( param1 )
		{
		case "STATE":		// 通信状態出力切替.
			m_bDbgShowState = !m_bDbgShowState;
			break;
		case "INDICATOR":
		case "IND":		// 通信インジケータ表示切替.
			m_bDbgShowIndicator = !m_bDbgShowIndicator;
			break;
		case "CONNECT":
		case "CON":		// 通信系統接続.
			Connect(EWebSockSelect.Both);
			break;
		case "DISCONNECT":
		case "DISCON":	// 通信系統切断.
			Disconnect(EWebSockSelect.Both);
			break;
		case "UIID":	// UIIDのみ変更設定.
		{
			if( i_Args.Count < 3 ) return;
			
			// Only stores the value in m_DbgUIID.
			m_DbgUIID = i_Args[2];
		} break;
		case "PID":		// プレイヤーID取得.
		case "PLAYERID":
		{
			var playerID = "-1";
			if( CMonoSingleton<CSaveDataManager>.Instance != null && CMonoSingleton<CSaveDataManager>.Instance.UserData != null )
			{
				playerID = CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId.ToString();
			}
		} break;
		case "DS":		// ゲーム開始.
		{
			int ruleId, storyId;
			CMonoSingleton<CSystemManager>.Instance.GameConfig.GetCurrentGameRuleAndStoryID(out ruleId, out storyId);
			// 引数でRuleIDの指定があった場合.
			if( i_Args.Count >= 3 )
			{
				// Rule and story IDs start from the current game config and are overridden by the
				// third and fourth arguments when given.
				ruleId = i_Args[2].ToInt(ruleId);
			}
			// 引数でStoryIDの指定があった場合.
			if( i_Args.Count >= 4 )
			{
				storyId = i_Args[3].ToInt(storyId);
			}
			if( ruleId == 0 )
			{
				// A rule ID of zero is replaced by a fixed rule ID before the launch request is
				// sent.
				ruleId = 100000001;
			}
			
			// ConnectionStep
			this.Send(PBDedicatedServer.CreateData_Launch(ruleId, storyId, EMultiPlayMode.Unknown), null, null, EWebSockSelect.Request);
		} break;
		case "LOGSCR":		// スクリーンへのログ出力切替.
		case "LOGSCREEN":
		{
			m_bDbgLogScreen = !m_bDbgLogScreen;
		} break;
		case "LOGDLL":		// .NETのスレッドログ出力切替設定.
		{
			// With no option, every log type is toggled. m_DbgLogDLL is XORed, so starting from 0,
			// "LOGDLL" gives 7 and a following "LOGDLL err" gives 7 ^ 4 = 3.
			ELogDLLType eDlgLogType = ELogDLLType.ALL;
			if( i_Args.Count >= 3 )
			{
				// オプション指定があったらオプションだけしか出さない.
				if( !GetLogDLLType(i_Args[2], out eDlgLogType) ) return;
			}
			// (is|or)対象を変更する.
			m_DbgLogDLL ^= (byte)eDlgLogType;
		} break;
		case "DISLOG":		// 出力対象にしないコマンドのログを設定.
		{
			if( i_Args.Count < 3 ) return;
			uint targetCmd = (uint)i_Args[2].ToInt(0);
			// Repeating DISLOG with the same number toggles the command back on for logging.
			if( m_DbgOmitLogCmdNo.Contains(targetCmd) )
			{
				m_DbgOmitLogCmdNo.Remove(targetCmd);
			}
			else
			{
				m_DbgOmitLogCmdNo.Add(targetCmd);
			}
		} break;
		case "SHOP":
		case "SGKZ":
			break;
		case "PINFO":
		case "PLAYERINFO":	// プレイヤー情報.
		{
			// Defaults to the player's own ID; a negative ID, such as the -1 held while no player
			// ID is set, sends nothing.
			long playerID = m_PlayerID;
			// 指定があったら上書き.
			if( i_Args.Count >= 3 )
			{
				playerID = i_Args[2].ToLong(m_PlayerID);
			}
			if( playerID < 0 ) return;

			var pbd = new PBPlayerInfo();
			pbd.PlayerId = playerID;
			this.Send(pbd, null, null, EWebSockSelect.Request);
		} break;
		case "CINFO":
		case "CHARAINFO":	// キャラ情報.
		{
			var pbd = new PBCharacterInfo();
			pbd.CharacterIds = new List<int>();
			this.Send(pbd, null, null, EWebSockSelect.Request);
		} break;
		case "SEND":		// 任意のコマンド送信.
		{
			int cmdNo = -1;
			if( i_Args.Count >= 3 )
			{
				cmdNo = i_Args[2].ToInt(-1);
			}
			if( cmdNo < 0 ) return;

			System.Type type;
			if( !CProtoBufUtility.GetType((uint)cmdNo, out type) )
			{
				return;
			}

			// Sends a default-constructed message of the type registered for the command number.
			var instance = System.Activator.CreateInstance(type) as PBBase;
			this.Send(instance, null, null, EWebSockSelect.Request);
		} break;
		case "TIMEOUT":		// タイムアウト時の動作を設定.
		{
			int intTimeoutMode = -1;
			if( i_Args.Count >= 3 )
			{
				intTimeoutMode = i_Args[2].ToInt(-1);
			}
			if( intTimeoutMode < 0 ) return;
			// Any non-negative number is cast straight to the enum.
			this.TimeoutHandleMode = (ETimeoutHandleMode)intTimeoutMode;
		} break;
		case "ERROR":		// エラー受信時の動作を設定.
		{
			int intErrorMode = -1;
			if( i_Args.Count >= 3 )
			{
				intErrorMode = i_Args[2].ToInt(-1);
			}
			if( intErrorMode < 0 ) return;
			// Same cast, applied to the error handling mode.
			this.ErrorHandleMode = (EErrorHandleMode)intErrorMode;
		} break;
		default:
			break;
		}
	}

	//--------------------------------------------------------------
	// 各種デバッグ用処理：ここまで.
	//--------------------------------------------------------------

	/************************************
		private privates.
	*************************************/

	/// <summary>
	/// 通信状態.
	/// </summary>
	public enum EConnectionState
	{
		/// <summary>
		/// The values run from torn down to fully usable; OnDisconnectDLL and OnConnectDLL mark
		/// socket-thread events that Update has not yet handled.
		/// </summary>
		Disconnecting = 0,
		OnDisconnectDLL,
		Disconnected,
		Connecting,
		OnConnectDLL,
		Connected,
		ConnectedAndReady,
	}


	/// <summary>
	/// コールバック情報.
	/// </summary>
	private class CCallback
	{
		/// <summary>
		/// Owner and action must both pass IsValid before the action is called; an entry whose
		/// owner fails the check is skipped without being unregistered.
		/// </summary>
		public object m_Object = null;
		public UnityAction<EWebSockResult, object> m_Action = null;

		/// <summary>
		/// Start of the current wait. CheckCallbackTimeout compares it with Timeout and moves it
		/// forward on a retry.
		/// </summary>
		public System.DateTime m_RequestTime = System.DateTime.Now;

		/// <summary>
		/// Bytes resent when a timeout triggers a retry; null for polling callbacks.
		/// </summary>
		public byte[] m_SendData = null;
		/// <summary>
		/// Counts timeout retries; the fourth timeout of an entry aborts to the title.
		/// </summary>
		public int m_RetryCount = 0;

		// コンストラクタ
		public CCallback(object i_Obj, UnityAction<EWebSockResult, object> i_Action, byte[] i_SendData)
		{
			m_Object = i_Obj;
			m_Action = i_Action;
			m_RequestTime = System.DateTime.Now;

			m_SendData = i_SendData;
			m_RetryCount = 0;
		}

		/// <summary>
		/// An empty callback, as m_cbOnGameStart holds before Connect stores one.
		/// </summary>
		public CCallback()
		{
			this.Reset();
		}

		public void Reset()
		{
			m_Object = null;
			m_Action = null;
			// MinValue marks an empty entry with no running wait.
			m_RequestTime = System.DateTime.MinValue;

			m_SendData = null;
			m_RetryCount = 0;
		}
	}

	/// <summary>
	/// リトライ時に情報残しておくクラスか.
	/// </summary>
	private class CRetrySend
	{
		/// <summary>
		/// A queued send that ConnectCoroutine replays to the stored channel once the connection is
		/// ready again.
		/// </summary>
		public byte[] m_SendData = null;
		public EWebSockSelect m_SocketSelect = EWebSockSelect.Request;

		public CRetrySend(byte[] i_SendData, EWebSockSelect i_SockSelect)
		{
			m_SendData = i_SendData;
			m_SocketSelect = i_SockSelect;
		}
	}

	/// <summary>
	/// Debug.Log系の出力を設定するenum.
	/// </summary>
	[System.Flags]
	private enum ELogDLLType : byte
	{
		/// <summary>
		/// Bit flags that LogDLL masks against m_DbgLogDLL.
		/// </summary>
		NONE		= 0,
		State		= 1 << 0,
		Data		= 1 << 1,
		Err			= 1 << 2,
		/// <summary>
		/// (1 &lt;&lt; 3) - 1 = 7, all three bits: State | Data | Err.
		/// </summary>
		ALL			= (1 << 3) - 1,
	}

	/// <summary>
	/// ディスパッチJSON解釈用.
	/// </summary>
	[System.Serializable]
	public class DispatchJson 
	{
		/// <summary>
		/// JsonUtility fills public fields by name, so these names must match the keys in the
		/// dispatch reply.
		/// </summary>
		public string webSocketHostDomain;
		public string assetBundle;
	}
}
