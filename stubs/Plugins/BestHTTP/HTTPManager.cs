// Replacement for the BestHTTP asset over HttpClient: sends requests on workers and queues the finished ones for the main thread.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP.Cookies;
using UnityEngine;

namespace BestHTTP
{
	public static class HTTPManager
	{
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
		{
			UseCookies = false, UseProxy = false, ConnectTimeout = TimeSpan.FromSeconds(20),
			AutomaticDecompression = DecompressionMethods.All,
		}) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

		static readonly ConcurrentQueue<(int generation, Action action)> queue = new ConcurrentQueue<(int, Action)>();
		// Bumped when the update delegator goes away (the app's end), so late answers of that run are dropped.
		static int generation;

		internal static void SendRequest(HTTPRequest request)
		{
			// Send may come from a worker thread (the chart downloads do), so the delegator is made on the main thread.
			EngineHost.RunOnMainThread(HTTPUpdateDelegator.CheckInstance);
			int gen = generation;
			Task.Run(() => Run(request, gen));
		}

		static async Task Run(HTTPRequest req, int gen)
		{
			HTTPResponse response = null;
			HTTPRequestStates state;
			Exception error = null;
			using (var cts = new CancellationTokenSource(req.Timeout))
			{
				try
				{
					using (var msg = req.BuildMessage())
					using (var res = await client.SendAsync(msg, HttpCompletionOption.ResponseHeadersRead, cts.Token))
					{
						response = new HTTPResponse { StatusCode = (int)res.StatusCode, Message = res.ReasonPhrase ?? "" };
						foreach (var h in res.Headers) response.AddHeader(h.Key, h.Value);
						foreach (var h in res.Content.Headers) response.AddHeader(h.Key, h.Value);
						if (req.IsCookiesEnabled && res.Headers.TryGetValues("Set-Cookie", out var setCookies)) CookieJar.Set(req.Uri, setCookies);
						long total = res.Content.Headers.ContentLength ?? -1;
						var body = new MemoryStream();
						using (var stream = await res.Content.ReadAsStreamAsync(cts.Token))
						{
							var buffer = new byte[16384];
							int n;
							while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, cts.Token)) > 0)
							{
								body.Write(buffer, 0, n);
								int done = (int)body.Length, length = (int)(total < 0 ? body.Length : total);
								if (req.OnProgress != null) Enqueue(gen, () => req.OnProgress?.Invoke(req, done, length));
							}
						}
						response.Data = body.ToArray();
						state = HTTPRequestStates.Finished;
					}
				}
				catch (Exception e)
				{
					response = null;
					error = e;
					state = cts.IsCancellationRequested ? HTTPRequestStates.TimedOut
						: IsConnectTimeout(e) ? HTTPRequestStates.ConnectionTimedOut : HTTPRequestStates.Error;
				}
			}
			Enqueue(gen, () =>
			{
				req.State = state;
				req.Response = response;
				req.Exception = error;
				req.Callback?.Invoke(req, response);
			});
		}

		static bool IsConnectTimeout(Exception e)
		{
			for (; e != null; e = e.InnerException) if (e is TimeoutException) return true;
			return false;
		}

		static void Enqueue(int gen, Action action) => queue.Enqueue((gen, action));

		/// <summary>Runs the queued callbacks; called each frame by HTTPUpdateDelegator on the main thread
		/// (a callback that throws is reported by the frame loop; the rest run next frame).</summary>
		public static void OnUpdate()
		{
			while (queue.TryDequeue(out var item))
				if (item.generation == generation) item.action();
		}

		/// <summary>The app's end: pending answers are dropped and the in-memory cookie jar is emptied.</summary>
		internal static void OnQuit()
		{
			Interlocked.Increment(ref generation);
			while (queue.TryDequeue(out _)) { }
			CookieJar.Clear();
		}
	}

	/// <summary>The object that drives HTTPManager from the frame loop, made on the first Send and kept across scenes.</summary>
	public class HTTPUpdateDelegator : MonoBehaviour
	{
		static HTTPUpdateDelegator instance;

		public static void CheckInstance()
		{
			if (instance != null) return;
			var go = new GameObject("HTTP Update Delegator");
			instance = go.AddComponent<HTTPUpdateDelegator>();
			DontDestroyOnLoad(go);
		}

		void Update() => HTTPManager.OnUpdate();

		void OnDestroy()
		{
			if (!ReferenceEquals(instance, this)) return;
			instance = null;
			HTTPManager.OnQuit();
		}
	}
}
