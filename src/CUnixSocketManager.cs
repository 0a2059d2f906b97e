/*
 * Talks to a local server over a Unix domain stream socket whose path is built from the configured
 * socket name, so "game" becomes "/tmp/game.sock". Connect and Disconnect own m_Socket, and every
 * disconnect also clears m_bWaitResponse. RecvRespCoroutine polls once per frame until data
 * arrives or TIMEOUT passes. It then decodes one message as a leading int command number plus a
 * body deserialized by the type registered for that number. For the player-info response, it
 * applies weapon degradation results to the player and to bots tied to that player. After
 * disconnecting it dispatches and removes the first queued send request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

using Mono.Unix;
using Pb;
using UnityEngine;

// Unixドメインソケットを提供する.
public class CUnixSocketManager : CMonoSingleton<CUnixSocketManager> {
	public    const float  TIMEOUT   = 10.0f;             // 通信待ち時間.
	const     string       SOCK_FILE_PATH  = "/tmp/";     // ソケットファイルがあるパス.
	const     string       SOCK_FILE_EXT   = ".sock";     // ソケットファイルの拡張子.
	/// <summary>
	/// Each poll reads at most this many bytes into a newly allocated buffer.
	/// </summary>
	const     int          RCV_BUF_SIZE    = 2048;        // 受信バッファサイズ.
	/// <summary>
	/// Width of the leading command number read with BitConverter.ToInt32; the body starts right
	/// after it.
	/// </summary>
	const     int          HEADER_SIZE     = 4;           // 受信データのヘッダサイズ.
	Socket        m_Socket       = null;     // ソケット.
	bool          m_bWaitResponse= false;    // サーバからのレスポンス待ち.
	private List<CSendQue> m_SendQue = new List<CSendQue>();

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public CUnixSocketManager() {
	}

	/// <summary>
	/// サーバからのレスポンス待ちです.
	/// </summary>
	public bool WaitResponse {
		get {
			return m_bWaitResponse;
		}
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override void OnInitialize() {
		// ソケットのログを表示.
		CMonoSingleton<CDebugManager>.Instance.ExecDebugCommand("LogON UnixSock");
	}

	/// <summary>
	/// 終了.
	/// </summary>
	protected override void OnFinalize() {
		// Only a socket that is both valid and connected is shut down when the singleton
		// finalizes.
		if (m_Socket.IsValid() && m_Socket.Connected) {
			// 切断している.
			Disconnect();
		}
	}

	/// <summary>
	/// ソケットへ接続.
	/// </summary>
	private bool Connect() {
		// A missing config, missing server settings or an empty socket name returns false before
		// any socket is created.
		if (CMonoSingleton<CSystemManager>.Instance.GameConfig.CheckNull() ||
			CMonoSingleton<CSystemManager>.Instance.GameConfig.m_ServerSettings.CheckNull() ||
			string.IsNullOrEmpty(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_ServerSettings.unixSocketName)) {
			return false;
		}

		// ソケットファイル名.
		string sockName = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_ServerSettings.unixSocketName;

		// Mono.Unix.UnixEndPointを作成.
		EndPoint ep = new UnixEndPoint(SOCK_FILE_PATH + sockName + SOCK_FILE_EXT);
  
		// ソケットを作成.
		// アドレスファミリ:AddressFamily.Unix
		// ソケットタイプ＝SocketType.Stream
		// プロトコル＝ProtocolType.Unspecified
		m_Socket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);

		if (m_Socket.CheckNull()) {
			return false;
		}

		// 接続.
		m_Socket.Connect(ep);

		// Reaching this point means Connect did not throw, because a failed connection raises a
		// SocketException to the caller rather than returning false.
		return true;
	}

	/// <summary>
	/// 切断.
	/// </summary>
	private void Disconnect() {
		// Shutdown ends both directions before Close, and nulling the field lets OnFinalize and
		// the coroutine treat the socket as gone.
		if (m_Socket.IsValid()) {
			m_Socket.Shutdown(SocketShutdown.Both);
			m_Socket.Close();
			m_Socket = null;
		}

		m_bWaitResponse = false;
	}

	/// <summary>
	/// バトルの状態を送信します.
	/// </summary>
	public bool BatchSendRoomState(PBUSRoomInfo.Status i_Status) {
		return this.BatchSend(600000, CMonoSingleton<CNetworkManager>.Instance.CreateRoomInfo(i_Status));
	}

	/// <summary>
	/// バッチ送信(受信)が必要なメッセージを送ります.
	/// </summary>
	public bool BatchSend(UInt32 i_CmdNo, PBBase i_SendObj) {
		return true;
	}

	/// <summary>
	/// サーバからのレスポンスを受信.
	/// </summary>
	private System.Collections.IEnumerator RecvRespCoroutine() {
		// Without a connected socket there is nothing to wait for, so the waiting flag is cleared
		// and the coroutine ends at once.
		if (m_Socket.CheckNull() || !m_Socket.Connected) {
			m_bWaitResponse = false;
			yield break;
		}

		while (true) {
			//--- ソケットからデータを取り出す ---
			byte[] recvbuf = new byte[RCV_BUF_SIZE];
			int recvSize = 0;
			float startTime = Time.time;
			bool bTimeout = false;
			while (true) {
				// Poll with a zero timeout does not block the frame, and Receive runs only when
				// the socket reports readable. A closed peer reads as 0 and is handled like no
				// data until TIMEOUT.
				recvSize = m_Socket.Poll(0, SelectMode.SelectRead) ? m_Socket.Receive(recvbuf) : 0;
				if (recvSize > 0) {
					//--- データ受信 ---
					break;
				}

				// Time.time is scaled game time sampled per frame, so with TIMEOUT 10 the wait
				// ends on the first frame more than 10 seconds after startTime.
				bTimeout = (Time.time - startTime) > TIMEOUT;
				if (bTimeout) {
					//--- 時間内にデータの受信ができない ---
					break;
				}
				// Yielding null resumes on the next frame, which spreads the polling across
				// frames.
				yield return null;
			}

			if (bTimeout) {
				//--- 切断 ---
				break;
			}

			//--- ソケットの処理を解析 ---
			int bodySize = recvSize - HEADER_SIZE;
			// A read of 4 bytes or fewer carries no body, so the outer loop polls again with a
			// fresh timer. A 100-byte read gives a 96-byte body copied from offset 4.
			if (bodySize > 0) {
				//--- データあり ---

				//--- 返信データを得る ---
				int cmdNo = BitConverter.ToInt32(recvbuf, 0);
				byte[] bodyByte = new byte[bodySize];
				System.Buffer.BlockCopy(recvbuf, 4, bodyByte, 0, bodySize);
				Type cmdType;
				// The command number selects the type to instantiate, and an unknown number ends
				// the loop and falls through to Disconnect.
				if (!CProtoBufUtility.GetType((UInt32)cmdNo, out cmdType)) {
					// コマンド番号からメッセージを取得できない.
					break;
				}

				//--- コマンドクラスを生成 ---
				PBBase cmdInfo = System.Activator.CreateInstance(cmdType) as PBBase;
				if (cmdInfo.CheckNull()) {
					// クラス生成失敗.
					break;
				}

				//--- 受信したクラスからコマンドを得る ---
				object respInfo = cmdInfo.Deserializer(bodyByte);
				if (respInfo.CheckValid() && cmdNo == 600321/* cmd_PLAYERINFO_BATTLE */) {
					// プレイヤー情報更新時の武器使用結果.
					SendWeaponResult((PBUSPlayerInfoResp)respInfo);
				}
				// One decoded message ends the receive loop, whatever its command number.
				break;
			}
		}

		// 切断.
		Disconnect();

		// A queued request is sent only after the socket has been closed, and only one entry is
		// taken per finished receive.
		if( m_SendQue.Count > 0 )
		{
			CSendQue que = m_SendQue[0];
			this.BatchSend( que.m_CmdNo , que.m_pbSend );
			m_SendQue.RemoveAt( 0 );
		}
	}

	/// <summary>
	/// 武器使用結果を送ります.
	/// </summary>
	/// <param name="i_pbResult">バトル終端で返されたプレイヤー情報の更新記録.</param>
	private void SendWeaponResult(PBUSPlayerInfoResp i_pbResult) {
		if (i_pbResult.CheckNull()) {
			// 結果なし.
			return;
		}

		if (i_pbResult.UseWeaponResults.CheckNull()) {
			// 使用武器なし.
			return;
		}

		if (!CMonoSingleton<CNetworkManager>.Instance.IsServer) {
			// サーバーでないので処理しない.
			return;
		}

		long playerId = i_pbResult.PlayerId;
		SUserId userId = CNetworkManager.CreateUserId(playerId);
		// The player's replication info is found through a user ID built from the response's
		// player ID. If it is missing, no bot is processed either.
		var uri = CMonoSingleton<CNetworkManager>.Instance.FindCachedURI(userId, false);
		if( uri.IsNull() )
		{
			return;
		}
		
		SendWeaponResultURI(uri, i_pbResult.UseWeaponResults);
		
		// Each bot whose BotUserDataUserId equals the player's user ID receives the same weapon
		// results.
		CMonoSingleton<CNetworkManager>.Instance.ForEachURI((CUserReplicationInfo bot_uri)=>
		{
			if(bot_uri.CheckNull())
			{
				return true;
			}
			var botUrd = bot_uri.URD;
			if(botUrd.CheckNull())
			{
				return true;
			}
			if( botUrd.BotUserDataUserId != userId )
			{
				return true;
			}

			SendWeaponResultURI(bot_uri, i_pbResult.UseWeaponResults);
			
			return true;
},
			false, true);
	}
	
	private void SendWeaponResultURI(CUserReplicationInfo i_URI, List<PBUSPlayerInfoResp.UseWeaponResult>  i_WeapResultList)
	{		
		//--- 武器劣化 ---
		if (i_URI.CheckNull()) {
			// プレイヤー情報なし.
			return;
		}
		IUserReplicationData _Data = i_URI.URD;
		if (_Data.CheckNull()) {
			// プレイヤー情報なし.
			return;
		}
		IPlayerPawnEquipmentData _Equipment = _Data.EquipmentData;
		if (_Equipment.CheckNull()) {
			// プレイヤー情報なし.
			return;
		}
		// 武器スロット分.
		foreach (CPlayerPawn.EWeaponSlot weaponSlot in System.Enum.GetValues(typeof(CPlayerPawn.EWeaponSlot))) {
			// A slot's default deterioration is its stored value times 100, so 0.25 becomes 25. A
			// matching used weapon overrides it with 100 minus Durability, so durability 70 gives
			// 30.
			long weponId = _Equipment.GetWeaponSlotBlgID((int)weaponSlot);
			float deterioration = _Equipment.GetWeaponSlotDeterioration((int)weaponSlot) * 100.0f;
			bool isBroken = false;
			foreach (PBUSPlayerInfoResp.UseWeaponResult useWeaponResult in i_WeapResultList) {
				if (useWeaponResult.UseWeaponId == weponId) {
					deterioration = 100.0f - useWeaponResult.Durability;
					// Only the first matching result counts, and slots with no match keep isBroken
					// false.
					isBroken = useWeaponResult.UseWeaponStatus == PBUSPlayerInfoResp.UseWeaponStatus.BROKEN_INVARID;
					break;
				}
			}
			i_URI.SetWeaponDegradationData(weaponSlot, deterioration, isBroken, 0.0f/*AtTime*/, 0/*EarnBP*/, 0/*UseG*/);
		}
	}

	/// <summary>
	/// 送信リクエス情報のクラス.
	/// </summary>
	private class CSendQue {
		public UInt32 m_CmdNo;			// 送信コマンド番号.
		public PBBase m_pbSend;			// 送信情報.

		/// <summary>
		///  送信リクエスを登録.
		/// </summary>
		public CSendQue( UInt32 i_CmdNo, PBBase i_pb ) {
			m_CmdNo  = i_CmdNo;
			m_pbSend = i_pb;
		}
	}
}
