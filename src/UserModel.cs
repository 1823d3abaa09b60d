/*
 * The single user record kept in user_table. GetUserData caches the first row, the properties read
 * and change that cached row, and UpdateData writes all its columns back by id. InsertNullData
 * creates a blank row with id 1, and ReplaceTableData rebuilds row 1 from JSON, taking only the
 * play count and the ads-hide flag. None of the writing methods replace the cached object;
 * GetUserData(true) rereads it.
 */
using System.Collections.Generic;
using LitJson;

public class UserModel : CommonModel
{
	public static readonly string TABLE_NAME = "user_table";
	/// <summary>
	/// INSERT OR IGNORE leaves an existing row with the same id untouched.
	/// </summary>
	private static readonly string QUERY_INSERT = "INSERT OR IGNORE INTO user_table('id', 'username', 'email', 'nickname', 'rank', 'playcount', 'is_firstplay', 'is_payed_ads_hide') VALUES(?, ?, ?, ?, ?, ?, ?, ?);";
	private static readonly string QUERY_UPDATE = "UPDATE user_table SET 'username' = ?, 'email' = ?, 'nickname' = ?, 'rank' = ?, 'playcount' = ?, 'is_firstplay' = ?, 'is_payed_ads_hide' = ? WHERE id = ?;";
	private static readonly string QUERY_REPLACE = "REPLACE INTO user_table('id', 'username', 'email', 'nickname', 'rank', 'playcount', 'is_firstplay', 'is_payed_ads_hide') VALUES(?, ?, ?, ?, ?, ?, ?, ?);";

	/// <summary>
	/// The cached user, which stays null until GetUserData finds a row.
	/// </summary>
	private static UserModel _data;
	
	public UserModel()
	{
	}
	
	public UserModel(DataRow row)
	{
		this._rowData = row;
	}

	#region -Accessor-
	
	/// <summary>
	/// username
	/// </summary>
	public string username
	{
		get {return this.GetString("username");}
		set {this.SetString("username", value);}
	}
	
	/// <summary>
	/// email
	/// </summary>
	public string email
	{
		get {return this.GetString("email");}
		set {this.SetString("email", value);}
	}
	
	/// <summary>
	/// nickname
	/// </summary>
	public string nickname
	{
		get {return this.GetString("nickname");}
		set {this.SetString("nickname", value);}
	}
	
	/// <summary>
	/// ランク
	/// </summary>
	public int rank
	{
		get {return this.GetInt("rank");}
		set {this.SetInt("rank", value);}
	}

	/// <summary>
	/// プレイ数
	/// </summary>
	public int playcount
	{
		get {return this.GetInt("playcount");}
		set {this.SetInt("playcount", value);}
	}

	/// <summary>
	/// 初回プレイかどうか
	/// </summary>
	public bool isFirstPlay
	{
		get {return this.GetBool("is_firstplay");}
		set {this.SetBool("is_firstplay", value);}
	}

	/// <summary>
	/// 広告非表示を購入済みかどうか
	/// </summary>
	public bool isPayedAdsHide
	{
		get {return this.GetBool("is_payed_ads_hide");}
		set {this.SetBool("is_payed_ads_hide", value);}
	}

	#endregion

	#region -Method-

	public static UserModel GetUserData(bool orverride = false)
	{
		//リソースがまだ読み込まれてないなら
		if(_data == null || orverride) {
			List<DataRow> row = DatabaseManager.GetInstance().GetTableData(TABLE_NAME);

			if(row.Count > 0) {
				_data = new UserModel(row[0]);
			}
		}

		return _data;
	}

	public static void ReplaceTableData(JsonData datas)
	{
		SQLiteDB myDataBase = DatabaseManager.myDataBase;
		myDataBase.BeginTransaction();
		SQLiteQuery insertQuery = myDataBase.CompileStatement(QUERY_REPLACE);
		try {
			for (int i = 0; i < datas.Count; i++) {
				// Every JSON entry is written to id 1 with blank names, rank 0 and is_firstplay 0,
				// so when there are several entries only the last one remains.
				insertQuery.BindAt(1, 1);
				insertQuery.BindAt(2, string.Empty);
				insertQuery.BindAt(3, string.Empty);
				insertQuery.BindAt(4, string.Empty);
				insertQuery.BindAt(5, 0);
				insertQuery.BindAt(6, (int)datas[i]["playcount"]);
				insertQuery.BindAt(7, 0);
				insertQuery.BindAt(8, (int)datas[i]["is_payed_ads_hide"]);
				insertQuery.ExecuteNonQuery();
				insertQuery.Reset();
			}
			myDataBase.CommitTransaction();
		} catch {
			myDataBase.RollBackTransaction();
		} finally {
			insertQuery.Release();
			myDataBase.Close();
		}
	}

