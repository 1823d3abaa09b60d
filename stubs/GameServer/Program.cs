// Stand-in for the game's server: start-up, the client's wire protocol (csrf/session cookies, RSA and AES fields, hashed and wrapped answers) and the path table.
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace GameServer;

public static class Program
{
	public static async Task Main(string[] args)
	{
		int port = 8765;
		string p = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
		for (int i = 0; i < args.Length - 1; i++) if (args[i] == "--port") p = args[i + 1];
		if (!string.IsNullOrEmpty(p)) port = int.Parse(p);
		var app = Build(port);
		await app.StartAsync();
		Console.WriteLine("listening on " + BaseUrl(app));
		await app.WaitForShutdownAsync();
	}

	/// <summary>Builds the server bound to 127.0.0.1:port (0 = any free port); tests may host it in-process.</summary>
	public static WebApplication Build(int port, string dataDir = null, string statePath = null)
	{
		var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
		builder.Logging.ClearProviders();
		builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
		var app = builder.Build();
		var server = new Server(dataDir ?? Path.Combine(AppContext.BaseDirectory, "Data"),
			statePath ?? Environment.GetEnvironmentVariable("GAME_SERVER_STATE"));
		app.Run(server.Handle);
		return app;
	}

	public static string BaseUrl(WebApplication app)
	{
		var a = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
		return a.TrimEnd('/') + "/";
	}
}

/// <summary>One request as the client sends it: form fields, the (decrypted) "data" JSON, cookies, the user.</summary>
public class Req
{
	public HttpContext Http;
	public string Path;
	public Dictionary<string, string> Form = new();
	public JsonObject Data = new();
	public string Csrf, SessionId;
	public User User;
	public string BaseUrl;

	public string Str(string key, string def = "")
	{
		if (Data[key] is JsonNode n) return n is JsonValue v && v.TryGetValue(out string s) ? s : n.ToJsonString();
		if (Form.TryGetValue(key, out var f)) return f;
		var q = Http.Request.Query[key];
		return q.Count > 0 ? q[0] : def;
	}
	public int Int(string key, int def = 0) => int.TryParse(Str(key, ""), out var i) ? i : (bool.TryParse(Str(key, ""), out var b) ? (b ? 1 : 0) : def);
	public JsonNode Node(string key) => Data[key];
}

/// <summary>What a handler answers: wrapped fields, a top-level status, or raw text.</summary>
public class Answer
{
	public JsonObject Fields;
	public int Status = 200;
	public int HttpCode = 200;
	public string Raw, ContentType = "application/json";
	public static Answer Ok(JsonObject f) => new Answer { Fields = f ?? new JsonObject() };
	public static Answer Fail(int status, string message) => new Answer { Status = status, Fields = new JsonObject { ["message"] = message } };
	public static Answer Refuse(int http, string text) => new Answer { HttpCode = http, Raw = text, ContentType = "text/plain" };
	public static Answer Text(string text, string type = "text/plain") => new Answer { Raw = text, ContentType = type };
}

public static class Crypto
{
	static readonly byte[] Iv = MD5.HashData(Encoding.UTF8.GetBytes("initial_vector"));

	static Aes Make(string key)
	{
		var aes = Aes.Create();
		aes.Mode = CipherMode.CBC; aes.Padding = PaddingMode.Zeros;
		aes.Key = MD5.HashData(Encoding.UTF8.GetBytes(key)); aes.IV = Iv;
		return aes;
	}

	/// <summary>AES-128-CBC, zero padding, key MD5(key), IV MD5("initial_vector"), Base64: as the client's Encryption.</summary>
	public static string Encrypt(string plain, string key)
	{
		using var aes = Make(key);
		return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plain), aes.IV, PaddingMode.Zeros));
	}

	public static string Decrypt(string b64, string key)
	{
		using var aes = Make(key);
		var bytes = aes.DecryptCbc(Convert.FromBase64String(b64.Replace(' ', '+')), aes.IV, PaddingMode.Zeros);
		return Encoding.UTF8.GetString(bytes).TrimEnd('\0');
	}

	public static string Sha256(string s) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
}

public partial class Server
{
	public readonly Store Store;
	public readonly JsonObject Master;
	readonly string _dataDir;
	readonly RSA _rsa = RSA.Create(2048);
	public readonly string PublicKeyPem;
	public static readonly JsonSerializerOptions JsonOpts = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	static string Setting(string name, string def) { var v = Environment.GetEnvironmentVariable(name); return string.IsNullOrEmpty(v) ? def : v; }
	// The keys the client's code names (NetworkConstants.PRIMARY_KEY, DataBaseConstants.DECRYPT_SCORE_KEY); settings may replace them.
	public static readonly string PrimaryKey = Setting("GAME_SERVER_PRIMARY_KEY", "primary_key");
	public static readonly string ScoreKey = Setting("GAME_SERVER_SCORE_KEY", "YOUR_DECRYPT_SCORE_KEY");
	public static readonly string MinClientVersion = Setting("GAME_SERVER_MIN_CLIENT_VERSION", "1.0");
	public static bool Maintenance => Setting("GAME_SERVER_MAINTENANCE", "0") == "1";

	public Server(string dataDir, string statePath)
	{
		_dataDir = dataDir;
		Master = JsonNode.Parse(File.ReadAllText(System.IO.Path.Combine(dataDir, "master.json"))).AsObject();
		Store = Store.Load(statePath);
		if (Store.RsaKey != null) _rsa.ImportPkcs8PrivateKey(Convert.FromBase64String(Store.RsaKey), out _);
		else Store.RsaKey = Convert.ToBase64String(_rsa.ExportPkcs8PrivateKey());
		PublicKeyPem = _rsa.ExportSubjectPublicKeyInfoPem();
	}

