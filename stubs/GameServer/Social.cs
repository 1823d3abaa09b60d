// Stand-in for the game's server: friends, mails, profile, characters, store, missions, rewards and the daily challenge of a logged-in user.
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	// The paths of Social and Progress (all need a logged-in user).
	static readonly HashSet<string> UserPaths = "friend_search friend_apply friend_apply_for_user_list friend_apply_from_user_list friend_approval friend_deny friend_cancel friend_cancel_apply friend_get_friend_list friend_get_apply_count friend_get_ranking friend_expansion extend_friend_count get_mail_list receive_mail_item receive_all_mail_item change_user_profile change_nickname change_emblem get_user_emblem_list get_user_honorary_title_list change_character use_character_exp_item change_character_skin purchase_free_item purchase_orb_item get_permanent_mission_list get_each_day_mission_list receive_permanent_mission_reward execute_each_day_mission complete_each_day_mission_time complete_each_day_mission_rune receive_each_day_mission_reward shuffle_each_day_mission check_play_reward receive_login_reward check_each_time_video_reward accomplish_each_time_video_reward receive_play_reward receive_each_time_video_reward get_daily_mission_information send_daily_mission_score get_daily_mission_result".Split(' ').Select(x => "api/" + x).ToHashSet();

	IEnumerable<User> Applicants(User u) => Store.Users.Values.Where(x => x.AppliedTo.Contains(u.Id));

	JsonObject FriendJson(User o, User me) => new JsonObject
	{
		["friend_id"] = o.Id, ["username"] = o.Id.ToString(), ["nickname"] = o.Nickname, ["rank"] = o.Rank, ["total_score"] = o.TotalScore,
		["is_favorite"] = false, ["last_login"] = Fmt(o.LastLogin), ["honorary_id"] = o.TitleId, ["icon_id"] = o.IconId, ["rating"] = o.Rating,
		["is_friend"] = me.Friends.Contains(o.Id), ["is_applied"] = me.AppliedTo.Contains(o.Id),
	};

	JsonArray FriendList(IEnumerable<User> users, User me) => new JsonArray(users.Select(x => (JsonNode)FriendJson(x, me)).ToArray());

	// The client's STItemKind (mails, event rewards) and MissionState (daily mission status) numbering.
	const int ST_ICONS = 0, ST_HONORARY_TITLES = 1, ST_CONSUMPTION_ITEMS = 2, ST_SKIN = 3, ST_SUPER = 5;
	static class Daily { public const int SELECT = 0, NOTHING = 1, EXECUTING = 2, COMPLETED = 3, CANCEL = 4, RECIEVED = 5, ENFORCED_COMPLETED = 6; }
	// The mission screen shows "n / 10" daily executions.
	const int DAILY_EXECUTE_MAX = 10;

	/// <summary>The consumption_item_count_table row id giving count of item, or -1.</summary>
	int CountId(int item, int count) => I(Rows("consumption_item_count_table").FirstOrDefault(x => I(x, "item_id") == item && I(x, "item_count") == count), "id", -1);

	/// <summary>What a master row gives: its item_count_id_list (consumption_item_count_table ids) or its item_id/item_count.</summary>
	List<(int Item, int Count)> RewardItems(JsonNode row)
	{
		if (row?["item_count_id_list"] is JsonArray ids)
			return ids.Select(i => Row("consumption_item_count_table", (int)i)).Where(x => x != null).Select(x => (I(x, "item_id"), I(x, "item_count"))).ToList();
		return row == null ? new() : new() { (I(row, "item_id"), I(row, "item_count")) };
	}

	void GiveRewards(User u, JsonNode row) { foreach (var (item, count) in RewardItems(row)) u.AddItem(item, count); }

	/// <summary>A mail as STMail reads it: item_kind in STItemKind; a consumption item's item_id is its consumption_item_count id.
	/// A character (no STItemKind) or an item with no count row goes as SUPER, which the client shows and grants nothing for.</summary>
	JsonObject MailJson(Mail m)
	{
		int kind = ST_SUPER, id = m.ItemId;
		if (m.ItemKind == KIND_ICON) kind = ST_ICONS;
		else if (m.ItemKind == KIND_TITLE) kind = ST_HONORARY_TITLES;
		else if (m.ItemKind == KIND_SKIN) kind = ST_SKIN;
		else if (m.ItemKind == KIND_ITEM && (id = CountId(m.ItemId, m.ItemCount)) >= 0) kind = ST_CONSUMPTION_ITEMS;
		if (kind == ST_SUPER) id = m.ItemId;
		return new JsonObject { ["mail_id"] = m.Id, ["title"] = m.Title, ["description"] = m.Description, ["item_kind"] = kind, ["item_id"] = id, ["limit_time"] = Fmt(m.Limit) };
	}

	static Answer Status(string key, string code, JsonObject more = null)
	{
		var f = more ?? new JsonObject();
		f[key] = code;
		return Answer.Ok(f);
	}

	/// <summary>Friends, mails, profile, characters and store; null when the path is not one of them.</summary>
	Answer Social(Req r, User u)
	{
		const string FS = "friend_apply_status";
		User other;
		switch (r.Path)
		{
			case "api/friend_search":
				other = FindUser(r.Str("other_user_name"));
				if (other == null) return Status("friend_search_status", "FR400");
				string sc = other == u ? "FR402" : u.Friends.Contains(other.Id) ? "FR403" : u.AppliedTo.Contains(other.Id) ? "FR404" : "FR200";
				return Status("friend_search_status", sc, new JsonObject { ["user"] = FriendJson(other, u), ["friend_list"] = FriendList(new[] { other }, u) });
			case "api/friend_apply":
				other = FindUser(r.Str("other_user_name"));
				if (other == null) return Status(FS, "FR400");
				if (other == u) return Status(FS, "FR402");
				if (u.Friends.Contains(other.Id)) return Status(FS, "FR403");
				if (u.AppliedTo.Contains(other.Id)) return Status(FS, "FR404");
				if (u.Friends.Count >= u.FriendMax) return Status(FS, "FR405");
				if (other.AppliedTo.Remove(u.Id)) { u.Friends.Add(other.Id); other.Friends.Add(u.Id); }
				else u.AppliedTo.Add(other.Id);
				return Status(FS, "FR200", new JsonObject { ["friend_id"] = other.Id });
			case "api/friend_apply_for_user_list":
				return Status(FS, "FR200", new JsonObject { ["friend_apply_for_list"] = FriendList(u.AppliedTo.Select(i => Store.Users[i]), u), ["friend_apply_for_max_count"] = Config("friend_apply_for_max_count", 50) });
			case "api/friend_apply_from_user_list":
				return Status(FS, "FR200", new JsonObject { ["friend_apply_from_list"] = FriendList(Applicants(u), u) });
			case "api/friend_approval":
				other = Store.Users.GetValueOrDefault(r.Int("friend_id"));
				if (other == null || !other.AppliedTo.Contains(u.Id)) return Status(FS, "FR402");
				if (u.Friends.Count >= u.FriendMax) return Status(FS, "FR403");
				if (other.Friends.Count >= other.FriendMax) return Status(FS, "FR405");
				other.AppliedTo.Remove(u.Id); u.Friends.Add(other.Id); other.Friends.Add(u.Id);
				return Status(FS, "FR200", new JsonObject { ["friend_id"] = other.Id });
			case "api/friend_deny":
				other = Store.Users.GetValueOrDefault(r.Int("friend_id"));
				return Status(FS, other != null && other.AppliedTo.Remove(u.Id) ? "FR200" : "FR400");
			case "api/friend_cancel":
				other = Store.Users.GetValueOrDefault(r.Int("friend_id"));
				if (other == null || !u.Friends.Remove(other.Id)) return Status(FS, "FR400");
				other.Friends.Remove(u.Id);
				return Status(FS, "FR200");
			case "api/friend_cancel_apply":
				return Status(FS, u.AppliedTo.Remove(r.Int("friend_id")) ? "FR200" : "FR400");
			case "api/friend_get_friend_list":
				return Status(FS, "FR200", new JsonObject { ["friend_list"] = FriendList(u.Friends.Select(i => Store.Users[i]), u), ["friend_count"] = u.Friends.Count, ["friend_max_count"] = u.FriendMax });
			case "api/friend_get_apply_count":
				return Answer.Ok(new JsonObject { ["apply_count"] = Applicants(u).Count(), ["apply_for_count"] = u.AppliedTo.Count });
			case "api/friend_get_ranking":
				{
					bool byRating = r.Int("sort_flag") == 1;
					var users = u.Friends.Select(i => Store.Users[i]).Append(u).OrderByDescending(x => byRating ? x.Rating : x.TotalScore).ThenBy(x => x.Id).ToList();
					var list = new JsonArray();
					for (int i = 0; i < users.Count; i++) { var j = FriendJson(users[i], u); j["ranking"] = i + 1; j["user_flag"] = users[i] == u; list.Add(j); }
					return Status(FS, "FR200", new JsonObject { ["ranking_list"] = list, ["sort_flag"] = byRating ? 1 : 0 });
				}
			case "api/friend_expansion":
			case "api/extend_friend_count":
				{
					// As STFriendListView: max_friend_increase_count is the ceiling of the limit, each orb adds friend_add_count_per_orb;
					// EF401 = ceiling reached, EF402 = not enough orbs.
					int orbs = r.Path == "api/friend_expansion" ? r.Int("use_orb_count") : Config("friend_expansion_cost", 1);
					int add = orbs * Config("friend_add_count_per_orb", 1);
					if (orbs <= 0 || u.FriendMax + add > Config("max_friend_increase_count", 50)) return Status("extend_friend_count_status", "EF401");
					if (u.Item(ORB) < orbs) return Status("extend_friend_count_status", "EF402");
					u.AddItem(ORB, -orbs); u.FriendMax += add;
					return Status("extend_friend_count_status", "EF200", new JsonObject { ["friend_max_count"] = u.FriendMax, ["item_count"] = u.Item(ORB) });
				}

			case "api/get_mail_list":
				return Answer.Ok(new JsonObject
				{
					["mail_list"] = new JsonArray(OpenMails(u).Select(m => (JsonNode)MailJson(m)).ToArray()),
					["received_mail_list"] = new JsonArray(u.Mails.Where(m => m.Received).Select(m => (JsonNode)MailJson(m)).ToArray()),
				});
			case "api/receive_mail_item":
				{
					var m = u.Mails.FirstOrDefault(x => x.Id == r.Int("mail_id"));
					if (m == null) return Status("receive_mail_item_status", "UM400");
					if (m.Received || m.Limit <= DateTime.Now) return Status("receive_mail_item_status", "UM401");
					m.Received = true; Grant(u, m.ItemKind, m.ItemId, m.ItemCount);
					return Status("receive_mail_item_status", "UM200", MailJson(m));
				}
			case "api/receive_all_mail_item":
				{
					var got = new JsonArray();
					foreach (var m in OpenMails(u).ToList())
					{
						m.Received = true; Grant(u, m.ItemKind, m.ItemId, m.ItemCount);
						got.Add(MailJson(m));
					}
					return Status("receive_mail_item_status", got.Count > 0 ? "UM200" : "UM400", new JsonObject { ["received_mail_list"] = got });
				}

			case "api/change_user_profile":
			case "api/change_nickname":
			case "api/change_emblem":
				{
					string nick = r.Str(r.Path == "api/change_nickname" ? "new_nickname" : "nickname");
					int title = r.Int("new_select_title_id", -1), icon = r.Int("new_select_emblem_id", r.Int("emblem_id", -1)), music = r.Int("favorite_music_id", -1);
					if (r.Path != "api/change_emblem" && (nick.Trim().Length == 0 || nick.Length > 20)) return Answer.Fail(400, "nickname must be 1 to 20 characters");
					if ((title >= 0 && !u.Titles.Contains(title)) || (icon >= 0 && !u.Icons.Contains(icon)) || (music >= 0 && Row("music_table", music) == null))
						return Answer.Fail(400, "not owned");
					if (nick != "") u.Nickname = nick;
					if (title >= 0) u.TitleId = title;
					if (icon >= 0) u.IconId = icon;
					if (music >= 0) u.FavoriteMusic = music;
					if (r.Data.ContainsKey("short_description")) u.ShortDescription = r.Str("short_description");
					return Status("change_user_profile_status", "PR200", new JsonObject { ["player"] = PlayerJson(u) });
				}
			case "api/get_user_emblem_list": return Answer.Ok(new JsonObject { ["user_emblem_list"] = Ids(u.Icons), ["select_emblem_id"] = u.IconId });
			case "api/get_user_honorary_title_list": return Answer.Ok(new JsonObject { ["user_honorary_title_list"] = Ids(u.Titles), ["select_title_id"] = u.TitleId });

			case "api/change_character":
				if (!u.Characters.ContainsKey(r.Int("character_id", -1))) return Status("change_character_status", "CH400");
				u.CurrentCharacterId = r.Int("character_id");
				return Status("change_character_status", "CH200", new JsonObject { ["current_character_id"] = u.CurrentCharacterId });
			case "api/use_character_exp_item":
				{
					int count = r.Int("use_count"), item = r.Int("item_id", EXP_ITEM);
					if (!u.Characters.TryGetValue(r.Int("character_id", -1), out var c)) return Status("use_character_exp_item_status", "IT400");
					// each item costs runes and gives exp as character_exp_item_table says; levels as the client's STCharacter.CalcExpAndLevel
					var expItem = Rows("character_exp_item_table").First();
					if (count <= 0 || u.Item(item) < count || u.Item(RUNE) < count * I(expItem, "cost")) return Status("use_character_exp_item_status", "IT401");
					u.AddItem(item, -count); u.AddItem(RUNE, -count * I(expItem, "cost")); c.Exp += count * I(expItem, "increment");
					int growth = I(Row("character_table", r.Int("character_id")), "growth_type");
					var caps = Rows("character_level_table").Where(x => I(x, "growth_type") == growth).ToDictionary(x => I(x, "level"), x => I(x, "exp"));
					while (caps.TryGetValue(c.Level, out int cap) && cap > 0 && c.Exp >= cap)
					{
						if (c.Level == caps.Keys.Max()) { c.Exp = cap; break; }
						c.Level++; c.Exp -= cap;
					}
					var f = CharacterJson(r.Int("character_id"), c); f["item_count"] = u.Item(item);
					return Status("use_character_exp_item_status", "IT200", f);
				}
			case "api/change_character_skin":
				{
					int cid = r.Int("character_id", -1), sid = r.Int("skin_id", -1);
					var skin = Row("character_skin_table", sid);
					if (!u.Characters.TryGetValue(cid, out var c) || !u.Skins.Contains(sid) || I(skin, "character") != cid) return Answer.Fail(400, "skin not owned");
					c.SkinId = sid;
					return Status("change_character_skin_status", "CH200", CharacterJson(cid, c));
				}

			case "api/purchase_free_item":
				{
					var row = Row("free_store_item_table", r.Int("store_id", -1));
					if (row == null) return Status("purchase_item_status", "ST400");
					if (u.FreeItemDay == Today) return Status("purchase_item_status", "ST401");
					u.FreeItemDay = Today; u.AddItem(I(row, "item_id"), I(row, "count"));
					return Status("purchase_item_status", "ST200", new JsonObject { ["item_id"] = I(row, "item_id"), ["item_count"] = u.Item(I(row, "item_id")) });
				}
			case "api/purchase_orb_item":
				{
					var row = Row("orb_store_item_table", r.Int("store_id", -1));
					if (row == null) return Status("purchase_item_status", "ST400");
					if (u.Item(ORB) < I(row, "value")) return Status("purchase_item_status", "ST401");
					u.AddItem(ORB, -I(row, "value")); u.AddItem(I(row, "item_id"), I(row, "count"));
					return Status("purchase_item_status", "ST200", new JsonObject { ["item_id"] = I(row, "item_id"), ["item_count"] = u.Item(I(row, "item_id")), ["orb_count"] = u.Item(ORB) });
				}
		}
		return null;
	}

	// ---- missions, rewards, daily challenge ----

	int Progress(User u, int group) => group == 2 ? u.FullComboCount : u.PlayCount;
	IEnumerable<JsonNode> Steps(int group) => Rows("permanent_mission_table").Where(x => I(x, "mission_group_id") == group).OrderBy(x => I(x, "step"));
	int Completed(User u, int group) => Steps(group).Count(x => Progress(u, group) >= I(x, "required_count"));

	// complete_ / received_progress_count are step numbers (STUserNormalMissionGroup compares them with the steps).
	JsonArray PermanentList(User u) => new JsonArray(Rows("permanent_mission_group_table").Select(g => (JsonNode)new JsonObject
	{
		["mission_group_id"] = I(g, "id"), ["clear_count"] = Progress(u, I(g, "id")), ["complete_progress_count"] = Completed(u, I(g, "id")),
		["received_progress_count"] = u.MissionReceived.GetValueOrDefault(I(g, "id")),
	}).ToArray());

	/// <summary>A new day gives three SELECT missions (chosen from the date) and resets the shuffle and execute counts;
	/// an EXECUTING mission whose time is up becomes COMPLETED.</summary>
	void RefreshDaily(User u)
	{
		if (u.DailyDay != Today)
		{
			u.DailyDay = Today; u.ShufflesToday = 0; u.ExecutedToday = 0;
			u.Daily = PickDaily(DateTime.Now.DayOfYear, new HashSet<int>()).Select(id => new DailyMission { MissionId = id, Status = Daily.SELECT }).ToList();
		}
		foreach (var d in u.Daily.Where(x => x.Status == Daily.EXECUTING && x.Complete <= DateTime.Now)) d.Status = Daily.COMPLETED;
	}

	/// <summary>n missions chosen from the date's seed: the ones to avoid (those listed) only where too few others are left.</summary>
	List<int> PickDaily(int seed, HashSet<int> avoid, int n = 3)
	{
		var all = Rows("each_day_mission_table").Select(x => I(x, "id")).ToList();
		List<int> Turn(List<int> ids) => ids.Count == 0 ? ids : ids.Skip(seed % ids.Count).Concat(ids.Take(seed % ids.Count)).ToList();
		return Turn(all.Where(i => !avoid.Contains(i)).ToList()).Concat(Turn(all.Where(avoid.Contains).ToList())).Take(n).ToList();
	}

	/// <summary>The daily list as ParseUserDailyMissionListData reads it: status in MissionState numbering, the day's remaining executions, shuffles made today.</summary>
	JsonObject DailyList(User u, JsonObject f = null)
	{
		f ??= new JsonObject();
		f["each_day_mission_list"] = new JsonArray(u.Daily.Select(d => (JsonNode)new JsonObject
		{
			["mission_id"] = d.MissionId, ["count_for_clear"] = 1, ["status"] = d.Status,
			["start_date_time"] = d.Start == default ? "" : Fmt(d.Start), ["time_to_complete"] = d.Complete == default ? "" : Fmt(d.Complete),
		}).ToArray());
		f["can_execute_count"] = Math.Max(0, DAILY_EXECUTE_MAX - u.ExecutedToday);
		f["shuffle_count"] = u.ShufflesToday;
		return f;
	}

	int MissionTime(int missionId, string field) =>
		I(Rows("each_day_mission_enforce_complete_cost_table").FirstOrDefault(x => I(x, "mission_level") == I(Row("each_day_mission_table", missionId), "level", 1)), field);

	/// <summary>Video rewards: the current slot (latest `time` hour reached today, as STUserRewardManager.FindCurrentVideoReward) can be received, once a day.</summary>
	JsonArray VideoRewards(User u)
	{
		if (u.VideoDay != Today) { u.VideoDay = Today; u.VideosToday = 0; u.VideoRewardsReceived.Clear(); }
		var rows = Rows("each_time_video_reward_table").OrderBy(x => I(x, "time")).ToList();
		int current = rows.Select(x => I(x, "time")).Where(t => t <= DateTime.Now.Hour).DefaultIfEmpty(-1).Max();
		return new JsonArray(rows.Select(x => (JsonNode)new JsonObject
		{
			["video_reward_id"] = I(x, "id"), ["is_received"] = u.VideoRewardsReceived.Contains(I(x, "id")) ? 1 : 0, ["can_receive"] = I(x, "time") == current ? 1 : 0,
		}).ToArray());
	}

	/// <summary>Play rewards count the day's plays; what was received is kept for the day.</summary>
	int DayPlays(User u)
	{
		if (u.PlayRewardDay != Today) { u.PlayRewardDay = Today; u.PlayRewardsReceived.Clear(); }
		return u.PlaysOn(User.Day);
	}

	JsonArray PlayRewards(User u) => new JsonArray(Rows("play_reward_table").Select(x => (JsonNode)new JsonObject
	{
		["play_reward_id"] = I(x, "id"), ["is_received"] = u.PlayRewardsReceived.Contains(I(x, "id")) ? 1 : 0, ["can_receive"] = DayPlays(u) >= I(x, "count") ? 1 : 0,
	}).ToArray());

	Answer Progress(Req r, User u)
	{
		const string GS = "get_mission_status";
		RefreshDaily(u);
		DailyMission dm = u.Daily.FirstOrDefault(x => x.MissionId == r.Int("mission_id", -1));
		switch (r.Path)
		{
			case "api/get_permanent_mission_list": return Status(GS, "MI200", new JsonObject { ["permanent_mission_list"] = PermanentList(u) });
			case "api/get_each_day_mission_list": return Status(GS, "MI200", DailyList(u));
			case "api/receive_permanent_mission_reward":
				{
					const string RS = "receive_mission_reward_status";
					int g = r.Int("mission_group_id", -1), step = r.Int("mission_progress_count", -1), got = u.MissionReceived.GetValueOrDefault(g);
					var row = Steps(g).FirstOrDefault(x => I(x, "step") == step);
					if (row == null) return Status(RS, "MI400");
					if (step != got + 1 || step > Completed(u, g)) return Status(RS, "MI401");
					u.MissionReceived[g] = step; GiveRewards(u, row);
					bool last = !Steps(g).Any(x => I(x, "step") > step);
					// The client sets its received step to cleared_progress_count; a negative next_progress_count means the last step is received.
					return Status(RS, "MI200", new JsonObject
					{
						["mission_group_id"] = g, ["cleared_progress_count"] = step, ["next_progress_count"] = last ? -1 : step + 1, ["permanent_mission_list"] = PermanentList(u),
					});
				}
			case "api/execute_each_day_mission":
				{
					const string ES = "execute_each_day_mission_status";
					if (dm == null) return Status(ES, "MI400");
					if ((dm.Status != Daily.SELECT && dm.Status != Daily.NOTHING) || u.ExecutedToday >= DAILY_EXECUTE_MAX) return Status(ES, "MI401");
					dm.Status = Daily.EXECUTING; dm.Start = DateTime.Now; dm.Complete = dm.Start.AddMinutes(MissionTime(dm.MissionId, "time")); u.ExecutedToday++;
					return Status(ES, "MI200", DailyList(u, new JsonObject { ["mission_id"] = dm.MissionId, ["start_execute_date_time"] = Fmt(dm.Start), ["time_to_complete"] = Fmt(dm.Complete) }));
				}
			case "api/complete_each_day_mission_time":
				{
					var done = u.Daily.FirstOrDefault(x => x.Status == Daily.COMPLETED);
					return Status("complete_mission_reward_status", done != null ? "MI200" : "MI403", DailyList(u, new JsonObject { ["mission_id"] = done?.MissionId ?? -1 }));
				}
			case "api/complete_each_day_mission_rune":
				{
					// MI401 = not started, MI402 = not enough runes, MI403 = its time is already up (completed).
					const string CS = "complete_mission_reward_status";
					if (dm == null) return Status(CS, "MI400");
					if (dm.Status == Daily.COMPLETED) return Status(CS, "MI403");
					if (dm.Status != Daily.EXECUTING) return Status(CS, "MI401");
					int cost = MissionTime(dm.MissionId, "cost");
					if (u.Item(RUNE) < cost) return Status(CS, "MI402");
					u.AddItem(RUNE, -cost); dm.Status = Daily.ENFORCED_COMPLETED;
					return Status(CS, "MI200", DailyList(u, new JsonObject { ["mission_id"] = dm.MissionId, ["item_count"] = u.Item(RUNE) }));
				}
			case "api/receive_each_day_mission_reward":
				{
					// The received mission leaves the list; a new SELECT mission takes its place.
					const string RS = "receive_mission_reward_status";
					if (dm == null) return Status(RS, "MI400");
					if (dm.Status != Daily.COMPLETED && dm.Status != Daily.ENFORCED_COMPLETED) return Status(RS, "MI401");
					GiveRewards(u, Row("each_day_mission_table", dm.MissionId));
					int at = u.Daily.IndexOf(dm);
					u.Daily.RemoveAt(at);
					var next = PickDaily(DateTime.Now.DayOfYear + u.ExecutedToday * 5, u.Daily.Select(x => x.MissionId).Append(dm.MissionId).ToHashSet(), 1);
					if (next.Count > 0 && u.Daily.All(x => x.MissionId != next[0])) u.Daily.Insert(at, new DailyMission { MissionId = next[0], Status = Daily.SELECT });
					return Status(RS, "MI200", DailyList(u, new JsonObject { ["mission_id"] = dm.MissionId }));
				}
			case "api/shuffle_each_day_mission":
				{
					// Replaces the SELECT missions; free shuffles first, then each costs runes.
					const string SS = "shuffle_each_day_mission_status";
					var keep = u.Daily.Where(x => x.Status != Daily.SELECT).ToList();
					if (keep.Count == u.Daily.Count) return Status(SS, "MI401");
					int cost = u.ShufflesToday < Config("each_day_mission_free_shuffle", 1) ? 0 : Config("each_day_mission_shuffle_cost", 3);
					if (u.Item(RUNE) < cost) return Status(SS, "MI402");
					u.AddItem(RUNE, -cost); u.ShufflesToday++;
					var fresh = PickDaily(DateTime.Now.DayOfYear + u.ShufflesToday * 3, u.Daily.Select(x => x.MissionId).ToHashSet(), u.Daily.Count - keep.Count);
					u.Daily = keep.Concat(fresh.Where(id => keep.All(k => k.MissionId != id)).Select(id => new DailyMission { MissionId = id, Status = Daily.SELECT })).ToList();
					return Status(SS, "MI200", DailyList(u));
				}

			case "api/check_play_reward": return Status("check_reward_status", "RE200", new JsonObject { ["user_play_reward_list"] = PlayRewards(u), ["play_count"] = DayPlays(u) });
			case "api/check_each_time_video_reward": return Status("check_reward_status", "RE200", new JsonObject { ["user_video_reward_list"] = VideoRewards(u) });
			case "api/accomplish_each_time_video_reward":
				VideoRewards(u); u.VideosToday++;
				return Status("accomplish_reward_status", "RE200", new JsonObject { ["user_video_reward_list"] = VideoRewards(u), ["watched_count"] = u.VideosToday });
			case "api/receive_play_reward":
				{
					// The client sends the highest reward it can take and marks every reward reached as received: all of them are given.
					var row = Row("play_reward_table", r.Int("reward_id", -1));
					int plays = DayPlays(u);
					if (row == null || plays < I(row, "count") || u.PlayRewardsReceived.Contains(I(row, "id"))) return Status("receive_reward_status", "RE400");
					foreach (var x in Rows("play_reward_table").Where(x => I(x, "count") <= plays && !u.PlayRewardsReceived.Contains(I(x, "id"))).ToList())
					{
						u.PlayRewardsReceived.Add(I(x, "id")); GiveRewards(u, x);
					}
					return Status("receive_reward_status", "RE200", new JsonObject { ["reward_id"] = I(row, "id"), ["user_play_reward_list"] = PlayRewards(u), ["play_count"] = plays });
				}
			case "api/receive_login_reward":
				// The day's login bonus went to the mails at its first login; the dialog's receive is answered for that day.
				return Status("receive_reward_status", u.LastLogin.Date == DateTime.Now.Date && u.LoginDays > 0 ? "RE200" : "RE400", new JsonObject { ["login_reward_count"] = LoginRewardDay(u) });
			case "api/receive_each_time_video_reward":
				{
					var row = Row("each_time_video_reward_table", r.Int("reward_id", -1));
					var mine = VideoRewards(u).FirstOrDefault(x => I(x, "video_reward_id") == r.Int("reward_id", -1));
					if (row == null || I(mine, "can_receive") != 1 || !u.VideoRewardsReceived.Add(I(row, "id"))) return Status("receive_reward_status", "RE400");
					GiveRewards(u, row);
					return Status("receive_reward_status", "RE200", new JsonObject { ["reward_id"] = I(row, "id"), ["user_video_reward_list"] = VideoRewards(u) });
				}

			case "api/get_daily_mission_information":
				{
					var charts = Rows("score_table").Select(x => I(x, "id")).ToList();
					var rec = u.Challenges.FirstOrDefault(x => x.Date == Today);
					if (rec == null) u.Challenges.Add(rec = new ChallengeRec { Date = Today, DailyMissionId = int.Parse(DateTime.Now.ToString("yyyyMMdd")), CommonScoreId = charts[DateTime.Now.DayOfYear % charts.Count] });
					return Answer.Ok(new JsonObject { ["is_played"] = rec.Score >= 0, ["daily_mission_id"] = rec.DailyMissionId, ["common_score_id"] = rec.CommonScoreId, ["datetime"] = rec.Date });
				}
			case "api/send_daily_mission_score":
				{
					var rec = u.Challenges.FirstOrDefault(x => x.DailyMissionId == r.Int("daily_mission_id", -1));
					if (rec == null) return Answer.Fail(400, "no such daily mission");
					rec.Score = Math.Max(rec.Score, r.Int("score"));
					return Answer.Ok(new JsonObject { ["daily_mission_id"] = rec.DailyMissionId, ["score"] = rec.Score, ["ranking"] = ChallengeRank(rec) });
				}
			case "api/get_daily_mission_result":
				// every day the user was given a challenge, today's too before it is played (score -1: the calendar shows it unplayed)
				return Answer.Ok(new JsonObject
				{
					["calendar_list"] = new JsonArray(u.Challenges.Select(x => (JsonNode)new JsonObject
					{ ["daily_mission_id"] = x.DailyMissionId, ["score"] = x.Score, ["ranking"] = ChallengeRank(x), ["common_score_id"] = x.CommonScoreId, ["datetime"] = x.Date }).ToArray()),
				});
		}
		return null;
	}

	/// <summary>api/get_point_event_data as ParseRankingData reads it: event_status (STEventStatus; the client's transport overwrites a top-level status: 0 in session until finish_date, then 2 showing the results),
	/// the top 100 and the ten around the user (the user's own row gives its rank on the event screen).</summary>
	Answer EventRanking(Req r, User u)
	{
		int id = r.Int("event_id", -1);
		var ev = Row("point_event_table", id);
		if (ev == null) return Answer.Fail(400, "no such event");
		var ranked = Store.Users.Values.Where(x => x.EventPoints.GetValueOrDefault(id) > 0).OrderByDescending(x => x.EventPoints[id]).ThenBy(x => x.Id).ToList();
		JsonArray Rank(IEnumerable<(User x, int i)> rows) => new JsonArray(rows.Select(p => (JsonNode)new JsonObject
		{
			["username"] = p.x.Id.ToString(), ["nickname"] = p.x.Nickname, ["rank"] = p.i + 1, ["point"] = p.x.EventPoints[id], ["description"] = p.x.ShortDescription,
			["icon_id"] = p.x.IconId, ["honorary_title_id"] = p.x.TitleId, ["player_rank"] = p.x.Rank,
		}).ToArray());
		int mine = ranked.IndexOf(u);
		var all = ranked.Select((x, i) => (x, i)).ToList();
		bool over = DateTime.TryParse(S(ev, "finish_date"), CultureInfo.InvariantCulture, out var finish) && DateTime.Now > finish;
		return Answer.Ok(new JsonObject
		{
			["event_id"] = id, ["point"] = u.EventPoints.GetValueOrDefault(id), ["event_status"] = over ? 2 : 0,
			["top_ranking_list"] = Rank(all.Take(100)), ["user_ranking_list"] = Rank(mine < 0 ? all.Take(0) : all.Skip(Math.Max(0, mine - 5)).Take(11)),
		});
	}

	/// <summary>api/check_home_scene_update_count as ParseHomeSceneUpdateCount reads it.</summary>
	Answer HomeBadges(User u)
	{
		RefreshDaily(u);
		int plays = DayPlays(u);
		return Answer.Ok(new JsonObject
		{
			["mail_count"] = OpenMails(u).Count(), ["news_count"] = Rows("information_table").Count, ["login_reward_count"] = 0,
			["mission_count"] = Rows("permanent_mission_group_table").Count(g => Completed(u, I(g, "id")) > u.MissionReceived.GetValueOrDefault(I(g, "id")))
				+ u.Daily.Count(x => x.Status == Daily.COMPLETED || x.Status == Daily.ENFORCED_COMPLETED),
			["play_reward_count"] = Rows("play_reward_table").Count(x => plays >= I(x, "count") && !u.PlayRewardsReceived.Contains(I(x, "id"))),
			["video_reward_count"] = VideoRewards(u).Count(x => I(x, "can_receive") == 1 && I(x, "is_received") == 0),
		});
	}

	int ChallengeRank(ChallengeRec rec) => 1 + Store.Users.Values.SelectMany(x => x.Challenges).Count(x => x.DailyMissionId == rec.DailyMissionId && x.Score > rec.Score);
}
