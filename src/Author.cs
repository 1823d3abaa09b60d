/*
 * Author rows from author_table are cached in a static dictionary keyed by id, and that cache is
 * loaded on the first lookup and only when it is null. ReplaceTableData writes JSON rows with
 * REPLACE inside one transaction, rolling back on any exception.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Author model
/// </summary>
public class Author : CommonModel
{
	/// <summary>
	/// Null until the first GetDataList call, then filled once and reused.
	/// </summary>
	private static Dictionary<int, Author> _dataList;

	public Author () {}

	public Author(DataRow row) {
		_rowData = row;
	}

	public static readonly string TABLE_NAME = "author_table";
	private static readonly string QUERY_INSERT = "INSERT INTO author_table('id', 'name') VALUES(?, ?);";
	private static readonly string QUERY_UPDATE = "UPDATE author_table SET 'name' = ? WHERE id = ?;";
	/// <summary>
	/// REPLACE inserts a row, or overwrites the row with the same id.
	/// </summary>
	private static readonly string QUERY_REPLACE = "REPLACE INTO author_table('id', 'name') VALUES(?, ?);";

	/// <summary>
	/// テーブルの全データを取得する。
	/// </summary>
	/// <returns>作者毎のリスト</returns>
	public static Dictionary<int, Author>.ValueCollection GetDataList()
	{
		if (_dataList == null)
		{
			_dataList = new Dictionary<int, Author>();
			List<DataRow> list = DatabaseManager.GetInstance ().GetTableData(TABLE_NAME);
			for (int i = 0; i < list.Count; i++)
			{
				Author data = new Author(list[i]);
				// Dictionary.Add throws on a duplicate id, which would leave _dataList partly
				// filled and non-null.
				_dataList.Add(data.id, data);
			}
		}

		return _dataList.Values;
	}

	/// <summary>
	/// idを指定してデータを取得する。
	/// </summary>
	/// <param name="id">主キー</param>
	/// <returns>Ｈｉｔデータ</returns>		
	public static Author GetDataWithId(int id)
	{
		// Makes sure the cache is loaded; an unknown id returns null.
		GetDataList();
		if (_dataList.ContainsKey(id))
		{
			return _dataList[id];
		}
		return null;
	}

	/// <summary>
	/// テーブルのデータを置換する。
	/// </summary>
	/// <param name="datas">置換用データ配列</param>
	public static void ReplaceTableData(JsonData datas)
	{
		SQLiteDB db = DatabaseManager.myDataBase;
		db.BeginTransaction();
		SQLiteQuery query = db.CompileStatement(QUERY_REPLACE);
		try
		{
			for (int i = 0; i < datas.Count; i++)
			{
				// Each element needs an int "id" and a string "name"; a failed cast is caught
				// below and rolls back the whole batch.
				query.BindAt(1, (int)datas[i]["id"]);
				query.BindAt(2, (string)datas[i]["name"]);
				query.ExecuteNonQuery();
				// Reset lets the compiled statement be bound again for the next row.
				query.Reset();
			}
			db.CommitTransaction();
		}
		catch (System.Exception e)
		{
			Debug.Log("e : " + e.ToString());
			db.RollBackTransaction();
		}
		finally
		{
			query.Release();
			// Runs after success and after failure alike, releasing the statement and closing
			// DatabaseManager.myDataBase.
			db.Close();
		}
	}

	/// <summary>
	/// 名前
	/// </summary>
	public string name {
		// Read through CommonModel.GetString from the wrapped row's "name" column.
		get { return GetString("name"); }
	}
}
