/*
 * Sub-chapter rows (chapter, name, paid flag, product id) from the sub-chapter table, keeping only
 * rows whose is_active column is 1. GetDataList builds an id-keyed cache once. GetPayItemList
 * builds a second cached list of the paid ones by rereading the table and taking each entry from
 * that cache. ReplaceTableData writes JSON rows back in one transaction and logs any failure.
 */
using System.Collections.Generic;
using LitJson;

public class SubChapter : CommonModel
{
	/// <summary>
	/// テーブル名
	/// </summary>
	public static readonly string TABLE_NAME = "subchapter_table";
	
	/// <summary>
	/// insert文
	/// </summary>
	private static readonly string QUERY_INSERT = "INSERT INTO subchapter_table('id', 'chapter', 'name', 'is_pay', 'product_id') VALUES(?, ?, ?, ?, ?); ";
	
	/// <summary>
	/// update文
	/// </summary>
	private static readonly string QUERY_UPDATE = "UPDATE subchapter_table SET 'chapter' = ?, 'name' = ?, 'is_pay' = ?, 'product_id = ? WHERE id = ?;";

	/// <summary>
	/// Replace文
	/// </summary>
	private static readonly string QUERY_REPLACE = "REPLACE INTO subchapter_table('id', 'chapter', 'name', 'is_pay', 'product_id') VALUES(?, ?, ?, ?, ?);";

	/// <summary>
	/// キャッシュデータ
	/// </summary>
	private static Dictionary<int, SubChapter> _dataList;

	/// <summary>
	/// Paid sub-chapters in table row order, built once by GetPayItemList and not rebuilt
	/// afterwards.
	/// </summary>
	private static List<SubChapter> _payItemList;
	
	public List<Music> musicList;

	/// <summary>
	/// 初期化
	/// </summary>
	public SubChapter()
	{
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public SubChapter(DataRow row)
	{
		this._rowData = row;
	}
	
	#region -Accessor-

	/// <summary>
	/// チャプター
	/// </summary>
	public int chapter
	{
		get {return this.GetInt("chapter");}
	}

	/// <summary>
	/// 名称
	/// </summary>
	public string name
	{
		get {return this.GetString("name");}
	}

	/// <summary>
	/// 課金要素かどうか
	/// </summary>
	public bool isPay
	{
		get {return this.GetBool("is_pay");}
	}

	/// <summary>
	/// インアップID 
	/// </summary>
	public string productId
	{
		get {return this.GetString("product_id");}
	}

	#endregion
	
	#region -Method-
	
	/// <summary>
	/// サブチャプターデータの取得
	/// </summary>
	/// <returns>サブチャプターデータ</returns>
	public static Dictionary<int, SubChapter>.ValueCollection GetDataList()
	{
		if (SubChapter._dataList == null) {
			SubChapter._dataList = new Dictionary<int, SubChapter>();
			List<DataRow> row = DatabaseManager.GetInstance().GetTableData(TABLE_NAME);

			for (int i = 0; i < row.Count; i++) {

				// The cast needs is_active to be stored as a boxed int; any other value type
				// throws. Inactive rows are left out, so GetDataWithId returns null for them.
				if((int)row[i]["is_active"] != 1) {
					continue;
				}

				SubChapter item = new SubChapter(row[i]);
				SubChapter._dataList.Add(item.id, item);
			}
		}
		return SubChapter._dataList.Values;
	}

	public static List<SubChapter> GetPayItemList()
	{
		if (SubChapter._payItemList == null) {
			_payItemList = new List<SubChapter>();
			List<DataRow> row = DatabaseManager.GetInstance().GetTableData(TABLE_NAME);
			
			for (int i = 0; i < row.Count; i++) {
				
				if((int)row[i]["is_active"] != 1) {
					continue;
				}

				// Because this uses the same is_active filter as GetDataList, the lookup finds the
				// cached object, so this list shares instances with the id cache.
				var subchapter = GetDataWithId((int)row[i]["id"]);

				// isPay is true only when is_pay holds the int 1.
				if(subchapter.isPay) {
					_payItemList.Add(subchapter);
				}
			}
		}

		return SubChapter._payItemList;
	}

	/// <summary>
	/// 指定したデータを取得
	/// </summary>
	public static SubChapter GetDataWithId(int id)
	{
		GetDataList();
		if (_dataList.ContainsKey(id)) {
			return SubChapter._dataList[id];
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
		// is_active is not among the REPLACE columns, so a replaced row takes whatever default the
		// table schema gives that column.
		SQLiteQuery insertQuery = myDataBase.CompileStatement(QUERY_REPLACE);
		try {
			// Binds five 1-based parameters per row in the column order of the REPLACE statement,
			// then resets for the next row. A failed cast or execute logs the exception and rolls
			// back the whole batch.
			for (int i = 0; i < datas.Count; i++) {
				insertQuery.BindAt(1, (int)datas[i]["id"]);
				insertQuery.BindAt(2, (int)datas[i]["chapter"]);
				insertQuery.BindAt(3, (string)datas[i]["name"]);
				insertQuery.BindAt(4, (int)datas[i]["is_pay"]);
				insertQuery.BindAt(5, (string)datas[i]["product_id"]);
				insertQuery.ExecuteNonQuery();
				insertQuery.Reset();
			}
			myDataBase.CommitTransaction();
		} catch (System.Exception e) {
			UnityEngine.Debug.Log("e : " + e);
			myDataBase.RollBackTransaction();
		} finally {
			insertQuery.Release();
			myDataBase.Close();
		}
	}
	
	#endregion
}
