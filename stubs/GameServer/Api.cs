// Stand-in for the game's server: the answer of each path the client calls, computed from the request, the kept state and the shipped master data.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	// Item ids of the shipped master data (item_table), as the client's ItemType numbers them (EXP_ITEM: the character exp item), and the item kinds of mails and rewards.
	const int ORB = 0, RUNE = 1, BOOST = 2, EXP_ITEM = 4;
	const int KIND_ITEM = 0, KIND_ICON = 1, KIND_TITLE = 2, KIND_CHARACTER = 3, KIND_SKIN = 4;
	// Daily mission states, in the order of the client's MissionState names.

	static string Fmt(DateTime t) => t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
	static string Today => DateTime.Now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
	/// <summary>A double that LitJson reads back as double (always with a decimal point).</summary>
	static JsonNode D(double x) => JsonNode.Parse(x.ToString("0.0###########", CultureInfo.InvariantCulture));
	static string Token() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
	static int I(JsonNode row, string key, int def = 0) => row?[key] is JsonValue v ? (v.TryGetValue(out int i) ? i : v.TryGetValue(out bool b) ? (b ? 1 : 0) : def) : def;
	static string S(JsonNode row, string key) => row?[key] is JsonValue v && v.TryGetValue(out string s) ? s : "";
	static Answer NoUser => Answer.Fail(401, "not logged in");

	JsonArray Rows(string table) => Master[table] as JsonArray ?? new JsonArray();
	JsonNode Row(string table, int id) => Rows(table).FirstOrDefault(x => I(x, "id", -1) == id);
	int Config(string key, int def) { var r = Rows("integer_configure_table").FirstOrDefault(x => S(x, "key") == key); return r == null ? def : I(r, "value", def); }
	double MasterVersion => Master["version"].GetValue<double>();
	static double ScoreVersion => double.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_SCORE_VERSION") is { Length: > 0 } v ? v : "1.0", CultureInfo.InvariantCulture);

	Answer Route(Req r)
	{
		var u = r.User;
		switch (r.Path)
		{
			// ---- start-up, sign-up and log-in ----
			case "api/check_maintenance": return Answer.Ok(new JsonObject { ["is_maintenance"] = Maintenance });
			case "api/requestCSRFToken":
				{
					string t = Token();
					Store.Csrf[t] = u?.Id ?? 0;
					SetCookie(r, "csrftoken", t);
					return Answer.Ok(new JsonObject { ["csrftoken"] = t, ["public_key"] = PublicKeyPem });
				}
			case "application/check_client_version":
				{
					Version.TryParse(r.Str("client_version", "0"), out var cv);
					bool need = cv == null || cv < Version.Parse(MinClientVersion);
					return Answer.Ok(new JsonObject { ["need_update"] = need, ["os"] = r.Str("os"), ["latest_client_version"] = MinClientVersion });
				}
			case "api/registration": return Register(r);
			case "api/cllogin": return Login(r);
			case "api/send_public_key": return Answer.Ok(new JsonObject { ["public_key"] = PublicKeyPem });
			case "api/receive_assigned_client_key":
				if (u == null) return NoUser;
				if (r.Str("encrypted_key") != "") u.AssignKey = RsaDecrypt(r.Str("encrypted_key"));
				return Answer.Ok(new JsonObject { ["result"] = true });
			case "device/get_device_token":
				if (u == null) return NoUser;
				u.DeviceToken = r.Str("device_token");
				return Answer.Ok(new JsonObject { ["result"] = true });
			case "api/create_username": return u == null ? NoUser : Answer.Ok(new JsonObject { ["username"] = u.Id });
			case "device/api/associate/facebook":
			case "device/api/auth/facebook": return Answer.Fail(401, "nobody is signed in");

			// ---- master data, charts, user data ----
			case "api/get_master_data":
				{
					var m = Master.DeepClone().AsObject();
					m["credit_show_flag"] = false;
					return Answer.Ok(m);
				}
			case "api/get_master_data_url":
				return Answer.Ok(new JsonObject { ["url"] = r.BaseUrl + "static/master_data.json?v=" + MasterVersion.ToString(CultureInfo.InvariantCulture), ["version"] = D(MasterVersion) });
			case "static/master_data.json": return Answer.Text(Master.ToJsonString(JsonOpts), "application/json");
			case "api/get_master_data_success":
				if (u == null) return NoUser;
				u.MasterVersion = double.TryParse(r.Str("version").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var mv) ? mv : 0;
				return Answer.Ok(new JsonObject { ["version"] = D(u.MasterVersion) });
			case "api/get_assetbundle_versions": return Answer.Ok(new JsonObject { ["assetbundle_list"] = new JsonArray() });
			case "api/send_score_files": return ScoreFiles(r);
			case "api/send_score_files_success":
				if (u == null) return NoUser;
				u.ScoreVersion = double.TryParse(r.Str("version").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var sv) ? sv : 0;
				return Answer.Ok(new JsonObject { ["score_management_version"] = D(u.ScoreVersion) });
			case "api/get_score_management_version": return Answer.Ok(new JsonObject { ["score_management_version"] = D(ScoreVersion) });
			case "api/sync_user_data_begin":
			case "api/get_dynamic_user_data": return u == null ? NoUser : Answer.Ok(UserData(u));
			case "api/sync_user_data_success": return u == null ? NoUser : Answer.Ok(new JsonObject { ["result"] = true });
			case "api/update_user_score_list": return u == null ? NoUser : UpdateScores(r, u);
			case "api/resist_log": return u == null ? NoUser : PlayLog(r, u);
			case "api/check_player_activity": return u == null ? NoUser : PlayerActivity(r, u);
			case "api/game_continue": return u == null ? NoUser : Spend(u, ORB, Config("continue_cost", 5), "game_continue_status", "ST200", "ST401");
			case "api/get_event_list": return Answer.Ok(new JsonObject { ["event_music_list"] = Rows("event_music_table").DeepClone() });
			case "api/get_point_event_data": return u == null ? NoUser : EventRanking(r, u);
			case "api/check_home_scene_update_count": return u == null ? NoUser : HomeBadges(u);

			// ---- news, contact, backup, purchases ----
			case "api/request_information": return Answer.Ok(new JsonObject { ["information_list"] = Rows("information_table").DeepClone() });
			case "cms/get_news_top":
				return Answer.Text("<html><body><h1>News</h1>" + string.Concat(Rows("information_table").Select(x => $"<h2>{S(x, "title")}</h2><p>{S(x, "date_time")}</p><p>{S(x, "body")}</p>")) + "</body></html>", "text/html");
			case "api/receive_contact":
				{
					if (u == null) return NoUser;
					if (r.Str("message") == "") return Answer.Fail(400, "message is empty");
					Store.Contacts.Add(new JsonObject { ["user"] = u.Id, ["mail"] = r.Str("mail"), ["subject"] = r.Str("subject"), ["message"] = r.Str("message"), ["app_version"] = r.Str("app_version"), ["date"] = Fmt(DateTime.Now) });
					return Answer.Ok(new JsonObject { ["result"] = true, ["contact_id"] = Store.Contacts.Count });
				}
			case "api/create_backup_data":
				if (u == null) return NoUser;
				if (r.Str("cloud_phrase").Length < 4) return Answer.Fail(400, "cloud_phrase too short");
				if (r.Str("password") != u.Password) return Answer.Fail(401, "password does not match");
				u.CloudPhrase = r.Str("cloud_phrase"); u.BackupRestored = false;
				return Answer.Ok(new JsonObject { ["result"] = true, ["username"] = u.Id });
			case "api/check_backup_data":
				{
					var t = FindUser(r.Str("username"));
					int sw = t == null || t.CloudPhrase == null ? 409 : t.BackupRestored ? 408 : 200;
					return Answer.Ok(new JsonObject { ["result"] = sw == 200, ["switch"] = sw });
				}
			case "api/restoration_backup":
			case "api/data_restore": return Restore(r);
			case "api/callback_restoration_backup":
			case "api/callback_data_restore":
				{
					string name = r.Path == "api/callback_data_restore" ? RsaDecrypt(r.Str("username")) : r.Str("username");
					var t = FindUser(name);
					return t == null ? Answer.Fail(400, "unknown user") : Answer.Ok(new JsonObject { ["result"] = t.BackupRestored, ["username"] = t.Id });
				}
			case "payment/check_receipt":
				{
					// No receipt is ever valid here: billing stays unpaid.
					var receipt = r.Node("receipt");
					return Answer.Ok(new JsonObject { ["is_valid"] = false, ["product_id"] = r.Str("product_id"), ["transaction_id"] = S(receipt, "TransactionID") });
				}
			case "payment/create_restore_purchase_log":
				Store.PurchaseLogs.Add(new JsonObject { ["user"] = u?.Id ?? 0, ["data"] = r.Data.DeepClone(), ["date"] = Fmt(DateTime.Now) });
				return Answer.Ok(new JsonObject { ["result"] = true });
			case "api/judge_staff":
			case "api/swich_staff":
				{
					var t = FindUser(r.Str("username")) ?? u;
					if (t == null) return Answer.Text("False");
					if (r.Path == "api/swich_staff") t.IsStaff = !t.IsStaff;
					return Answer.Text(t.IsStaff ? "True" : "False");
				}
		}
		if (r.Path.StartsWith("static/score/") && r.Path.EndsWith(".json"))
		{
			string name = r.Path.Substring("static/score/".Length);
			if (name.Contains('/') || name.Contains("..") || !HasData("charts/" + name)) return Answer.Refuse(404, "no such chart");
			return Answer.Text(Crypto.Encrypt(ReadData("charts/" + name), ScoreKey));
		}
		if (!UserPaths.Contains(r.Path)) return Answer.Refuse(404, "Not Found");
		if (u == null) return NoUser;
		return Social(r, u) ?? Progress(r, u);
	}

	User FindUser(string name) => int.TryParse(name, out int id) ? Store.Users.GetValueOrDefault(id) : null;

	Answer Register(Req r)
	{
		string password = RsaDecrypt(r.Str("encrypted_password")), key = RsaDecrypt(r.Str("encrypted_key"));
		if (password.Length < 8 || key.Length < 16) return Answer.Fail(400, "password or key missing");
		var u = new User
		{
			Id = Store.NextUserId++, Password = password, AssignKey = key,
			DeviceName = RsaDecrypt(r.Str("encrypted_device_name")), DeviceOs = RsaDecrypt(r.Str("encrypted_device_os")),
			DeviceToken = RsaDecrypt(r.Str("encrypted_device_token")), ClientVersion = RsaDecrypt(r.Str("encrypted_client_version")),
			IsTest = RsaDecrypt(r.Str("enc_test")) == "True", Language = r.Str("language"),
		};
		u.Items[ORB] = 10; u.Items[BOOST] = 3; u.Items[RUNE] = 2; u.Items[EXP_ITEM] = 5;
		u.Characters[1] = new Character { SkinId = 1 };
		u.Skins.Add(1); u.Icons.UnionWith(new[] { 1, 2 }); u.Titles.UnionWith(new[] { 1, 2 });
		u.FriendMax = Config("default_friend_max_count", 20);
		Store.Users[u.Id] = u;
		SendMail(u, "Welcome", "A present for joining.", KIND_ITEM, ORB, 10);
		return LoginAnswer(r, u);
	}

	Answer Login(Req r)
	{
		var u = FindUser(RsaDecrypt(r.Str("encrypted_username")));
		if (u == null || u.Password != RsaDecrypt(r.Str("encrypted_password"))) return Answer.Fail(401, "wrong username or password");
		u.DeviceName = RsaDecrypt(r.Str("encrypted_device_name")); u.DeviceOs = RsaDecrypt(r.Str("encrypted_device_os"));
		u.ClientVersion = RsaDecrypt(r.Str("encrypted_client_version"));
		if (r.Str("language") != "") u.Language = r.Str("language");
		if (r.Str("total_score") != "" && long.TryParse(RsaDecrypt(r.Str("total_score")), out long ts)) u.TotalScore = Math.Max(u.TotalScore, ts);
		return LoginAnswer(r, u);
	}

	Answer LoginAnswer(Req r, User u)
	{
		string sid = Token();
		Store.Sessions[sid] = u.Id;
		SetCookie(r, "sessionid", sid);
		if (!string.IsNullOrEmpty(r.Csrf) && Store.Csrf.ContainsKey(r.Csrf)) Store.Csrf[r.Csrf] = u.Id;
		r.User = u;
		// The day's first login gives that day's login bonus (to the mails) and says so, with its day, for the client's dialog.
		bool newDay = u.LastLogin.Date != DateTime.Now.Date;
		if (newDay)
		{
			u.LoginDays++;
			var reward = Rows("login_reward_table").FirstOrDefault(x => I(x, "day") == LoginRewardDay(u));
			if (reward != null) SendMail(u, "Login bonus day " + I(reward, "day"), "Thank you for playing today.", KIND_ITEM, I(reward, "item_id"), I(reward, "item_count"));
		}
		u.LastLogin = DateTime.Now;
		long clientTime = long.TryParse(r.Str("client_time"), out var ct) ? ct : DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		var f = new JsonObject
		{
			["username"] = u.Id, ["sessionid"] = sid, ["difference_time"] = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - clientTime),
			["master_data_version"] = D(MasterVersion), ["score_management_version"] = D(ScoreVersion), ["root_score_version"] = D(0),
			["force_reset"] = false, ["is_staff"] = u.IsStaff, ["login_days"] = u.LoginDays, ["player"] = PlayerJson(u),
			["login_reward_count"] = LoginRewardDay(u), ["is_login_reward"] = newDay,
		};
		return Answer.Ok(f);
	}

	static int LoginRewardDay(User u) => (u.LoginDays - 1) % 7 + 1;

	Answer ScoreFiles(Req r)
	{
		var list = new JsonArray();
		foreach (var m in Rows("music_table"))
		{
			int id = I(m, "id");
			var scores = new JsonArray();
			foreach (var s in Rows("score_table").Where(x => I(x, "music") == id))
			{
				string file = id + S(s, "difficulty") + ".json";
				if (!HasData("charts/" + file)) continue;
				scores.Add(new JsonObject { ["id"] = I(s, "id"), ["difficulty"] = S(s, "difficulty"), ["score_file"] = r.BaseUrl + "static/score/" + file, ["common_score_id"] = I(s, "id"), ["revision"] = "1" });
			}
			if (scores.Count > 0) list.Add(new JsonObject { ["music"] = id, ["name"] = S(m, "name"), ["author"] = I(m, "author"), ["score"] = scores });
		}
		return Answer.Ok(new JsonObject { ["music_list"] = list, ["score_management_version"] = D(ScoreVersion) });
	}

	JsonObject PlayerJson(User u) => new JsonObject
	{
		["username"] = u.Id.ToString(), ["nickname"] = u.Nickname, ["rank"] = u.Rank, ["favorite_music"] = u.FavoriteMusic, ["rating"] = u.Rating,
		["short_description"] = u.ShortDescription, ["playcount"] = u.PlayCount, ["exp"] = u.Exp, ["current_character_id"] = u.CurrentCharacterId,
		["icon_id"] = u.IconId, ["honorary_id"] = u.TitleId, ["total_score"] = u.TotalScore, ["friend_max_count"] = u.FriendMax,
		["email"] = "", ["is_firstplay"] = u.PlayCount == 0 ? 1 : 0, ["is_payed_ads_hide"] = 0,
	};

	JsonObject UserData(User u)
	{
		// One row per regular score and then per event score, each list by id as the client reads its tables, numbered from 1 as the
		// client numbers its own rows (UserScore.InsertNullDatas, RewriteAllUserScoreId): a row replaces the device's row of its score.
		var scores = new JsonArray();
		var ids = Rows("score_table").Select(x => I(x, "id")).Order().Concat(Rows("event_score_table").Select(x => I(x, "id")).Order());
		foreach (int id in ids)
		{
			var rec = u.Scores.GetValueOrDefault(id) ?? new ScoreRec();
			scores.Add(new JsonObject { ["id"] = scores.Count + 1, ["score"] = id, ["high_score"] = rec.HighScore, ["high_rank"] = rec.HighRank, ["is_fullcombo"] = rec.IsFullCombo, ["is_allperfect"] = rec.IsAllPerfect, ["play_count"] = rec.PlayCount });
		}
		return new JsonObject
		{
			["user_table"] = new JsonArray(PlayerJson(u)), ["user_score_table"] = scores, ["user_payment_table"] = new JsonArray(),
			["user_item_list"] = new JsonArray(u.Items.Select(kv => (JsonNode)new JsonObject { ["item_id"] = kv.Key, ["count"] = kv.Value }).ToArray()),
			["user_character_list"] = new JsonArray(u.Characters.Select(kv => (JsonNode)CharacterJson(kv.Key, kv.Value)).ToArray()),
			["user_skin_list"] = Ids(u.Skins), ["user_icon_list"] = Ids(u.Icons), ["user_honorary_list"] = Ids(u.Titles),
		};
	}

	static JsonArray Ids(IEnumerable<int> ids) => new JsonArray(ids.Select(i => (JsonNode)new JsonObject { ["id"] = i }).ToArray());
	static JsonObject CharacterJson(int id, Character c) => new JsonObject { ["id"] = id, ["character_id"] = id, ["level"] = c.Level, ["exp"] = c.Exp, ["skin_id"] = c.SkinId };

	Answer UpdateScores(Req r, User u)
	{
		int n = 0;
		if (r.Node("userscore_list") is JsonArray list)
			foreach (var s in list)
			{
				// a row as SetUpUserController.SendLocalUserData sends it: "score" is the chart's score id; the best is kept
				int id = I(s, "score", -1), hi = I(s, "high_score");
				if (hi <= 0 || (Row("score_table", id) == null && Row("event_score_table", id) == null)) continue;
				var rec = u.Scores.TryGetValue(id, out var x) ? x : u.Scores[id] = new ScoreRec();
				if (hi > rec.HighScore) { rec.HighScore = hi; rec.HighRank = S(s, "rank"); }
				rec.IsFullCombo |= I(s, "is_full_combo");
				rec.IsAllPerfect |= I(s, "is_allperfect");
				n++;
			}
		u.TotalScore = Math.Max(u.Scores.Values.Sum(x => (long)x.HighScore), long.TryParse(r.Str("total_score"), out var t) ? t : 0);
		return Answer.Ok(new JsonObject { ["updated_count"] = n, ["total_score"] = u.TotalScore });
	}

	/// <summary>Takes the play logs (old: play_log_list, ST: one log object) and answers the result screen's fields.</summary>
	Answer PlayLog(Req r, User u)
	{
		var logs = r.Node("play_log_list") is JsonArray a ? a.ToList() : new List<JsonNode> { r.Data };
		int addExp = 0; var items = new JsonArray(); var points = new JsonArray();
		var ev = Rows("point_event_table").FirstOrDefault(x => InSession(x));
		foreach (var log in logs)
		{
			int id = I(log, "score_id", I(log, "common_score_id", I(log, "score_management_id", -1)));
			var chart = Row("score_table", id) ?? Row("event_score_table", id);
			if (chart == null) continue;
			u.PlayLogs.Add(log.DeepClone().AsObject());
			int score = I(log, "play_score"); bool fc = I(log, "is_full_combo", I(log, "is_fullcombo")) == 1;
			var rec = u.Scores.TryGetValue(id, out var x) ? x : u.Scores[id] = new ScoreRec();
			rec.PlayCount++; rec.Score = score;
			if (score >= rec.HighScore) { rec.HighScore = score; rec.HighRank = S(log, "rank"); }
			if (fc) { rec.IsFullCombo = 1; u.FullComboCount++; items.Add(new JsonObject { ["item_id"] = EXP_ITEM, ["add_count"] = 1 }); u.AddItem(EXP_ITEM, 1); }
			if (I(log, "is_allperfect") == 1) rec.IsAllPerfect = 1;
			u.PlayCount++;
			addExp += 10 + score / 20000;
			if (ev != null)
			{
				int eid = I(ev, "id"), pt = (score / 1000) * Math.Max(1, I(chart, "level"));
				u.EventPoints[eid] = u.EventPoints.GetValueOrDefault(eid) + pt;
				points.Add(new JsonObject { ["eventId"] = eid, ["addedPoint"] = pt });
			}
		}
		if (addExp == 0) return Answer.Ok(new JsonObject { ["change_rate_status"] = "CR400" });
		u.Exp += addExp;
		// user_level_table: exp needed from rank id to the next; the exp restarts at 0 on each rank up, as the client counts it.
		for (int need; (need = I(Row("user_level_table", u.Rank), "exp")) > 0 && u.Exp >= need; u.Rank++) u.Exp -= need;
		u.TotalScore = u.Scores.Values.Sum(x => (long)x.HighScore);
		u.Rating = (int)(u.Scores.Values.Select(x => (long)x.HighScore).OrderByDescending(x => x).Take(5).Sum() / 5000);
		return Answer.Ok(new JsonObject
		{
			["change_rate_status"] = "CR200", ["changed_rate"] = u.Rating, ["added_user_exp"] = addExp, ["user_exp"] = u.Exp, ["user_level"] = u.Rank,
			["added_item_dict"] = items, ["added_event_point_dict"] = points, ["play_count"] = u.PlayCount, ["total_score"] = u.TotalScore,
		});
	}

	Answer PlayerActivity(Req r, User u)
	{
		string status = r.Str("status");
		if (status != "start")
			return Answer.Ok(new JsonObject { ["player_activity_status"] = u.Activity > 0 ? "ST200" : "ST401", ["activity_status"] = u.Activity > 0 ? "ST200" : "ST401", ["player_activity_id"] = u.Activity });
		int scoreId = r.Int("score_id", -1);
		string code = "ST200";
		if (Row("score_table", scoreId) == null && Row("event_score_table", scoreId) == null) code = "ST400";
		else if (r.Int("boost_magnification_id", -1) >= 0)
		{
			var boost = Row("boost_magnification_table", r.Int("boost_magnification_id"));
			if (boost == null) code = "ST401";
			else if (u.Item(BOOST) < I(boost, "consume_count")) code = "ST402";
			else u.AddItem(BOOST, -I(boost, "consume_count"));
		}
		if (code == "ST200") u.Activity = Store.NextActivityId++;
		var highs = Store.Users.Values.Where(x => x.Scores.ContainsKey(scoreId)).Select(x => (double)x.Scores[scoreId].HighScore).ToList();
		return Answer.Ok(new JsonObject
		{
			["player_activity_status"] = code, ["activity_status"] = code, ["player_activity_id"] = u.Activity,
			["average_score"] = D(highs.Count > 0 ? highs.Average() : 0), ["user_class_id"] = r.Int("user_class_id"),
		});
	}

	Answer Spend(User u, int item, int cost, string key, string ok, string fail)
	{
		if (u.Item(item) < cost) return Answer.Ok(new JsonObject { [key] = fail, ["item_count"] = u.Item(item) });
		u.AddItem(item, -cost);
		return Answer.Ok(new JsonObject { [key] = ok, ["item_count"] = u.Item(item), ["consumed_count"] = cost });
	}

	static bool InSession(JsonNode ev) =>
		DateTime.TryParse(S(ev, "start_date"), CultureInfo.InvariantCulture, out var s) && DateTime.TryParse(S(ev, "finish_date"), CultureInfo.InvariantCulture, out var f) && DateTime.Now >= s && DateTime.Now <= f;

	void SendMail(User u, string title, string text, int kind, int itemId, int count) =>
		u.Mails.Add(new Mail { Id = Store.NextMailId++, Title = title, Description = text, ItemKind = kind, ItemId = itemId, ItemCount = count, Limit = DateTime.Now.AddDays(30) });

	static IEnumerable<Mail> OpenMails(User u) => u.Mails.Where(m => !m.Received && m.Limit > DateTime.Now);

	void Grant(User u, int kind, int id, int count)
	{
		switch (kind)
		{
			case KIND_ICON: u.Icons.Add(id); break;
			case KIND_TITLE: u.Titles.Add(id); break;
			case KIND_CHARACTER: if (!u.Characters.ContainsKey(id)) u.Characters[id] = new Character { SkinId = I(Rows("character_skin_table").FirstOrDefault(x => I(x, "character") == id), "id") }; break;
			case KIND_SKIN: u.Skins.Add(id); break;
			default: u.AddItem(id, count); break;
		}
	}

	Answer Restore(Req r)
	{
		bool st = r.Path == "api/data_restore";
		string name = st ? RsaDecrypt(r.Str("username")) : r.Str("username");
		string phrase = st ? RsaDecrypt(r.Str("cloud_phrase")) : r.Str("cloud_phrase");
		var t = FindUser(name);
		if (t == null || t.CloudPhrase == null || t.CloudPhrase != phrase) return Answer.Fail(400, "username or cloud_phrase does not match");
		if (t.BackupRestored) return Answer.Fail(408, "backup already used");
		t.BackupRestored = true;
		var f = new JsonObject { ["result"] = true, ["old_user_device_os"] = t.DeviceOs, ["username"] = t.Id };
		if (st)
		{
			t.Password = RsaDecrypt(r.Str("new_password"));
			t.AssignKey = RsaDecrypt(r.Str("common_key"));
			string sid = Token();
			Store.Sessions[sid] = t.Id;
			SetCookie(r, "sessionid", sid);
			if (!string.IsNullOrEmpty(r.Csrf) && Store.Csrf.ContainsKey(r.Csrf)) Store.Csrf[r.Csrf] = t.Id;
			f["sessionid"] = sid;
			r.User = t;
		}
		else if (r.User != null && r.User != t)
		{
			// The old form restores into the account the device just logged in with (its keys stay): the backup's data is copied there.
			var u = r.User;
			(u.Nickname, u.ShortDescription, u.FavoriteMusic, u.Rank, u.Exp, u.Rating, u.PlayCount, u.FullComboCount) = (t.Nickname, t.ShortDescription, t.FavoriteMusic, t.Rank, t.Exp, t.Rating, t.PlayCount, t.FullComboCount);
			(u.CurrentCharacterId, u.IconId, u.TitleId, u.FriendMax, u.TotalScore) = (t.CurrentCharacterId, t.IconId, t.TitleId, t.FriendMax, t.TotalScore);
			u.Items = new(t.Items); u.Characters = t.Characters.ToDictionary(x => x.Key, x => new Character { Level = x.Value.Level, Exp = x.Value.Exp, SkinId = x.Value.SkinId });
			u.Skins = new(t.Skins); u.Icons = new(t.Icons); u.Titles = new(t.Titles);
			u.Scores = t.Scores.ToDictionary(x => x.Key, x => new ScoreRec { Score = x.Value.Score, HighScore = x.Value.HighScore, IsFullCombo = x.Value.IsFullCombo, IsAllPerfect = x.Value.IsAllPerfect, PlayCount = x.Value.PlayCount, HighRank = x.Value.HighRank });
		}
		return Answer.Ok(f);
	}
}
