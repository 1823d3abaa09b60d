/*
 * Exercises CLHttpRequest against a local HttpListener. Each test sets `answer`, sends GET or POST
 * requests, and steps engine frames in real time until a callback fires. It then checks the
 * callbacks and what the server recorded in `seen`. The constructor points PlayerPrefs at a fresh
 * temp folder and seeds a session id and CSRF token, which the POST test expects back in its
 * headers. Serve runs on a pool thread while the listener is open, so `answer` and `seen` are
 * shared with the test thread; Dispose closes the listener, which ends Serve.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP;
using LitJson;
using UnityEngine;
using Xunit;

// Needs in the build: CLHttpRequest, CLHttpRequestDelegates, NetworkConstants (and what CLHttpRequest reaches:
// PlayerActivity, AlertController, Localization, Encryption, CLKeychainNative, Hash), the BestHTTP stand-in
// (stubs/Plugins/BestHTTP) and the engine stand-in's frame loop and PlayerPrefs.
// The game's requests answer through the frame loop, so frames are stepped in real time while the local server works.
// Switches the process-wide UNITY_PERSISTENT_DATA_PATH (PlayerPrefs), so it sits in the non-parallel collection.
[Collection("PersistentDataPath")]
public class HttpRequestTests : IDisposable
{
	/// <summary>
	/// Kept so Dispose can put the process-wide variable back; if it was unset this is null, and
	/// setting null removes the variable again.
	/// </summary>
	readonly string oldDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
	/// <summary>
	/// The "N" format gives 32 hex digits with no dashes, so each test instance gets its own folder
	/// and its PlayerPrefs never mix with another test's.
	/// </summary>
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "http-tests-" + Guid.NewGuid().ToString("N"));
	readonly HttpListener listener = new HttpListener();
	readonly string baseUrl;
	/// <summary>
	/// Serve writes here on a pool thread and the test thread reads after Pump, hence the
	/// concurrent queue; one entry per request, in arrival order. A missing Cookie header becomes
	/// "", but a missing X-CSRFToken stays null.
	/// </summary>
	readonly ConcurrentQueue<(string path, string cookie, string csrfHeader, string body)> seen = new ConcurrentQueue<(string, string, string, string)>();
	/// <summary>
	/// Default reply for any path is HTTP 200 with a JSON status of 200; tests replace it before
	/// sending, since Serve reads it afresh on each request.
	/// </summary>
	Func<string, (int status, string body)> answer = path => (200, "{\"status\":200}");

	public HttpRequestTests()
	{
		// Set first so the PlayerPrefs writes below are stored under this test's folder.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
		EngineHost.Reset();
		// The POST test expects both values back as sessionid and csrftoken cookies, and the token
		// also as the X-CSRFToken header.
		PlayerPrefs.SetString("sessionid", "sess-1");
		PlayerPrefs.SetString(NetworkConstants.CSRFTOKEN, "tok-1");

		// HttpListener prefixes must end in "/", and request URLs are built by appending to this.
		baseUrl = "http://127.0.0.1:" + FreePort() + "/";
		listener.Prefixes.Add(baseUrl);
		listener.Start();
		// Not awaited: the loop lives for the whole test and ends when Dispose closes the
		// listener.
		Task.Run(Serve);
	}

	public void Dispose()
	{
		// Closing makes IsListening false and the pending GetContextAsync throw, which Serve
		// catches to return.
		listener.Close();
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", oldDataPath);
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	/// <summary>
	/// Port 0 lets the OS pick a free port; the listener is stopped at once so the caller can bind
	/// it, or, as in the unreachable test, leave it with nothing listening.
	/// </summary>
	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext ctx;
			// Any failure here, including the listener being closed, ends the loop.
			try { ctx = await listener.GetContextAsync(); } catch { return; }
			// The whole body is read before replying; for the POST test it is the form-encoded
			// fields.
			string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
			string path = ctx.Request.Url.AbsolutePath;
			seen.Enqueue((path, ctx.Request.Headers["Cookie"] ?? "", ctx.Request.Headers["X-CSRFToken"], body));
			// The reply is chosen by path alone, e.g. "/api/down/" returns 500 in the failure
			// test.
			var (status, text) = answer(path);
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			ctx.Response.StatusCode = status;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			// Closing the response sends it; the loop awaits the next context only after this, so
			// requests are handled one at a time.
			ctx.Response.Close();
		}
	}

	// Steps frames in real time (EngineHost.RunUntil counts frame time, which doesn't wait for the network).
	static bool Pump(Func<bool> done, double seconds = 10)
	{
		// The budget is wall-clock seconds, default 10; on timeout it returns false so the
		// caller's Assert.True fails instead of hanging.
		var sw = Stopwatch.StartNew();
		// `done` is checked before each step, so a callback delivered in the last frame stops the
		// loop without stepping again.
		while (!done())
		{
			if (sw.Elapsed.TotalSeconds > seconds) return false;
			EngineHost.Step();
			Thread.Sleep(5);
		}
		return true;
	}

	[Fact]
	public void PostHandsTheParsedJsonToParseThenCompleteAndCarriesSessionAndCsrf()
	{
		answer = path => (200, "{\"status\":200,\"value\":7}");
		JsonData parsed = null;
		bool completedAfterParse = false, failed = false;
		// Callbacks are parse, complete, then error; completedAfterParse is true only if complete
		// runs after parse has set `parsed`, so the order is checked too.
		var req = CLHttpRequest.POST(baseUrl + "api/thing/", jd => parsed = jd, jd => completedAfterParse = parsed != null, (r, resp) => failed = true);
		req.addPostData("username", "alice");
		req.send();

		// Waiting on either flag lets a failure end the wait early so Assert.False can report it.
		Assert.True(Pump(() => completedAfterParse || failed));
		Assert.False(failed);
		Assert.Equal(7, (int)parsed["value"]);
		// Assert.Single also shows that only one request reached the server.
		var hit = Assert.Single(seen);
		Assert.Equal("/api/thing/", hit.path);
		Assert.Contains("sessionid=sess-1", hit.cookie);
		Assert.Contains("csrftoken=tok-1", hit.cookie);
		Assert.Equal("tok-1", hit.csrfHeader);
		// Fields from addPostData arrive as a url-encoded form body.
		Assert.Equal("username=alice", hit.body);
	}

	[Fact]
	public void FailingHttpStatusOrJsonStatusGoesToTheErrorHandlerOnceWithoutParsing()
	{
		// "/api/down/" fails at the HTTP level; any other path gets HTTP 200 with a JSON status of
		// 500, so the second request fails only by its body.
		answer = path => path == "/api/down/" ? (500, "boom") : (200, "{\"status\":500}");
		bool parsed = false;
		HTTPResponse httpError = null, jsonError = null;
		// No complete callback is given; the error handler receives the HTTPResponse.
		CLHttpRequest.GET(baseUrl + "api/down/", jd => parsed = true, null, (r, resp) => httpError = resp).send();
		CLHttpRequest.GET(baseUrl + "api/rejected/", jd => parsed = true, null, (r, resp) => jsonError = resp).send();

		Assert.True(Pump(() => httpError != null && jsonError != null));
		Assert.False(parsed);
		Assert.Equal(500, httpError.StatusCode);
		Assert.False(httpError.IsSuccess);
		// IsSuccess being true here shows the error came from the body's status, not from the
		// transport.
		Assert.True(jsonError.IsSuccess);
		Assert.Equal(2, seen.Count); // one try each: no retry after the first failure
	}

	[Fact]
	public void UnreachableServerStillCallsTheErrorHandlerWithNoResponse()
	{
		bool called = false;
		HTTPResponse response = null;
		HTTPRequest failedRequest = null;
		// The port was just released and nothing listens on it, so the connection is refused.
		var req = CLHttpRequest.GET("http://127.0.0.1:" + FreePort() + "/api/x/", jd => { }, null, (r, resp) => { called = true; failedRequest = r; response = resp; });
		req.send();

		Assert.True(Pump(() => called));
		// With no connection there is no response, yet the handler still runs and receives the
		// request object.
		Assert.Null(response);
		Assert.Same(req.getRequest(), failedRequest);
		Assert.Equal(HTTPRequestStates.Error, failedRequest.State);
	}
}
