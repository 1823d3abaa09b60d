/*
 * Purchased sub-chapters, one row per purchase in user_payment_table, cached in memory keyed by
 * sub-chapter id rather than by row id. Lookups and IsPayedWithSubChapterId test that cache.
 * AddData inserts a new purchase, reads the row back and adds it to the cache. ReplaceTableData
 * and UpdateData write only to the database and leave the cache as it is.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class UserPaymentModel : CommonModel
{
	/// <summary>
	/// テーブル名
	/// </summary>
	public static readonly string TABLE_NAME = "user_payment_table";
	
	/// <summary>
	/// insert文
	/// </summary>
	private static readonly string QUERY_INSERT = "INSERT OR IGNORE INTO user_payment_table(id, subchapter) VALUES(?, ?);";

	/// <summary>
	/// update文
	/// </summary>
	private static readonly string QUERY_UPDATE = "UPDATE user_payment_table SET subchapter = ? WHERE id = ?;";

	/// <summary>
	/// Replace文
	/// </summary>
	private static readonly string QUERY_REPLACE = "REPLACE INTO user_payment_table(id, subchapter) VALUES(?, ?);";
	
	/// <summary>
	/// キャッシュデータ
	/// </summary>
	private static Dictionary<int, UserPaymentModel> _dataList;

	/// <summary>
	/// 初期化
	/// </summary>
	public UserPaymentModel()
	{
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public UserPaymentModel(DataRow row)
	{
		this._rowData = row;
	}
	
	#region -Accessor-
	
	/// <summary>
	/// サブチャプターID
	/// </summary>
	public int subchapter
	{
		get {return this.GetInt("subchapter");}
		set {this.SetInt("subchapter", value);}
	}
	#endregion
	
	#region -Method-
	
	/// <summary>
	/// 購入データの取得
	/// </summary>
	/// <returns>購入データ</returns>
	public static Dictionary<int, UserPaymentModel>.ValueCollection GetDataList()
	{
		if (UserPaymentModel._dataList == null) {
			UserPaymentModel._dataList = new Dictionary<int, UserPaymentModel>();
			List<DataRow> row = DatabaseManager.GetInstance().GetTableData(TABLE_NAME);
			
			for (int i = 0; i < row.Count; i++) {
				UserPaymentModel item = new UserPaymentModel(row[i]);
				// Keyed by the subchapter column, so two rows for the same sub-chapter make
				// Dictionary.Add throw.
				UserPaymentModel._dataList.Add(item.subchapter, item);
			}
		}
		return UserPaymentModel._dataList.Values;
	}
	
	/// <summary>
	/// 指定したデータを取得
	/// </summary>
	public static UserPaymentModel GetDataWithSubChapterId(int id)
	{
		GetDataList();
		if (_dataList.ContainsKey(id)) {
			return _dataList[id];
		}
		return null;
	}

	public static bool IsPayedWithSubChapterId(int subchapterId)
	{
		GetDataList ();

		if (_dataList == null) {
			return false;
		}

		// True when any cached row names this sub-chapter.
		return _dataList.ContainsKey (subchapterId);
	}
	
	public static UserPaymentModel AddData(int id)
	{
        GetDataList();
        // The id here is a sub-chapter id; an existing purchase is returned without touching the
        // database.
        if (_dataList.ContainsKey(id)) {
			return _dataList[id];
		}

		int lastRowid = InsertData(id);

        // The row is read back by the row id InsertData chose, and the cache stores it under its
        // subchapter value.
        DataRow row    = DatabaseManager.GetInstance().SelectRowData(TABLE_NAME, lastRowid);
        UserPaymentModel data = new UserPaymentModel(row);
        _dataList.Add(data.subchapter, data);
        return data;
	}

	/// <summary>
	/// データの挿入
	/// </summary>
	public static void ReplaceTableData(JsonData datas)
	{
		SQLiteDB myDataBase = DatabaseManager.myDataBase;
		myDataBase.BeginTransaction();
		Debug.Log( "datas : " + datas.ToJson() );
		SQLiteQuery insertQuery = myDataBase.CompileStatement(QUERY_REPLACE);
		try {
			// Each entry binds the row id and sub-chapter, runs, and resets; any failure logs the
			// exception and rolls back the whole batch.
			for (int i = 0; i < datas.Count; i++) {
				insertQuery.BindAt(1, (int)datas[i]["id"]);
				insertQuery.BindAt(2, (int)datas[i]["subchapter"]);
				insertQuery.ExecuteNonQuery();
				insertQuery.Reset();
			}
			myDataBase.CommitTransaction();
		} catch (System.Exception e){
			Debug.Log("e : " + e);
			myDataBase.RollBackTransaction();
		} finally {
			insertQuery.Release();
			myDataBase.Close();
		}
	}

	public void UpdateData()
	{
		SQLiteDB myDataBase = DatabaseManager.myDataBase;
		myDataBase.BeginTransaction();
		SQLiteQuery updateQuery = myDataBase.CompileStatement(QUERY_UPDATE);
		// Rewrites the subchapter column of the row with this id; a failure is rolled back with no
		// log and no rethrow.
		try {
			updateQuery.BindAt(1, this.subchapter);
			updateQuery.BindAt(2, this.id);
			updateQuery.ExecuteNonQuery();
			updateQuery.Reset();
			myDataBase.CommitTransaction();
		} catch {
			myDataBase.RollBackTransaction();
		} finally {
			updateQuery.Release();
			myDataBase.Close();
		}
	}

	public static int InsertData(int subchapter_id)
	{
        // The new row id is one past the cached count, so 3 cached purchases give id 4.
        int lastRowid = GetDataList().Count + 1;

		SQLiteDB myDataBase = DatabaseManager.myDataBase;
		myDataBase.BeginTransaction();
		SQLiteQuery insertQuery = myDataBase.CompileStatement(QUERY_INSERT);
		try {
			insertQuery.BindAt(1, lastRowid);
			insertQuery.BindAt(2, subchapter_id);
			insertQuery.ExecuteNonQuery();
			insertQuery.Reset();
			myDataBase.CommitTransaction();
            // The finally block still runs before this value is returned, releasing the statement
            // and closing the database.
            return lastRowid;
		} catch {
			myDataBase.RollBackTransaction();
            // The same id is returned after a rollback, so AddData still goes on to read that row
            // id back.
            return lastRowid;
		} finally {
			insertQuery.Release();
			myDataBase.Close();
		}
	}
	#endregion
}