	/// <summary>
	/// The count is raised in the cached row first, so it stays raised in memory even if the
	/// database write fails. Exceptions from the property are swallowed here, and UpdateData
	/// catches its own.
	/// </summary>
	public void AddPlayCount()
	{
		try {
			this.playcount ++;
			UpdateData();
		} catch {
		}
	}

	public void SetIsPayedAdsHide(bool isPayed)
	{
		try {
			this.isPayedAdsHide = isPayed;
			UpdateData();
		}
		catch {
		}
	}

	public void UpdateData()
	{
		SQLiteDB myDataBase = DatabaseManager.myDataBase;
		
		myDataBase.BeginTransaction();
		SQLiteQuery updateQuery = myDataBase.CompileStatement(QUERY_UPDATE);
		try {
			// Parameters follow QUERY_UPDATE: the seven column values come first, then the id for
			// the WHERE clause in position 8, with bools bound as 1 or 0.
			updateQuery.BindAt(1, this.username);
			updateQuery.BindAt(2, this.email);
			updateQuery.BindAt(3, this.nickname);
			updateQuery.BindAt(4, this.rank);
			updateQuery.BindAt(5, this.playcount);
			updateQuery.BindAt(6, DataUtility.ConvertBoolToInt(this.isFirstPlay));
			updateQuery.BindAt(7, DataUtility.ConvertBoolToInt(this.isPayedAdsHide));
			updateQuery.BindAt(8, this.id);
			updateQuery.ExecuteNonQuery();
			updateQuery.Reset();
			myDataBase.CommitTransaction();
		}
		catch (System.Exception e) {
			UnityEngine.Debug.Log ("username : " + username);
			UnityEngine.Debug.Log ("email : " + email);
			UnityEngine.Debug.Log ("nickname : " + nickname);
			UnityEngine.Debug.Log ("rank : " + rank);
			UnityEngine.Debug.Log ("playcount : " + playcount);
			UnityEngine.Debug.Log ("isFirstPlay : " + DataUtility.ConvertBoolToInt (isFirstPlay));
			UnityEngine.Debug.Log ("id : " + id);
		UnityEngine.Debug.Log("e : " + e);
		myDataBase.RollBackTransaction ();
		}
		finally {
			updateQuery.Release ();
			myDataBase.Close ();
		}
	}
	
	/// <summary>
	/// データベースに初期データを挿入
	/// </summary>
	public static void InsertNullData()
	{
		SQLiteDB myDataBase = DatabaseManager.myDataBase;
		
		myDataBase.BeginTransaction();
		SQLiteQuery updateQuery = myDataBase.CompileStatement(QUERY_INSERT);
		try {
			// Writes row id 1 with empty strings, zero rank and play count, first-play false and
			// ads-hide 0. Because of OR IGNORE, calling this again when row 1 exists changes
			// nothing.
			updateQuery.BindAt(1, 1);
			updateQuery.BindAt(2, string.Empty);
			updateQuery.BindAt(3, string.Empty);
			updateQuery.BindAt(4, string.Empty);
			updateQuery.BindAt(5, 0);
			updateQuery.BindAt(6, 0);
			updateQuery.BindAt(7, DataUtility.ConvertBoolToInt(false));
			updateQuery.BindAt(8, 0);
			updateQuery.ExecuteNonQuery();
			updateQuery.Reset();
			myDataBase.CommitTransaction();
		} catch (System.Exception e) {
			UnityEngine.Debug.Log("e : " + e);
			myDataBase.RollBackTransaction();
		} finally {
			updateQuery.Release();
			myDataBase.Close();
		}
	}
	#endregion
}
