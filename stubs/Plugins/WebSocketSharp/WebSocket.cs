// Stand-in for websocket-sharp (WebSocketSharp): a client over System.Net.WebSockets.ClientWebSocket; events are raised from a background receive loop
using System;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace WebSocketSharp
{
	public enum WebSocketState : ushort { Connecting, Open, Closing, Closed }

	public enum CloseStatusCode : ushort { Normal = 1000, Away = 1001, Abnormal = 1006 }

	public class MessageEventArgs : EventArgs
	{
		internal MessageEventArgs(bool i_bBinary, byte[] i_Data) { IsBinary = i_bBinary; RawData = i_Data; }
		public bool IsBinary { get; }
		public byte[] RawData { get; }
	}

	public class CloseEventArgs : EventArgs
	{
		internal CloseEventArgs(ushort i_Code, string i_Reason, bool i_bClean) { Code = i_Code; Reason = i_Reason; WasClean = i_bClean; }
		public ushort Code { get; }
		public string Reason { get; }
		public bool WasClean { get; }
	}

	public class ErrorEventArgs : EventArgs
	{
		internal ErrorEventArgs(string i_Message, Exception i_Exception) { Message = i_Message; Exception = i_Exception; }
		public string Message { get; }
		public Exception Exception { get; }
	}

	public class WebSocket : IDisposable
	{
		private readonly Uri m_Url;
		private readonly ClientWebSocket m_Socket = new ClientWebSocket();
		private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		private Task m_SendChain = Task.CompletedTask;
		private Task m_Loop = Task.CompletedTask;
		private int m_Closed;
		private volatile WebSocketState m_State = WebSocketState.Connecting;

		public event EventHandler OnOpen;
		public event EventHandler<MessageEventArgs> OnMessage;
		public event EventHandler<CloseEventArgs> OnClose;
		public event EventHandler<ErrorEventArgs> OnError;

		public WebSocket(string url) { m_Url = new Uri(url); }

		public WebSocketState ReadyState { get { return m_State; } }

		// the package pings; here the socket's own state answers
		public bool IsAlive { get { return m_State == WebSocketState.Open && m_Socket.State == System.Net.WebSockets.WebSocketState.Open; } }

		public void ConnectAsync()
		{
			m_Loop = Task.Run(Run);
		}

		public void SendAsync(byte[] data, Action<bool> completed)
		{
			if (m_State != WebSocketState.Open)
			{
				Error("The current state of the connection is not Open.", null);
				return;
			}
			lock (m_Cancel)
			{
				m_SendChain = m_SendChain.ContinueWith(async _ =>
				{
					bool ok = false;
					try { await m_Socket.SendAsync(data, WebSocketMessageType.Binary, true, m_Cancel.Token); ok = true; }
					catch (Exception e) { Error("An error has occurred during a send.", e); }
					completed?.Invoke(ok);
				}).Unwrap();
			}
		}

		public void CloseAsync(CloseStatusCode code)
		{
			Task.Run(() => Close(code));
		}

		void IDisposable.Dispose()
		{
			Close(CloseStatusCode.Away);
		}

		private void Close(CloseStatusCode i_Code)
		{
			if (m_State == WebSocketState.Open)
			{
				m_State = WebSocketState.Closing;
				try { m_Socket.CloseOutputAsync((WebSocketCloseStatus)i_Code, string.Empty, CancellationToken.None).Wait(1000); }
				catch (Exception) { }
				m_Loop.Wait(1000);
			}
			m_Cancel.Cancel();
			m_Socket.Abort();
			// The close frame is sent, but the peer's answer is awaited for only about a second
			// through the receive loop. If that loop has not raised OnClose by then, it is raised
			// here with WasClean false, where websocket-sharp reports a finished closing handshake
			// as clean.
			Closed((ushort)i_Code, string.Empty, false);
		}

		private async Task Run()
		{
			try { await m_Socket.ConnectAsync(m_Url, m_Cancel.Token); }
			catch (Exception e)
			{
				if (!m_Cancel.IsCancellationRequested)
				{
					Error("An error has occurred in connecting.", e);
				}
				Closed((ushort)CloseStatusCode.Abnormal, string.Empty, false);
				return;
			}
			m_State = WebSocketState.Open;
			OnOpen?.Invoke(this, EventArgs.Empty);

			var buffer = new byte[8192];
			var message = new MemoryStream();
			try
			{
				while (true)
				{
					var r = await m_Socket.ReceiveAsync(buffer, m_Cancel.Token);
					if (r.MessageType == WebSocketMessageType.Close)
					{
						if (m_Socket.State == System.Net.WebSockets.WebSocketState.CloseReceived)
						{
							await m_Socket.CloseOutputAsync(r.CloseStatus ?? WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
						}
						Closed((ushort)(r.CloseStatus ?? WebSocketCloseStatus.Empty), r.CloseStatusDescription, true);
						return;
					}
					message.Write(buffer, 0, r.Count);
					if (r.EndOfMessage)
					{
						var e = new MessageEventArgs(r.MessageType == WebSocketMessageType.Binary, message.ToArray());
						message.SetLength(0);
						OnMessage?.Invoke(this, e);
					}
				}
			}
			catch (Exception e)
			{
				if (m_Closed == 0 && !m_Cancel.IsCancellationRequested)
				{
					Error("An exception has occurred while receiving.", e);
				}
				Closed((ushort)CloseStatusCode.Abnormal, string.Empty, false);
			}
		}

		private void Error(string i_Message, Exception i_Exception)
		{
			OnError?.Invoke(this, new ErrorEventArgs(i_Message, i_Exception));
		}

		// OnClose is raised once, whoever ends the connection
		private void Closed(ushort i_Code, string i_Reason, bool i_bClean)
		{
			if (Interlocked.Exchange(ref m_Closed, 1) != 0)
			{
				return;
			}
			m_State = WebSocketState.Closed;
			OnClose?.Invoke(this, new CloseEventArgs(i_Code, i_Reason, i_bClean));
		}
	}
}