	/// <summary>Undoes the client's Encryption.EncriptKey (RSA PKCS#1 v1.5, Base64).</summary>
	public string RsaDecrypt(string b64)
	{
		if (string.IsNullOrEmpty(b64)) return "";
		return Encoding.UTF8.GetString(_rsa.Decrypt(Convert.FromBase64String(b64.Replace(' ', '+')), RSAEncryptionPadding.Pkcs1));
	}

	public async Task Handle(HttpContext c)
	{
		Answer a;
		var r = new Req { Http = c, Path = c.Request.Path.Value.Trim('/'), BaseUrl = $"{c.Request.Scheme}://{c.Request.Host}/" };
		if (c.Request.HasFormContentType)
		{
			var form = await c.Request.ReadFormAsync();
			foreach (var kv in form) r.Form[kv.Key] = kv.Value.ToString();
		}
		r.Csrf = c.Request.Headers["X-CSRFToken"].ToString();
		string cookie = c.Request.Cookies["csrftoken"];
		if (string.IsNullOrEmpty(r.Csrf)) r.Csrf = cookie;
		else if (!string.IsNullOrEmpty(cookie) && cookie != r.Csrf) r.Csrf = "mismatch";
		r.SessionId = c.Request.Cookies["sessionid"];
		lock (Store)
		{
			try { a = Read(r) ?? Route(r); }
			catch (Exception e) { Console.Error.WriteLine(r.Path + ": " + e); a = Answer.Fail(400, e.Message); }
			Store.SaveIfSet();
		}
		await Write(c, r, a);
	}

	/// <summary>Finds the user, checks csrf on POST and opens the "data" field; answers a refusal or null.</summary>
	Answer Read(Req r)
	{
		if (r.SessionId != null && Store.Sessions.TryGetValue(r.SessionId, out var uid)) r.User = Store.Users.GetValueOrDefault(uid);
		if (r.User == null && !string.IsNullOrEmpty(r.Csrf) && Store.Csrf.TryGetValue(r.Csrf, out var cu) && cu != 0) r.User = Store.Users.GetValueOrDefault(cu);
		if (!r.Path.StartsWith("api/") && !r.Path.StartsWith("payment/") && !r.Path.StartsWith("device/") && !r.Path.StartsWith("application/")) return null;
		if (HttpMethods.IsPost(r.Http.Request.Method) && (string.IsNullOrEmpty(r.Csrf) || !Store.Csrf.ContainsKey(r.Csrf)))
			return Answer.Refuse(403, "CSRF verification failed.");
		if (Maintenance && r.Path != "api/check_maintenance") return new Answer { Status = 402, Fields = new JsonObject() };
		if (!r.Form.TryGetValue("data", out var data) || string.IsNullOrWhiteSpace(data)) return null;
		string json = data.TrimStart();
		if (!json.StartsWith("{"))
		{
			if (r.User == null || string.IsNullOrEmpty(r.User.AssignKey)) return Answer.Refuse(403, "No session for encrypted data.");
			try { json = Crypto.Decrypt(data, r.User.AssignKey); } catch { return Answer.Refuse(400, "Data could not be decrypted."); }
		}
		try { r.Data = JsonNode.Parse(json).AsObject(); } catch { return Answer.Refuse(400, "Data is not JSON."); }
		if (r.Data["raw_data"] is JsonNode raw && r.Data["hash_value"] is JsonNode hash && Crypto.Sha256(raw.GetValue<string>()) != hash.GetValue<string>())
			return Answer.Refuse(400, "hash_value does not match raw_data.");
		return null;
	}

	/// <summary>Answers as CLHttpRequest reads them: {"status", "e_n_c", "e_n_c_status", "d"} with d = AES(fields + raw_data + hash_value).</summary>
	async Task Write(HttpContext c, Req r, Answer a)
	{
		c.Response.StatusCode = a.HttpCode;
		if (a.Raw != null) { c.Response.ContentType = a.ContentType; await c.Response.WriteAsync(a.Raw); return; }
		var f = a.Fields;
		string raw = f.ToJsonString(JsonOpts).Replace("\"", "'");
		f["raw_data"] = raw;
		f["hash_value"] = Crypto.Sha256(raw);
		var outer = new JsonObject { ["status"] = a.Status };
		if (a.Status != 200) foreach (var kv in f.ToList()) { f.Remove(kv.Key); outer[kv.Key] = kv.Value; }
		else if (r.User != null && !string.IsNullOrEmpty(r.User.AssignKey))
		{ outer["e_n_c"] = 1; outer["e_n_c_status"] = 0; outer["d"] = Crypto.Encrypt(f.ToJsonString(JsonOpts), r.User.AssignKey); }
		else
		{ outer["e_n_c"] = 1; outer["e_n_c_status"] = 1; outer["d"] = Crypto.Encrypt(f.ToJsonString(JsonOpts), PrimaryKey); }
		c.Response.ContentType = "application/json";
		await c.Response.WriteAsync(outer.ToJsonString(JsonOpts));
	}

	public static void SetCookie(Req r, string name, string value) => r.Http.Response.Cookies.Append(name, value, new CookieOptions { Path = "/" });

	public string ReadData(string rel) => File.ReadAllText(System.IO.Path.Combine(_dataDir, rel));
	public bool HasData(string rel) => File.Exists(System.IO.Path.Combine(_dataDir, rel));
}
