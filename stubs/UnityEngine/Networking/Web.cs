// Part of the stand-in for the Unity engine: UnityWebRequest (asset bundles), WWW and Caching; real HTTP GET over HttpClient, file:// URLs and plain paths read from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
	/// <summary>One GET: HTTP(S) runs in the background; a file:// URL or plain path is read at once.</summary>
	internal sealed class Fetch
	{
		static readonly HttpClient client = new HttpClient();
		public long code;
		public byte[] data = new byte[0];
		public string error;
		public bool networkError;
		public Task task;

		public static Fetch Start(string url)
		{
			var f = new Fetch();
			Uri uri;
			if (Uri.TryCreate(url ?? "", UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
				// On the thread pool, away from the frame loop's context, so that a caller spinning on isDone is not blocked.
				f.task = Task.Run(() => f.Get(uri));
			else { f.ReadFile(url ?? ""); f.task = Task.CompletedTask; }
			return f;
		}

		void ReadFile(string path)
		{
			if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) path = Uri.UnescapeDataString(path.Substring(7));
			try { data = File.ReadAllBytes(path); }
			catch (Exception) { networkError = true; error = "Cannot connect to destination host"; }
		}

		async Task Get(Uri uri)
		{
			try
			{
				using (var resp = await client.GetAsync(uri).ConfigureAwait(false))
				{
					code = (long)resp.StatusCode;
					data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (code >= 400) error = "HTTP/1.1 " + code + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception) { networkError = true; error = "Cannot connect to destination host"; }
		}

		internal static string Text(byte[] b)
		{
			int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, skip, b.Length - skip);
		}
	}

	public class DownloadHandler : IDisposable
	{
		internal byte[] bytes;
		public byte[] data { get { return bytes; } }
		public string text { get { return bytes == null ? null : Fetch.Text(bytes); } }
		public void Dispose() { }
	}

	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		AssetBundle bundle;
		internal string url;
		public AssetBundle assetBundle { get { if (bundle == null && bytes != null) bundle = AssetBundle.FromBytes(bytes, url); return bundle; } }
		public static AssetBundle GetContent(UnityWebRequest www) { var h = www.downloadHandler as DownloadHandlerAssetBundle; return h != null ? h.assetBundle : null; }
	}

	public sealed class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequest request;
		// The first look after the answer came (a coroutine's poll, the caller, or the next frame) finishes the operation.
		public override bool isDone { get { if (!base.isDone && request.isDone) SetDone(); return base.isDone; } }
	}

	public class UnityWebRequest : IDisposable
	{
		Fetch fetch;
		UnityWebRequestAsyncOperation op;
		bool received;

		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler) { this.url = url; this.method = method; this.downloadHandler = downloadHandler; }
		public string url { get; set; }
		public string method { get; set; }
		public DownloadHandler downloadHandler { get; set; }

		// The version and CRC are taken but not checked: every request downloads.
		public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) { return new UnityWebRequest(uri, "GET", new DownloadHandlerAssetBundle { url = uri }); }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (op != null) return op;
			fetch = Fetch.Start(url);
			var o = op = new UnityWebRequestAsyncOperation { request = this };
			// The answer finishes the operation on the frame loop's thread, also when nobody polls it.
			fetch.task.ContinueWith(_ => EngineHost.RunOnMainThread(() => { bool unused = o.isDone; }));
			return o;
		}

		public bool isDone
		{
			get
			{
				if (fetch == null || !fetch.task.IsCompleted) return false;
				if (!received) { received = true; if (downloadHandler != null && !fetch.networkError) downloadHandler.bytes = fetch.data; }
				return true;
			}
		}
		public long responseCode { get { return isDone ? fetch.code : -1; } }
		public string error { get { return isDone ? fetch.error : null; } }
		public bool isNetworkError { get { return isDone && fetch.networkError; } }
		public bool isHttpError { get { return isDone && !fetch.networkError && fetch.code >= 400; } }
		public ulong downloadedBytes { get { return isDone ? (ulong)fetch.data.Length : 0ul; } }
		public void Dispose() { }
	}
}

namespace UnityEngine
{
	/// <summary>WWW: a download that a coroutine can wait on (yield return www) or that can be polled with isDone.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly Fetch fetch;
		Texture2D tex;
		public WWW(string url) { this.url = url; fetch = Fetch.Start(url); }
		// Nothing is cached: it always reads the URL.
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public string url { get; private set; }
		public bool isDone { get { return fetch.task.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public string error { get { return isDone ? fetch.error : null; } }
		public byte[] bytes { get { return isDone && !fetch.networkError ? fetch.data : new byte[0]; } }
		public string text { get { return Fetch.Text(bytes); } }
		public Texture2D textureNonReadable { get { if (tex == null && isDone) { tex = new Texture2D(2, 2); tex.LoadImage(bytes); } return tex; } }
		public void Dispose() { }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static int expirationDelay { get; set; } = 150 * 24 * 3600;
		public static bool ClearCache() { return true; }
	}
}
