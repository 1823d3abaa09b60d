// Replacement for the BestHTTP asset over HttpClient: cookies and the cookie jar shared by all requests (kept per host while the app runs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BestHTTP.Cookies
{
	/// <summary>
	/// The asset's Cookie also carries Domain, Secure and HttpOnly. This stub keeps only a name,
	/// value, path and expiry, so a cookie goes back only to the exact host that set it.
	/// </summary>
	public class Cookie
	{
		public string Name { get; set; }
		public string Value { get; set; }
		public string Path { get; set; } = "/";
		public DateTime? Expires { get; set; }

		public Cookie(string name, string value) { Name = name; Value = value ?? ""; }
	}

	public static class CookieJar
	{
		static readonly Dictionary<string, List<Cookie>> byHost = new Dictionary<string, List<Cookie>>(StringComparer.OrdinalIgnoreCase);

		public static List<Cookie> Get(Uri uri)
		{
			lock (byHost)
			{
				if (!byHost.TryGetValue(uri.Host, out var list)) return new List<Cookie>();
				list.RemoveAll(c => c.Expires.HasValue && c.Expires.Value <= DateTime.UtcNow);
				return list.Where(c => uri.AbsolutePath.StartsWith(c.Path, StringComparison.Ordinal)).ToList();
			}
		}

		/// <summary>Stores the cookies of a response's Set-Cookie headers; an expired one (Max-Age=0, past Expires) removes the stored cookie.</summary>
		public static void Set(Uri uri, IEnumerable<string> setCookieHeaders)
		{
			foreach (var header in setCookieHeaders)
			{
				var parts = header.Split(';');
				int eq = parts[0].IndexOf('=');
				if (eq <= 0) continue;
				var cookie = new Cookie(parts[0].Substring(0, eq).Trim(), parts[0].Substring(eq + 1).Trim().Trim('"'));
				// Only Path, Max-Age and Expires are read. Domain, Secure and HttpOnly attributes
				// are skipped, unlike the asset, which keeps them for matching.
				foreach (var attr in parts.Skip(1))
				{
					var kv = attr.Split(new[] { '=' }, 2);
					string key = kv[0].Trim().ToLowerInvariant(), val = kv.Length > 1 ? kv[1].Trim() : "";
					if (key == "path" && val.StartsWith("/")) cookie.Path = val;
					else if (key == "max-age" && long.TryParse(val, out var secs)) cookie.Expires = DateTime.UtcNow.AddSeconds(secs);
					else if (key == "expires" && cookie.Expires == null && DateTime.TryParse(val, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var at)) cookie.Expires = at;
				}
				lock (byHost)
				{
					if (!byHost.TryGetValue(uri.Host, out var list)) byHost[uri.Host] = list = new List<Cookie>();
					list.RemoveAll(c => c.Name == cookie.Name && c.Path == cookie.Path);
					if (!(cookie.Expires.HasValue && cookie.Expires.Value <= DateTime.UtcNow)) list.Add(cookie);
				}
			}
		}

		public static void Clear() { lock (byHost) byHost.Clear(); }
	}
}
