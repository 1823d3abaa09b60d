// Stand-in for the game's server: the state it keeps (users, sessions, csrf tokens, and each user's data), in memory and optionally in a JSON file.
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Nodes;

namespace GameServer;

public class ScoreRec { public int Score, HighScore, IsFullCombo, IsAllPerfect, PlayCount; public string HighRank = ""; }
public class Character { public int Level = 1, Exp, SkinId; }
public class Mail { public int Id, ItemKind, ItemId, ItemCount; public string Title = "", Description = ""; public DateTime Limit; public bool Received; }
public class DailyMission { public int MissionId, Status; public DateTime Start, Complete; }
public class ChallengeRec { public int DailyMissionId, CommonScoreId, Score = -1; public string Date = ""; }

public class User
{
	public int Id;
	public string Password = "", AssignKey = "", DeviceName = "", DeviceOs = "", DeviceToken = "", ClientVersion = "", Language = "";
	public bool IsStaff, IsTest;
	public string Nickname = "", ShortDescription = "";
	public int FavoriteMusic = -1, Rank = 1, Exp, Rating, FullComboCount, CurrentCharacterId = 1, IconId = 1, TitleId = 1, FriendMax = 20;
	// All plays; each rise is also counted for the day it happens (play rewards count the day's plays).
	[JsonIgnore] public int PlayCount { get => TotalPlays; set { string d = Day; DayPlays = PlaysOn(d) + Math.Max(0, value - TotalPlays); PlayDay = d; TotalPlays = value; } }
	public int TotalPlays, DayPlays;
	public string PlayDay = "";
	public int PlaysOn(string day) => PlayDay == day ? DayPlays : 0;
	public static string Day => DateTime.Now.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
	public long TotalScore;
	public double MasterVersion, ScoreVersion;
	public DateTime LastLogin;
	public int LoginDays;
	public Dictionary<int, int> Items = new();
	public Dictionary<int, Character> Characters = new();
	public HashSet<int> Skins = new(), Icons = new(), Titles = new(), Friends = new(), AppliedTo = new();
	public Dictionary<int, ScoreRec> Scores = new();
	public List<JsonObject> PlayLogs = new();
	public List<Mail> Mails = new();
	public Dictionary<int, int> MissionReceived = new();
	public List<DailyMission> Daily = new();
	public string DailyDay = "";
	public int ShufflesToday, ExecutedToday;
	public HashSet<int> PlayRewardsReceived = new(), VideoRewardsReceived = new();
	public string PlayRewardDay = "";
	public int VideosToday;
	public string VideoDay = "", FreeItemDay = "";
	public Dictionary<int, int> EventPoints = new();
	public List<ChallengeRec> Challenges = new();
	public string CloudPhrase;
	public bool BackupRestored;
	public int Activity;
	public int Item(int id) => Items.GetValueOrDefault(id);
	public void AddItem(int id, int n) => Items[id] = Item(id) + n;
}

public class Store
{
	public Dictionary<int, User> Users = new();
	public Dictionary<string, int> Sessions = new();
	public Dictionary<string, int> Csrf = new();   // token -> user id bound at login (0 = none yet)
	public List<JsonObject> Contacts = new(), PurchaseLogs = new();
	public int NextUserId = 10000001, NextMailId = 1, NextActivityId = 1;
	public string RsaKey;
	string _path;
	static readonly JsonSerializerOptions Opts = new() { IncludeFields = true };

	public static Store Load(string path)
	{
		Store s = !string.IsNullOrEmpty(path) && File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), Opts) : new Store();
		s._path = path;
		return s;
	}

	public void SaveIfSet()
	{
		if (!string.IsNullOrEmpty(_path)) File.WriteAllText(_path, JsonSerializer.Serialize(this, Opts));
	}
}
