using System;
using System.IO;
using LitJson;
using Xunit;

// Needs in the build: UserScore, CommonModel, SuperModel, DatabaseManager (and what they reach: GameSceneConstants,
// DataUtility, RegularScore/EventScore/Music, DataManager...), the SQLite wrapper stand-in (stubs/Plugins/SQLite)
// and the engine stand-in's Application paths.
// Each test points the game's shared database at a new file in its own folder; the two tables the rules read are
// made here with the columns the models' SQL names.
[Collection("PersistentDataPath")]
public class SqliteModelTests : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "sqlite-models-" + Guid.NewGuid().ToString("N"));

	public SqliteModelTests()
	{
		Directory.CreateDirectory(dir);
		SQLiteDB db = DatabaseManager.myDataBase;
		db.Open(Path.Combine(dir, "models.db"));
		db.ExecuteQueryExec(
			"CREATE TABLE IF NOT EXISTS score_table (id INTEGER PRIMARY KEY, music INTEGER, difficulty TEXT, level INTEGER);" +
			"CREATE TABLE IF NOT EXISTS user_score_table (id INTEGER PRIMARY KEY, score INTEGER, high_score INTEGER, high_rank TEXT, is_fullcombo INTEGER, is_allperfect INTEGER);");
		db.Close();
		UserScore.GetDataList(true);
	}

	public void Dispose()
	{
		DatabaseManager.myDataBase.Close();
		// The next test is a new app: it opens its own database under its own persistentDataPath.
		typeof(DatabaseManager).GetField("_myDataBase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	static void AddCharts(params int[] ids)
	{
		SQLiteDB db = DatabaseManager.myDataBase;
		db.BeginTransaction();
		SQLiteQuery q = db.CompileStatement("INSERT INTO score_table (id, music, difficulty, level) VALUES (?, ?, ?, ?);");
		foreach (int id in ids)
		{
			q.BindAt(1, id); q.BindAt(2, 1); q.BindAt(3, "N"); q.BindAt(4, 5);
			q.ExecuteNonQuery();
			q.Reset();
		}
		db.CommitTransaction();
		q.Release();
		db.Close();
	}

	[Fact]
	public void ServerScoresTakeTheirRankFromTheBestScoreAndStatsCountOnlyKnownCharts()
	{
		AddCharts(10, 11, 12);
		UserScore.ReplaceTableData(JsonMapper.ToObject(
			"[{\"id\":1,\"score\":10,\"high_score\":960000,\"high_rank\":\"B\",\"is_fullcombo\":1,\"is_allperfect\":1}," +
			" {\"id\":2,\"score\":11,\"high_score\":0,\"high_rank\":\"S\",\"is_fullcombo\":0,\"is_allperfect\":0}," +
			" {\"id\":3,\"score\":12,\"high_score\":910000,\"high_rank\":\"S\",\"is_fullcombo\":1,\"is_allperfect\":0}," +
			" {\"id\":4,\"score\":99,\"high_score\":990000,\"high_rank\":\"\",\"is_fullcombo\":1,\"is_allperfect\":1}]"));
		UserScore.GetDataList(true);

		Assert.Equal("S", UserScore.GetDataWithScoreId(10).hiRank); // derived from 960000, not the sent "B"
		Assert.Equal("S", UserScore.GetDataWithScoreId(11).hiRank); // a zero best keeps the sent rank
		Assert.Equal("A", UserScore.GetDataWithScoreId(12).hiRank);

		DatabaseManager dm = DatabaseManager.GetInstance();
		Assert.Equal(2, dm.GetSRankCount());      // chart 99 is not in score_table
		Assert.Equal(2, dm.GetFullComboCount());
		Assert.Equal(1, dm.GetAllPerfectCount());
		Assert.Equal(960000 + 910000, dm.GetTotalScore());
	}

	[Fact]
	public void AChartsFirstRowStartsEmptyAndKeepsTheBestThatIsWritten()
	{
		UserScore fresh = UserScore.GetDataWithScoreId(21);
		Assert.Equal(21, fresh.score);
		Assert.Equal(0, fresh.hiScore);
		Assert.Equal("", fresh.hiRank);
		Assert.True(fresh.IsAchieveHiRank(UserScore.RANK_D));

		fresh.hiScore = 850000;
		fresh.hiRank = UserScore.RANK_B;
		fresh.isFullCombo = true;
		fresh.UpdateData();

		Assert.Single(UserScore.GetDataList(true));
		UserScore back = UserScore.GetDataWithScoreId(21);
		Assert.Equal(850000, back.hiScore);
		Assert.Equal("B", back.hiRank);
		Assert.True(back.isFullCombo);
		Assert.False(back.isAllPerfect);
		Assert.False(back.IsAchieveHiRank(UserScore.RANK_C));
		Assert.True(back.IsAchieveHiRank(UserScore.RANK_A));
	}
}
