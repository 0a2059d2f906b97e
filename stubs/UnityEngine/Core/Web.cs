// Stand-in for the Unity engine: WWW, WWWForm, UnityWebRequest (real HTTP through HttpClient) and AssetBundle (a downloaded manifest opens; other loads fail cleanly)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
	// one HTTP exchange run on the thread pool; the main thread polls it
	internal sealed class HttpJob
	{
		static readonly HttpClient s_client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true }) { Timeout = Timeout.InfiniteTimeSpan };
		internal volatile bool done;
		internal string error;
		internal long code;
		internal long received, length;
		internal Dictionary<string, string> headers = new Dictionary<string, string>();
		readonly CancellationTokenSource m_cts = new CancellationTokenSource();
		internal void Abort() { try { m_cts.Cancel(); } catch (ObjectDisposedException) { } }

		internal HttpJob(string url, string method, byte[] body, string contentType, Dictionary<string, string> reqHeaders, int timeoutSec, Func<byte[], int, bool> onData, Action<long> onLength)
		{
			if (timeoutSec > 0) m_cts.CancelAfter(TimeSpan.FromSeconds(timeoutSec));
			Task.Run(async () =>
			{
				try
				{
					if (url != null && (url.StartsWith("file://") || url.StartsWith("/")))
					{
						var path = url.StartsWith("file://") ? Uri.UnescapeDataString(url.Substring(7)) : url;
						if (!File.Exists(path)) { error = "Cannot connect to destination host"; return; }
						var all = File.ReadAllBytes(path); length = all.Length; onLength?.Invoke(all.Length);
						onData?.Invoke(all, all.Length); received = all.Length; code = 0; return;
					}
					var req = new HttpRequestMessage(new HttpMethod(method ?? "GET"), url);
					if (body != null) { req.Content = new ByteArrayContent(body); if (contentType != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType); }
					if (reqHeaders != null)
						foreach (var h in reqHeaders)
							if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) { req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
					using (var resp = await s_client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, m_cts.Token))
					{
						code = (long)resp.StatusCode;
						foreach (var h in resp.Headers.Concat(resp.Content.Headers)) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						headers["STATUS"] = "HTTP/" + resp.Version + " " + code + " " + resp.ReasonPhrase;
						length = resp.Content.Headers.ContentLength ?? 0;
						if (length > 0) onLength?.Invoke(length);
						using (var st = await resp.Content.ReadAsStreamAsync(m_cts.Token))
						{
							var buf = new byte[64 * 1024]; int n;
							while ((n = await st.ReadAsync(buf, 0, buf.Length, m_cts.Token)) > 0)
							{
								received += n;
								if (onData != null && !onData(buf, n)) { error = "Aborted"; break; }
							}
						}
						if (error == null && code >= 400) error = code + " " + resp.ReasonPhrase;
					}
				}
				catch (OperationCanceledException) { error = timeoutSec > 0 && !m_aborted ? "Request timeout" : "Request aborted"; }
				catch (HttpRequestException e) { error = e.InnerException?.Message ?? e.Message; }
				catch (Exception e) { error = e.Message; }
				finally { done = true; }
			});
		}
		internal bool m_aborted;
	}

	public abstract class DownloadHandler : IDisposable
	{
		internal bool m_done;
		public byte[] data => GetData();
		public string text => GetText();
		protected virtual byte[] GetData() => null;
		protected virtual string GetText() { var d = GetData(); return d == null ? "" : Encoding.UTF8.GetString(d); }
		protected virtual bool ReceiveData(byte[] data, int dataLength) => true;
		protected virtual void ReceiveContentLength(int contentLength) { }
		protected virtual void CompleteContent() { }
		protected virtual float GetProgress() => 0f;
		internal bool Receive(byte[] d, int n) => ReceiveData(d, n);
		internal void Length(long n) => ReceiveContentLength((int)Math.Min(int.MaxValue, n));
		internal void Complete() { m_done = true; CompleteContent(); }
		internal float Progress => GetProgress();
		public virtual void Dispose() { }
	}
	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
		readonly MemoryStream m_ms = new MemoryStream();
		long m_len;
		protected override bool ReceiveData(byte[] d, int n) { lock (m_ms) m_ms.Write(d, 0, n); return true; }
		protected override void ReceiveContentLength(int n) => m_len = n;
		protected override float GetProgress() => m_len > 0 ? (float)m_ms.Length / m_len : 0f;
		protected override byte[] GetData() { lock (m_ms) return m_ms.ToArray(); }
	}
	public class DownloadHandlerScript : DownloadHandler
	{
		readonly byte[] m_buffer;
		public DownloadHandlerScript() { }
		public DownloadHandlerScript(byte[] preallocatedBuffer) { m_buffer = preallocatedBuffer; }
		internal bool Chunked(byte[] d, int n)
		{
			if (m_buffer == null || m_buffer.Length == 0) return ReceiveData(d, n);
			for (int off = 0; off < n; off += m_buffer.Length)
			{
				int c = Math.Min(m_buffer.Length, n - off);
				Buffer.BlockCopy(d, off, m_buffer, 0, c);
				if (!ReceiveData(m_buffer, c)) return false;
			}
			return true;
		}
	}

	public abstract class UploadHandler : IDisposable
	{
		public byte[] data { get; protected set; }
		public string contentType { get; set; }
		public virtual void Dispose() { }
	}
	public sealed class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
		internal override void Poll() { if (!m_done && webRequest != null && webRequest.isDone) Complete(); else if (webRequest != null) m_progress = webRequest.downloadProgress; }
	}

	public class UnityWebRequest : IDisposable
	{
		public const string kHttpVerbPOST = "POST";
		readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();
		HttpJob m_job;
		bool m_completed;
		public UnityWebRequest() { method = "GET"; }
		public UnityWebRequest(string url) : this() { this.url = url; }
		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }
		public string url { get; set; }
		public string method { get; set; }
		public int timeout { get; set; }
		public bool disposeDownloadHandlerOnDispose { get; set; } = true;
		public bool disposeUploadHandlerOnDispose { get; set; } = true;
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public void SetRequestHeader(string name, string value) => m_headers[name] = value;
		public static UnityWebRequest Post(string uri, WWWForm form)
		{
			var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(form.data));
			foreach (var h in form.headers) if (h.Key == "Content-Type") r.uploadHandler.contentType = h.Value; else r.SetRequestHeader(h.Key, h.Value);
			return r;
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			// A second call starts no new exchange and only returns another operation on the same
			// job, while Unity throws InvalidOperationException when a request is sent twice.
			if (m_job == null)
			{
				var dh = downloadHandler;
				// HttpJob calls the handlers from a thread-pool task, so ReceiveData and
				// ReceiveContentLength run off the main thread, unlike Unity, which calls
				// DownloadHandlerScript callbacks on the main thread.
				Func<byte[], int, bool> onData = dh == null ? null : (dh is DownloadHandlerScript ds ? (Func<byte[], int, bool>)ds.Chunked : dh.Receive);
				m_job = new HttpJob(url, method, uploadHandler?.data, uploadHandler?.contentType, m_headers, timeout, onData, n => dh?.Length(n));
			}
			return new UnityWebRequestAsyncOperation { webRequest = this };
		}
		[Obsolete] public AsyncOperation Send() => SendWebRequest();
		public void Abort() { if (m_job != null) { m_job.m_aborted = true; m_job.Abort(); } }
		public bool isDone
		{
			get
			{
				if (m_job == null || !m_job.done) return false;
				// CompleteContent runs only when isDone is first read after the job ends, so a
				// request that is never polled never completes its handler; Unity calls it when
				// the download finishes.
				if (!m_completed) { m_completed = true; downloadHandler?.Complete(); }
				return true;
			}
		}
		public bool isNetworkError => isDone && m_job.error != null && m_job.code == 0;
		[Obsolete] public bool isError => isNetworkError;
		public string error => !isDone ? null : (m_job.code >= 400 ? "HTTP/1.1 " + m_job.error : m_job.error);
		internal string RawError => isDone ? m_job.error : null;
		public float downloadProgress => m_job == null ? -1f : isDone ? 1f : (downloadHandler?.Progress > 0 ? downloadHandler.Progress : (m_job.length > 0 ? (float)m_job.received / m_job.length : 0f));
		public void Dispose()
		{
			Abort();
			if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
			if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
		}
	}
}

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<(string name, byte[] data, string file, string mime)> m_fields = new List<(string, byte[], string, string)>();
		bool m_multipart;
		readonly string m_boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N").Substring(0, 16);
		public void AddField(string fieldName, string value) => AddField(fieldName, value, Encoding.UTF8);
		public void AddField(string fieldName, string value, Encoding e) => m_fields.Add((fieldName, e.GetBytes(value ?? ""), null, null));
		public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = m_multipart ? "multipart/form-data; boundary=\"" + m_boundary + "\"" : "application/x-www-form-urlencoded" };
		public byte[] data
		{
			get
			{
				var ms = new MemoryStream();
				void W(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
				if (!m_multipart)
				{
					W(string.Join("&", m_fields.Select(f => WWW.EscapeURL(f.name) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(f.data)))));
					return ms.ToArray();
				}
				foreach (var f in m_fields)
				{
					W("--" + m_boundary + "\r\n");
					if (f.file == null) W("Content-Type: text/plain; charset=\"utf-8\"\r\nContent-disposition: form-data; name=\"" + f.name + "\"\r\n\r\n");
					else W("Content-Type: " + f.mime + "\r\nContent-disposition: form-data; name=\"" + f.name + "\"; filename=\"" + f.file + "\"\r\n\r\n");
					ms.Write(f.data, 0, f.data.Length); W("\r\n");
				}
				W("--" + m_boundary + "--\r\n");
				return ms.ToArray();
			}
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly UnityWebRequest m_req;
		readonly string m_fixedError;
		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			m_req = new UnityWebRequest(url, postData == null ? "GET" : "POST", new Networking.DownloadHandlerBuffer(), postData == null ? null : new Networking.UploadHandlerRaw(postData));
			if (headers != null) foreach (var h in headers) { if (h.Key == "Content-Type" && m_req.uploadHandler != null) m_req.uploadHandler.contentType = h.Value; else m_req.SetRequestHeader(h.Key, h.Value); }
			if (m_req.uploadHandler != null && m_req.uploadHandler.contentType == null) m_req.uploadHandler.contentType = "application/x-www-form-urlencoded";
			m_req.SendWebRequest();
		}
		WWW(string url, string fixedError) { this.url = url; m_fixedError = fixedError; }
		// asset bundles are not available here: the load ends at once with an error
		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url, "AssetBundle not found: " + url);
		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) => LoadFromCacheOrDownload(url, 0);
		public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
		public static string EscapeURL(string s, Encoding e) => s == null ? null : string.Concat(e.GetBytes(s).Select(b => (b >= 'a' && b <= 'z') || (b >= 'A' && b <= 'Z') || (b >= '0' && b <= '9') || b == '-' || b == '_' || b == '.' ? ((char)b).ToString() : b == ' ' ? "+" : "%" + b.ToString("x2")));

		public string url { get; }
		public override bool keepWaiting => !isDone;
		public bool isDone => m_fixedError != null || m_req.isDone;
		public float progress => m_fixedError != null ? 1f : (isDone ? 1f : Mathf.Max(0f, m_req.downloadProgress));
		public int size => bytes.Length;
		public string error => m_fixedError ?? m_req.RawError;
		public byte[] bytes => m_fixedError != null || !isDone ? new byte[0] : (m_req.downloadHandler.data ?? new byte[0]);
		public string text => m_fixedError != null || !isDone ? "" : m_req.downloadHandler.text;
		public Texture2D texture { get { var t = new Texture2D(2, 2); if (!t.LoadImage(bytes)) t = new Texture2D(8, 8); return t; } }
		public void LoadImageIntoTexture(Texture2D tex) { if (tex != null) tex.LoadImage(bytes); }
		public AssetBundle assetBundle { get { var b = isDone && m_fixedError == null ? AssetBundle.Manifest(bytes) : null; if (b == null && isDone && m_fixedError == null) Debug.LogError("The AssetBundle '" + url + "' can't be loaded because it is not a valid AssetBundle."); return b; } }
		public void Dispose() => m_req?.Dispose();
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset => null;
		public Object[] allAssets => new Object[0];
		internal AssetBundleRequest() { Complete(); }
	}

	// the only bundle that opens here is a manifest (a text: "AssetBundleManifest", then the bundle names a line each);
	// every other load gives null, as the engine does for a missing file
	public class AssetBundle : Object
	{
		string[] m_Bundles;
		internal static AssetBundle Manifest(byte[] data)
		{
			var lines = Encoding.UTF8.GetString(data).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			return lines.Length > 0 && lines[0] == "AssetBundleManifest" ? new AssetBundle { m_Bundles = lines.Skip(1).ToArray() } : null;
		}
		/// <summary>
		/// Only the exact lower-case name "assetbundlemanifest" matches, while Unity looks up asset
		/// names in a bundle without regard to case.
		/// </summary>
		public Object LoadAsset(string name) => m_Bundles != null && name == "assetbundlemanifest" ? new AssetBundleManifest { m_Bundles = m_Bundles } : null;
		/// <summary>
		/// The generic overload gives null even for the manifest, unlike Unity, where
		/// LoadAsset&lt;AssetBundleManifest&gt;("AssetBundleManifest") returns it.
		/// </summary>
		public T LoadAsset<T>(string name) where T : Object => null;
		public AssetBundleRequest LoadAssetAsync(string name) => new AssetBundleRequest();
		public AssetBundleRequest LoadAssetAsync<T>(string name) => new AssetBundleRequest();
		public AssetBundleRequest LoadAllAssetsAsync() => new AssetBundleRequest();
		public string[] GetAllAssetNames() => new string[0];
		/// <summary>
		/// The body is empty, so nothing is released, unlike Unity, which frees the bundle and,
		/// when asked, its loaded objects.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class AssetBundleManifest : Object
	{
		internal string[] m_Bundles = new string[0];
		public string[] GetAllAssetBundles() => m_Bundles;
		/// <summary>
		/// Every bundle gets a default Hash128 here, unlike Unity, which returns the hash stored in
		/// the manifest.
		/// </summary>
		public Hash128 GetAssetBundleHash(string assetBundleName) => default;
		public string[] GetAllDependencies(string assetBundleName) => new string[0];
	}
}
