/*
 * Records play results as rows of user_playlog_table, with a static id-keyed cache loaded lazily
 * from the database. Building a model from PlayData assigns the next id and adds it to the cache
 * only, while InsertData writes it to SQLite in its own transaction. GetLocalJsonData serialises
 * every cached log, and RemoveAll empties both the table and the cache so the next access reloads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserPlayLogModel : CommonModel
{
	public UserPlayLogModel ()
	{
	}

	public UserPlayLogModel (DataRow row)
	{
		_rowData = row;
	}
	/// <summary>
	/// The id is the cache's count plus one, read through GetDataList so the cache is first loaded
	/// from the database; with three logs cached, the new row gets id 4. Both flags are stored as
	/// ints, and the rank is derived from the play score.
	/// </summary>
	public UserPlayLogModel (PlayData data)
	{
		DataRow newRow = new DataRow ();
		newRow.Add ("id", GetDataList ().Count + 1);
		newRow.Add ("music", data.music.id);
		newRow.Add ("score", data.score.id);
		newRow.Add ("play_score", data.playScore);
		newRow.Add ("combo_count", data.comboCount);
		newRow.Add ("perfect_count", data.perfectCount);
		newRow.Add ("great_count", data.greatCount);
		newRow.Add ("miss_count", data.missCount);
		newRow.Add ("is_fullcombo", DataUtility.ConvertBoolToInt (data.GetIsFullCombo ()));
		newRow.Add ("is_allperfect", DataUtility.ConvertBoolToInt (data.GetIsAllPerfect ()));
		newRow.Add ("rank", ResultSceneController.GetRankWithScore (data.playScore));
		_rowData = newRow;
		// Adds the new model to the cache without touching the database; if an entry with the same
		// id is already there, that entry stays.
		if (!_dataList.ContainsKey (this.id)) {
			_dataList.Add (this.id, this);
		}
	}

	public static readonly string TABLE_NAME = "user_playlog_table";

	/// <summary>
	/// INSERT OR IGNORE leaves any existing row with the same id unchanged; InsertData binds the
	/// eleven placeholders in this column order.
	/// </summary>
	private static readonly string QUERY_INSERT = "INSERT OR IGNORE INTO user_playlog_table" +
		"('id', 'music', 'score', 'play_score', 'combo_count', 'perfect_count', 'great_count', 'miss_count', 'is_fullcombo', 'is_allperfect', 'rank') " +
		"VALUES" +
		"(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?);";

	private static readonly string QUERY_UPDATE = "UPDATE user_playlog_table SET " +
		"'score' = ?, 'play_score' = ?, 'combo_count' = ?, perfect_count = ?, great_count = ?, miss_count = ?, 'is_fullcombo' = ?, 'is_allperfect' = ? 'rank' = ? " +
		"WHERE id = ?;";

	private static readonly string QUERY_REPLACE = "REPLACE INTO user_playlog_table" +
		"(''id', 'music', 'score', 'play_score', 'combo_count', 'perfect_count', 'great_count', 'miss_count', 'is_fullcombo', 'is_allperfect', 'rank') " +
		"VALUES" +
		"(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?);";

	/// <summary>
	/// Null until GetDataList first runs, and null again after RemoveAll.
	/// </summary>
	private static Dictionary<int, UserPlayLogModel> _dataList;  
	public static Dictionary<int, UserPlayLogModel>.ValueCollection GetDataList ()
	{
		// All table rows are loaded once, and later calls return the cached values even if the
		// table changes. Where rows repeat an id, the first one read is kept.
		if (_dataList == null) {
			_dataList = new Dictionary<int, UserPlayLogModel> ();
			List<DataRow> dataList = DatabaseManager.GetInstance ().GetTableData (TABLE_NAME);
			for (int i = 0; i < dataList.Count; i++) {
				UserPlayLogModel userPlayLogModel = new UserPlayLogModel (dataList [i]);
				if (!_dataList.ContainsKey (userPlayLogModel.id)) {
					_dataList.Add (userPlayLogModel.id, userPlayLogModel);
				}
			}
		}
		return _dataList.Values;    
	}

	/// <summary>
	/// Uses the keys music_id and score_id rather than the row's music and score, and turns both
	/// flags into ints.
	/// </summary>
	public JSONObject ToJsonData ()
	{
		JSONObject jsonData = new JSONObject ();
		jsonData.AddField ("music_id", musicId); 
		jsonData.AddField ("score_id", scoreId); 
		jsonData.AddField ("play_score", playScore); 
		jsonData.AddField ("combo_count", comboCount); 
		jsonData.AddField ("perfect_count", perfectCount); 
		jsonData.AddField ("great_count", greatCount); 
		jsonData.AddField ("miss_count", missCount); 
		jsonData.AddField ("is_fullcombo", DataUtility.ConvertBoolToInt (isFullCombo)); 
		jsonData.AddField ("is_allperfect", DataUtility.ConvertBoolToInt (isAllPerfect)); 
		jsonData.AddField ("rank", rank);
		return jsonData;
	}

	public static JSONObject GetLocalJsonData ()
	{
		JSONObject jsonData = new JSONObject (JSONObject.Type.ARRAY);
		foreach (UserPlayLogModel userPlayLogModel in UserPlayLogModel.GetDataList()) {
			jsonData.Add (userPlayLogModel.ToJsonData ());
		}
		return jsonData;
	}

	public void SetData ()
	{
		// Does only what InsertData does.
		InsertData ();
	}

	public void InsertData ()
	{
		// Everything runs in one transaction. Any exception rolls it back and is not rethrown, and
		// the finally block releases the statement and closes the database on both paths.
		SQLiteDB db = DatabaseManager.myDataBase;
		db.BeginTransaction ();
		SQLiteQuery statement = db.CompileStatement (QUERY_INSERT);
		try {
			// Placeholders are 1-based and follow the column order of QUERY_INSERT.
			statement.BindAt (1, id);
			statement.BindAt (2, musicId);
			statement.BindAt (3, scoreId);
			statement.BindAt (4, playScore);
			statement.BindAt (5, comboCount);
			statement.BindAt (6, perfectCount);
			statement.BindAt (7, greatCount);
			statement.BindAt (8, missCount);
			statement.BindAt (9, DataUtility.ConvertBoolToInt (isFullCombo));
			statement.BindAt (10, DataUtility.ConvertBoolToInt (isAllPerfect));
			statement.BindAt (11, rank);

			statement.ExecuteNonQuery ();
			statement.Reset ();
			db.CommitTransaction ();
		} catch (Exception e) {
			db.RollBackTransaction ();
		} finally {
			statement.Release ();
			db.Close ();
		}
	}

	public static void RemoveAll ()
	{
		// Deletes the table's rows, then drops the cache so the next GetDataList rereads the
		// table.
		DatabaseManager.GetInstance ().DeleteTableData (TABLE_NAME);
		if (_dataList != null) {
			_dataList.Clear ();
		}
		_dataList = null;
	}

	/// <summary>
	/// Each property below reads or writes one row key, named as the matching table column.
	/// </summary>
	public int musicId {
		get { 
			return GetInt ("music");
		}
		set {
			SetInt ("music", value);
		}
	}

	public int scoreId {
		get { 
			return GetInt ("score");
		}
		set {
			SetInt ("score", value);
		}
	}

	public int playScore {
		get { 
			return GetInt ("play_score");
		}
		set {
			SetInt ("play_score", value);
		}
	}

	public int comboCount {
		get { 
			return GetInt ("combo_count");
		}
		set {
			SetInt ("combo_count", value);
		}
	}

	public int perfectCount {
		get { 
			return GetInt ("perfect_count");
		}
		set {
			SetInt ("perfect_count", value);
		}
	}

	public int greatCount {
		get { 
			return GetInt ("great_count");
		}
		set {
			SetInt ("great_count", value);
		}
	}

	public int missCount {
		get { 
			return GetInt ("miss_count");
		}
		set {
			SetInt ("miss_count", value);
		}
	}

	public bool isFullCombo {
		get { 
			return GetBool ("is_fullcombo");
		}
		set {
			SetBool ("is_fullcombo", value);
		}
	}

	public bool isAllPerfect {
		get { 
			return GetBool ("is_allperfect");
		}
		set {
			SetBool ("is_allperfect", value);
		}
	}

	public string rank {
		get { 
			return GetString ("rank");
		}
		set { 
			SetString ("rank", value);
		}
	}
}
