/*
 * Chart rows from the score table, cached in memory by id on first request and looked up through
 * GetDataWithId. ReplaceTableData writes JSON rows back into the table in one transaction. Chart
 * file names are built from the music and difficulty columns.
 */
using System.Collections.Generic;
using LitJson;

public class RegularScore : Score
{
	/// <summary>
	/// テーブル名
	/// </summary>
	public static readonly string TABLE_NAME = "score_table";
	
	/// <summary>
	/// insert文
	/// </summary>
	private static readonly string QUERY_INSERT = "INSERT INTO score_table('id', 'music', 'difficulty', 'level') VALUES(?, ?, ?, ?);";
	
	/// <summary>
	/// update文
	/// </summary>
	private static readonly string QUERY_UPDATE = "UPDATE score_table SET 'music' = ?, 'difficulty' = ?, 'level' = ? WHERE id = ?;";

	/// <summary>
	/// Replace文
	/// </summary>
	private static readonly string QUERY_REPLACE = "REPLACE INTO score_table('id', 'music', 'difficulty', 'level') VALUES(?, ?, ?, ?);";
	
	/// <summary>
	/// キャッシュデータ
	/// </summary>
	private static Dictionary<int, RegularScore> _dataList;
	
	/// <summary>
	/// 初期化
	/// </summary>
	public RegularScore()
	{
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public RegularScore(DataRow row)
	{
		this._rowData = row;
	}
	
	#region -Method-
	
	/// <summary>
	/// スコアデータの取得
	/// </summary>
	/// <returns>スコアデータ</returns>
	public static Dictionary<int, RegularScore>.ValueCollection GetDataList()
	{
		// The cache is filled only once, so later calls return the same collection even after
		// ReplaceTableData changes the table. Dictionary.Add throws on a repeated id.
		if (RegularScore._dataList == null) {
			RegularScore._dataList = new Dictionary<int, RegularScore>();
			List<DataRow> row = DatabaseManager.GetInstance().GetTableData(TABLE_NAME);
			
			for (int i = 0; i < row.Count; i++) {
				RegularScore item = new RegularScore(row[i]);
				RegularScore._dataList.Add(item.id, item);
			}
		}
		return RegularScore._dataList.Values;
	}

	/// <summary>
	/// 指定したデータを取得
	/// </summary>
	public static RegularScore GetDataWithId(int id)
	{
		// Called first so the cache exists before _dataList is read; a missing id gives null
		// rather than throwing.
		GetDataList();
		if (_dataList.ContainsKey(id)) {
			return RegularScore._dataList[id];
		}
		return null;
	}

	/// <summary>
	/// データの挿入
	/// </summary>
	public static void ReplaceTableData(JsonData datas)
	{
		SQLiteDB myDataBase = DatabaseManager.myDataBase;
		myDataBase.BeginTransaction();
		SQLiteQuery insertQuery = myDataBase.CompileStatement(QUERY_REPLACE);
		// Each row binds four 1-based parameters, runs, and is reset so the one compiled statement
		// can be reused, and REPLACE overwrites a row with the same id. A JSON value of the wrong
		// type makes the LitJson cast throw, and the catch then rolls back every row of the batch
		// without reporting it.
		try {
			for (int i = 0; i < datas.Count; i++) {
				insertQuery.BindAt(1, (int)datas[i]["id"]);
				insertQuery.BindAt(2, (int)datas[i]["music"]);
				insertQuery.BindAt(3, (string)datas[i]["difficulty"]);
				insertQuery.BindAt(4, (int)datas[i]["level"]);
				insertQuery.ExecuteNonQuery();
				insertQuery.Reset();
			}
			myDataBase.CommitTransaction();
		} catch {
			myDataBase.RollBackTransaction();
		} finally {
			// Runs on success and failure alike, releasing the statement and closing the database.
			insertQuery.Release();
			myDataBase.Close();
		}
	}
	
	public override string GetScoreJsonFileName()
	{
		// The charts are saved under the ST name: music 12 with difficulty "H" gives "STE_012_H.json".
		return "STE_" + this.music.ToString("D3") + "_" + this.difficulty + ".json";
	}
	#endregion
}
