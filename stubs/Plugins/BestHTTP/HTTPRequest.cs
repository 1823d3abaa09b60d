// Replacement for the BestHTTP asset over HttpClient: the request (form fields, headers, cookies, timeouts, Send).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BestHTTP.Cookies;
using BestHTTP.Forms;

namespace BestHTTP
{
	public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch }

	public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
	public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, int downloaded, int downloadLength);

	public class HTTPRequest
	{
		public Uri Uri { get; private set; }
		public HTTPMethods MethodType { get; set; }
		public bool IsKeepAlive { get; set; }
		public OnRequestFinishedDelegate Callback { get; set; }
		public OnDownloadProgressDelegate OnProgress { get; set; }
		public HTTPRequestStates State { get; internal set; }
		public HTTPResponse Response { get; internal set; }
		public Exception Exception { get; internal set; }
		public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
		public bool DisableCache { get; set; }
		/// <summary>When false the shared cookie jar is neither sent nor filled; Cookies are sent either way.</summary>
		public bool IsCookiesEnabled { get; set; } = true;
		public List<Cookie> Cookies { get; set; } = new List<Cookie>();

		readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<(string name, byte[] data, string fileName)> binaries = new List<(string, byte[], string)>();

		public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get, true, null) { }
		public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, true, callback) { }
		public HTTPRequest(Uri uri, HTTPMethods methodType) : this(uri, methodType, true, null) { }
		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback) : this(uri, methodType, true, callback) { }
		public HTTPRequest(Uri uri, HTTPMethods methodType, bool isKeepAlive, OnRequestFinishedDelegate callback)
		{
			Uri = uri; MethodType = methodType; IsKeepAlive = isKeepAlive; Callback = callback;
		}

		public void AddField(string fieldName, string value) => AddField(fieldName, value, Encoding.UTF8);
		/// <summary>
		/// This stub ignores the encoding argument and always sends fields as UTF-8, unlike
		/// BestHTTP, which uses the given encoding for the field.
		/// </summary>
		public void AddField(string fieldName, string value, Encoding encoding) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		public void AddBinaryData(string fieldName, byte[] content) => AddBinaryData(fieldName, content, fieldName);
		public void AddBinaryData(string fieldName, byte[] content, string fileName) => binaries.Add((fieldName, content ?? new byte[0], fileName ?? fieldName));

		/// <summary>Adds a value to the header; the same value twice is kept once (the game re-adds its headers on retry).</summary>
		public void AddHeader(string name, string value)
		{
			var h = new KeyValuePair<string, string>(name, value ?? "");
			if (!headers.Any(e => string.Equals(e.Key, h.Key, StringComparison.OrdinalIgnoreCase) && e.Value == h.Value)) headers.Add(h);
		}

		/// <summary>Starts the request on a worker; the callback runs later on the main thread (HTTPUpdateDelegator).</summary>
		public HTTPRequest Send()
		{
			State = HTTPRequestStates.Queued;
			Response = null; Exception = null;
			HTTPManager.SendRequest(this);
			return this;
		}

		HTTPFormUsage FormUsage => binaries.Count > 0 ? HTTPFormUsage.Multipart : HTTPFormUsage.UrlEncoded;

		internal HttpRequestMessage BuildMessage()
		{
			var msg = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
			msg.Headers.ConnectionClose = !IsKeepAlive;
			if (DisableCache) msg.Headers.CacheControl = new CacheControlHeaderValue { NoCache = true };

			var cookies = new List<Cookie>();
			if (IsCookiesEnabled) cookies.AddRange(CookieJar.Get(Uri));
			foreach (var c in Cookies) { cookies.RemoveAll(e => e.Name == c.Name); cookies.Add(c); }
			if (cookies.Count > 0) msg.Headers.TryAddWithoutValidation("Cookie", string.Join("; ", cookies.Select(c => c.Name + "=" + c.Value)));

			if ((fields.Count > 0 || binaries.Count > 0) && MethodType != HTTPMethods.Get && MethodType != HTTPMethods.Head)
			{
				if (FormUsage == HTTPFormUsage.Multipart)
				{
					var form = new MultipartFormDataContent();
					foreach (var f in fields) form.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
					foreach (var b in binaries)
					{
						var part = new ByteArrayContent(b.data);
						part.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
						form.Add(part, b.name, b.fileName);
					}
					msg.Content = form;
				}
				else
				{
					string body = string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)));
					msg.Content = new StringContent(body, Encoding.UTF8);
					msg.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
				}
			}
			foreach (var h in headers)
				if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value) && msg.Content != null) msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			return msg;
		}
	}
}

namespace BestHTTP.Forms
{
	/// <summary>How the fields are sent: url-encoded, or multipart once binary data is added.</summary>
	public enum HTTPFormUsage { UrlEncoded, Multipart }
}
