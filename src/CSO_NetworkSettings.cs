/*
 * Stores network settings as a ScriptableObject asset: master and dedicated server addresses, the
 * pieces of a WebSocket address (protocol, target, request and polling heads, query body), a check
 * timeout, a sender sleep time, and the asset bundle and sound URLs.
 */
using System;
using UnityEngine;

/// <summary>ネットワーク設定</summary>
[CreateAssetMenu(menuName = "ScriptableObject/NetworkSettings", fileName = "NetworkSettings")]
public class CSO_NetworkSettings : ScriptableObject
{
	/// <summary>サーバーIP</summary>
	public string	MasterServerIP = string.Empty;

	/// <summary>
	/// The port is kept as text, not a number, with "8001" as its default.
	/// </summary>
	public string	MasterServerPort = "8001";

	/// <summary>サーバーIP</summary>
	public string	DedicatedServerIP = string.Empty;

	/// <summary>WebSocket用のターゲット</summary>
	public string WS_Target = "talleria";

	/// <summary>WebSocket用のプロトコル</summary>
	public string WS_URL_Protocol = "ws://";

	/// <summary>WebSocket用のヘッダー  Request</summary>
	public string WS_URL_Head_Request = "/ws/request";

	/// <summary>WebSocket用のヘッダー  Polling</summary>
	public string WS_URL_Head_Polling = "/ws/polling";

	/// <summary>WebSocket用のボディー</summary>
	public string WS_URL_Body = "?X-Atmosphere-tracking-id=0&X-Atmosphere-Framework=2.2.1-jquery&X-Atmosphere-Transport=websocket&X-Atmosphere-TrackMessageSize=true&X-Cache-Date=0&Content-Type=application/octet-stream&X-atmo-protocol=true&X-Atmosphere-Binary=true";

	/// <summary>WebSocketチェック時間</summary>
	public double WS_Timeout = 15;

	/// <summary>送信側がスリープを入れる時間</summary>
	public float WS_RespWaitTime = 0.1f;

	/// <summary>アセットバンドルのURL</summary>
	public string AssetBundleURL = string.Empty;

	/// <summary>サウンドのURL</summary>
	public string SoundURL = string.Empty;

	
}
