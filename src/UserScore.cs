/*
 * Caches and persists player results per chart in a SQLite table, one row per score id.
 * GetDataList loads every row into a static dictionary on first use. The dictionary is keyed by
 * the score column, which holds the score id that InsertData and InsertNullDatas bind there.
 * GetDataWithScoreId inserts a blank row on a miss and adds it to that cache. Each write method
 * opens a transaction, compiles one statement, commits or rolls back, and then releases the
 * statement and closes the database in finally. ReplaceTableData, InsertNullDatas and
 * RewriteAllUserScoreId change the table without touching the cache, so GetDataList(true) is
 * needed to see their rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;


public class UserScore : CommonModel {
    
    /// <summary>
    /// Ranks run from best (S) to worst (D); RANK_NONE equals the empty value that GetRankWithScore
    /// returns below the D border.
    /// </summary>
    public const string RANK_S = "S";
    public const string RANK_A = "A";
    public const string RANK_B = "B";
    public const string RANK_C = "C";
    public const string RANK_D = "D";
    public const string RANK_NONE = "";
    
    public static readonly string TABLE_NAME = "user_score_table";
    
    /// <summary>
    /// Placeholders bind in column order: id, score id, high score, rank, full combo, all perfect;
    /// OR IGNORE leaves an existing row with the same id untouched.
    /// </summary>
    private static readonly string QUERY_INSERT = "INSERT OR IGNORE INTO "+TABLE_NAME+"('id', 'score', 'high_score', 'high_rank', 'is_fullcombo', 'is_allperfect') VALUES(?, ?, ?, ?, ?, ?);";
    
    /// <summary>
    /// Unlike the insert and replace, id is the last placeholder here, so UpdateData binds it
    /// sixth.
    /// </summary>
    private static readonly string QUERY_UPDATE = "UPDATE "+TABLE_NAME+" SET 'score' = ?, 'high_score' = ?, 'high_rank' = ?, 'is_fullcombo' = ?, 'is_allperfect' = ? WHERE id = ?;";

    /// <summary>
    /// REPLACE overwrites any row whose id already exists, which lets ReplaceTableData and
    /// RewriteAllUserScoreId write a whole row by id.
    /// </summary>
    private static readonly string QUERY_REPLACE = "REPLACE INTO "+TABLE_NAME+"('id', 'score', 'high_score', 'high_rank', 'is_fullcombo', 'is_allperfect') VALUES(?, ?, ?, ?, ?, ?);";
    
    
    /// <summary>
    /// Stays null until the first GetDataList call, and is keyed by each row's score column, not
    /// its id.
    /// </summary>
    private static Dictionary<int,UserScore> _dataList;

    public UserScore() {

    }

    public UserScore(DataRow row){
        _rowData = row;
    }

    /// <summary>
    /// A true argument rebuilds the cache from the table, replacing the cached objects.
    /// Dictionary.Add throws if two rows share a score value.
    /// </summary>
    public static Dictionary<int,UserScore>.ValueCollection GetDataList(bool orverride = false) {
        if (_dataList == null || orverride) {
            _dataList = new Dictionary<int,UserScore>();
            List<DataRow> diffDataList = DatabaseManager.GetInstance().GetTableData(TABLE_NAME);
            for (int i = 0; i < diffDataList.Count; i++) {
                var userScoreData = new UserScore(diffDataList[i]);
                _dataList.Add(userScoreData.score, userScoreData);
            }
        }
        
        return _dataList.Values;
    }
    
    public static UserScore GetDataWithScoreId(int id) {

        GetDataList();

        // On a miss, a blank row is inserted and read back by the id that InsertData returns; for
        // example, an empty table gives the new row id 1.
        if (!_dataList.ContainsKey(id)) {
            var newId = InsertData(id);
            var row = DatabaseManager.GetInstance().SelectRowData(TABLE_NAME, newId);
            var userScoreData = new UserScore(row);
            _dataList.Add(userScoreData.score, userScoreData);
        }

        return _dataList[id];
    }
    
    public static bool IsConstains(int id){
        
        GetDataList();

        return _dataList.ContainsKey(id);
    }
    
    #region Request API

    /// <summary>
    /// Writes every JSON element with REPLACE inside one transaction; a failure on any element,
    /// such as a missing key or a non-int value in a cast, rolls back all of them.
    /// </summary>
    public static void ReplaceTableData(JsonData datas) {

        SQLiteDB sqlDB = DatabaseManager.myDataBase;
        sqlDB.BeginTransaction();
        SQLiteQuery queryReplace = sqlDB.CompileStatement(QUERY_REPLACE);
        
        try {
            
            for (int i = 0; i < datas.Count; i++) {
                
                int hi_score = (int)datas[i]["high_score"];
            
                // The stored rank is recomputed from the high score, and only a zero high score
                // keeps the rank supplied in the JSON.
                string hi_rank = GetRankWithScore(hi_score);
            
                if (hi_score == 0) {
                    hi_rank = (string)datas[i]["high_rank"];
                }
                
                queryReplace.BindAt(1, (int)datas[i]["id"]);
                queryReplace.BindAt(2, (int)datas[i]["score"]);
                queryReplace.BindAt(3, hi_score);
                queryReplace.BindAt(4, hi_rank);
                queryReplace.BindAt(5, (int)datas[i]["is_fullcombo"]);
                queryReplace.BindAt(6, (int)datas[i]["is_allperfect"]);
                queryReplace.ExecuteNonQuery();
                queryReplace.Reset();

            }
            
            
            sqlDB.CommitTransaction();
        }
        catch (Exception ex) {
            sqlDB.RollBackTransaction();
            return;
        }finally {
            
            // Runs whether the loop committed or rolled back, so the statement is released and the
            // database closed on every path.
            queryReplace.Release();
            sqlDB.Close();
        }
    }

    #endregion

    #region Table Data Modify

#pragma warning disable 612
    /// <summary>
    /// Creates a zero-score row for every regular chart and then for every event chart, numbering
    /// ids continuously across both lists. For example, 3 regular and 2 event charts give ids 1 to
    /// 5, with the events getting 4 and 5. Rows whose id already exists are kept as they are.
    /// </summary>
    public static void InsertNullDatas() {
            
        var scoreList = RegularScore.GetDataList ();
        var eventList = EventScore.GetDataList ();
                       
        SQLiteDB sqlDB = DatabaseManager.myDataBase;
        sqlDB.BeginTransaction();
        SQLiteQuery queryInsert = sqlDB.CompileStatement(QUERY_INSERT);

        try {
            
            int i = 1;
            foreach (RegularScore data in scoreList){
                
                queryInsert.BindAt(1, i);
                queryInsert.BindAt(2, data.id);
                queryInsert.BindAt(3, 0);
                queryInsert.BindAt(4, string.Empty);
                queryInsert.BindAt(5, 0);
                queryInsert.BindAt(6, 0);
                queryInsert.ExecuteNonQuery();
                queryInsert.Reset();
                
                i++;
            }
            
            foreach (EventScore data in eventList){
                
                queryInsert.BindAt(1, i);
                queryInsert.BindAt(2, data.id);
                queryInsert.BindAt(3, 0);
                queryInsert.BindAt(4, string.Empty);
                queryInsert.BindAt(5, 0);
                queryInsert.BindAt(6, 0);
                queryInsert.ExecuteNonQuery();
                queryInsert.Reset();
                
                i++;
            }
            
            sqlDB.CommitTransaction();
  
        }catch (Exception ex) {
            Debug.Log("e : " + ex);
            sqlDB.RollBackTransaction();
            return; 
        }finally {
            
            queryInsert.Release();
            sqlDB.Close();
        }

    }
#pragma warning restore 612
        
    /// <summary>
    /// Writes this object's current property values to the row that matches its id, overwriting all
    /// five value columns; errors are logged and rolled back, not thrown.
    /// </summary>
    public void UpdateData() {
    
        SQLiteDB sqlDB = DatabaseManager.myDataBase;
        sqlDB.BeginTransaction();
        SQLiteQuery queryUpdate = sqlDB.CompileStatement(QUERY_UPDATE);
        
        try {

            queryUpdate.BindAt(1, score);
            queryUpdate.BindAt(2, hiScore);
            queryUpdate.BindAt(3, hiRank);
            queryUpdate.BindAt(4, DataUtility.ConvertBoolToInt(isFullCombo));
            queryUpdate.BindAt(5, DataUtility.ConvertBoolToInt(isAllPerfect));
            queryUpdate.BindAt(6, id);
            queryUpdate.ExecuteNonQuery();
            queryUpdate.Reset();

            sqlDB.CommitTransaction();
        }
        catch (Exception ex) {
            Debug.Log("Exception UpdateData : " + ex.ToString());
            sqlDB.RollBackTransaction();
            return;
        }finally {
            queryUpdate.Release();
            sqlDB.Close();
        }
    }
    
    /// <summary>
    /// The new id is the cached row count plus one; for example, 7 cached rows give id 8. This id
    /// is returned even when the insert fails or is ignored, and the cache is not updated here.
    /// </summary>
    public static int InsertData(int scoreId) {
    
        int newUserId = GetDataList().Count + 1;
    
        SQLiteDB sqlDB = DatabaseManager.myDataBase;
        sqlDB.BeginTransaction();
        SQLiteQuery queryInsert = sqlDB.CompileStatement(QUERY_INSERT);
        
        try {
            
            queryInsert.BindAt(1, newUserId);
            queryInsert.BindAt(2, scoreId);
            queryInsert.BindAt(3, 0);
            queryInsert.BindAt(4, string.Empty);
            queryInsert.BindAt(5, 0);
            queryInsert.BindAt(6, 0);
            queryInsert.ExecuteNonQuery();
            queryInsert.Reset();

            sqlDB.CommitTransaction();
            return newUserId;
        }
        catch (Exception ex) {
            sqlDB.RollBackTransaction();
            return newUserId;
        }finally {
            queryInsert.Release();
            sqlDB.Close();
        }
        
    }

    /// <summary>
    /// Renumbers row ids as 1..n in table read order, keeping the other columns, after removing the
    /// old rows, so InsertData's count-plus-one id lines up again.
    /// </summary>
    public static void RewriteAllUserScoreId() {
        
        // Rows are read before the transaction begins and the delete runs inside it, so a failure
        // while reinserting rolls the table back to its old rows.
        List<DataRow> userDataList = DatabaseManager.GetInstance().GetTableData(TABLE_NAME);

        SQLiteDB sqlDB = DatabaseManager.myDataBase;
        sqlDB.BeginTransaction();
        SQLiteQuery queryInsert = sqlDB.CompileStatement(QUERY_REPLACE);

        try {
            
            SQLiteQuery queryDelete = sqlDB.CompileStatement("DELETE FROM "+TABLE_NAME+";");
            queryDelete.ExecuteNonQuery();
            queryDelete.Release();
            
            for (int i = 0; i < userDataList.Count; i++) {
                
                queryInsert.BindAt(1, i+1);
                queryInsert.BindAt(2, (int)userDataList[i]["score"]);
                queryInsert.BindAt(3, (int)userDataList[i]["high_score"]);
                queryInsert.BindAt(4, (string)userDataList[i]["high_rank"]);
                queryInsert.BindAt(5, (int)userDataList[i]["is_fullcombo"]);
                queryInsert.BindAt(6, (int)userDataList[i]["is_allperfect"]);
                queryInsert.ExecuteNonQuery();
                queryInsert.Reset();
            }
            
            sqlDB.CommitTransaction();
  
        }catch (Exception ex) {
            Debug.Log("e : " + ex);
            sqlDB.RollBackTransaction();
            return; 
        }finally {
            
            queryInsert.Release();
            sqlDB.Close();
        }
    }

    #endregion
    
    #region Getter Setter

    
    /// <summary>
    /// Holds the score id this row belongs to, and GetDataList and GetDataWithScoreId key the cache
    /// by it.
    /// </summary>
    public int score {
        get { return GetInt("score"); }
        set { SetInt("score", value); }
    }

    public int hiScore {
        get { return GetInt("high_score"); }
        set { SetInt("high_score", value); }
    }
    
    public string hiRank {
        get { return GetString("high_rank"); }
        set { SetString("high_rank", value); }
    }
    
    public bool isFullCombo{
        get { return GetBool("is_fullcombo"); }
        set{ SetBool("is_fullcombo",value); }
        
    }
    
    public bool isAllPerfect{
        get { return GetBool("is_allperfect"); }
        set{ SetBool("is_allperfect",value); }
    }

    /// <summary>
    /// Returns true when newRank is strictly better than the stored rank or no rank is stored. For
    /// example, stored B with new A gives true, stored B with new B gives false, and stored S never
    /// gives true. Any other stored value also gives false.
    /// </summary>
    public bool IsAchieveHiRank(string newRank)
    {
        if (hiRank == RANK_S)
        {
            return false;
        }
        if (hiRank == null)
        {
            return true;
        }
        if (hiRank == String.Empty)
        {
            return true;
        }
        if (hiRank == RANK_A && newRank == RANK_S)
        {
            return true;
        }
        if ((hiRank == RANK_B) && ((newRank == RANK_S) || (newRank == RANK_A)))
        {
            return true;
        }
        if ((hiRank == RANK_C) && ((newRank == RANK_S) || (newRank == RANK_A) || (newRank == RANK_B)))
        {
            return true;
        }
        if ((hiRank == RANK_D) && ((newRank == RANK_S) || (newRank == RANK_A) || (newRank == RANK_B) || (newRank == RANK_C)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Borders are checked from S downward, so the first one the score meets or exceeds decides the
    /// rank; a score below every border gives an empty rank.
    /// </summary>
    private static string GetRankWithScore(int score)
    {
        if (score >= GameSceneConstants.SCOREBORDER_RANK_S)
        {
            return RANK_S;
        }
        if (score >= GameSceneConstants.SCOREBORDER_RANK_A)
        {
            return RANK_A;
        }
        if (score >= GameSceneConstants.SCOREBORDER_RANK_B)
        {
            return RANK_B;
        }
        if (score >= GameSceneConstants.SCOREBORDER_RANK_C)
        {
            return RANK_C;
        }
        if (score >= GameSceneConstants.SCOREBORDER_RANK_D)
        {
            return RANK_D;
        }
        return string.Empty;
    }
        
    /// <summary>
    /// Sums the stored high scores of each music's chart for the given difficulty. A chart without
    /// a row gets one inserted with a zero high score through GetDataWithScoreId, so this call can
    /// write to the database.
    /// </summary>
    public static int GetTotalScore(string difficulty){
        var total = 0;
        foreach (Music music in Music.GetDataList()) {
            total += GetDataWithScoreId(music.GetScoreData(difficulty).id).hiScore;
        }
        return total;
    }
    
    #endregion
    

    
}
