using System;
using System.Diagnostics;
using System.IO;
using BestHTTP;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>Starts stubs/GameServer on the port that GAME_SERVER_URL was pointed at when the test assembly loaded,
/// before anything touched NetworkConstants (its URLs are fixed when that class is first used).</summary>
public sealed class GameServerFixture : IDisposable
{
	public static readonly int Port = FreePort();

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void PointTheGameAtTheServer() { Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + Port + "/"); }

	static int FreePort()
	{
		var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start(); int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port; l.Stop();
		return port;
	}

	public readonly Process Server;
	public readonly string Url;

	public GameServerFixture()
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "stubs", "GameServer"))) dir = Path.GetDirectoryName(dir);
		var psi = new ProcessStartInfo("dotnet", "run --project \"" + Path.Combine(dir, "stubs", "GameServer") + "\" -- --port " + Port)
		{ RedirectStandardOutput = true, UseShellExecute = false };
		psi.Environment["GAME_SERVER_STATE"] = "";
		Server = Process.Start(psi);
		string line;
		while ((line = Server.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on ")) { }
		Url = line.Substring("listening on ".Length);
	}

	public void Dispose() { if (!Server.HasExited) Server.Kill(true); }
}

public class GameServerLoginTests : IClassFixture<GameServerFixture>
{
	readonly GameServerFixture _server;
	public GameServerLoginTests(GameServerFixture server) { _server = server; }

	/// <summary>Sends the request and runs BestHTTP's queued callbacks (the frame loop's job) until the test's condition holds.</summary>
	static void Send(CLHttpRequest request, Func<bool> answered)
	{
		request.send();
		var until = DateTime.Now.AddSeconds(20);
		while (!answered() && DateTime.Now < until) { HTTPManager.OnUpdate(); System.Threading.Thread.Sleep(10); }
	}

	[Fact]
	public void RegistrationThenLoginGivesASessionAndARefusedPasswordReachesTheErrorHandler()
	{
		Assert.StartsWith(_server.Url, NetworkConstants.LOGIN);

		// csrf token and the server's RSA public key
		JsonData csrf = null;
		Send(HttpRequestCreator.CsrfTokenRequest(jd => csrf = jd, (q, r) => { }), () => csrf != null);
		Assert.NotNull(csrf);
		STUserHelper.SetCsrftoken((string)csrf["csrftoken"]);
		HttpRequestCreator.csrftoken = (string)csrf["csrftoken"];
		STUserHelper.SetPublicKey((string)csrf["public_key"]);

		// registration: password and assign key go RSA-encrypted; the answer comes AES-encrypted with the new key
		JsonData registered = null;
		Send(HttpRequestCreator.UserRegistrationRequest(jd => registered = jd, (q, r) => { }), () => registered != null);
		Assert.NotNull(registered);
		int username = (int)registered["username"];
		Assert.True(username > 0);
		PlayerPrefs.SetString("username", username.ToString());
		PlayerPrefs.SetString("sessionid", (string)registered["sessionid"]);

		// login with the stored password
		JsonData loggedIn = null;
		Send(HttpRequestCreator.UserLoginRequest(jd => loggedIn = jd, (q, r) => { }), () => loggedIn != null);
		Assert.NotNull(loggedIn);
		Assert.Equal(username, (int)loggedIn["username"]);
		Assert.Equal(1.5, (double)loggedIn["master_data_version"]);

		// a wrong password is refused: the server answers status 401 and the caller's error handler runs
		STUserHelper.SetPassword("not-the-password");
		bool refused = false; JsonData wrong = null;
		Send(HttpRequestCreator.UserLoginRequest(jd => wrong = jd, (q, r) => refused = true), () => refused || wrong != null);
		Assert.True(refused);
		Assert.Null(wrong);
	}
}
