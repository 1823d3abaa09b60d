using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using UnityEngine;
using LitJson;

public class DatabaseManager
{
    public static SQLiteDB myDataBase
    {
        get
        {
            if (_myDataBase == null)
            {
                _myDataBase = new SQLiteDB();
            }
            return _myDataBase;
        }
    }

    public static DatabaseManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new DatabaseManager();
        }
        if (_myDataBase == null)
        {
            if (DataManager.GetInstance().DebugMode)
            {
                _myDataBase = new SQLiteDB();
            }
            else
            {
				_myDataBase = new SQLiteDB();
            }
        }
        return _instance;
    }

    public int GetSRankCount()
    {
        DataTable dt = null;
        _myDataBase.BeginTransaction();
        SQLiteQuery sql = _myDataBase.CompileStatement(QUERY_GET_SRANK_COUNT);
        try
        {
            dt = sql.ExecuteQuery();
            _myDataBase.CommitTransaction();
            int count = (int)dt.Rows[0]["COUNT(*)"];
            return count;
        }
        catch (Exception ex)
        {
            _myDataBase.RollBackTransaction();
            return 0;
        }
        finally
        {
            sql.Release();
            _myDataBase.Close();
        }
    }

    public int GetFullComboCount()
    {
        DataTable dt = null;
        _myDataBase.BeginTransaction();
        SQLiteQuery sql = _myDataBase.CompileStatement(QUERY_GET_FULLCOMBO_COUNT);
        try
        {
            dt = sql.ExecuteQuery();
            _myDataBase.CommitTransaction();
            int count = (int)dt.Rows[0]["COUNT(*)"];
            return count;
        }
        catch (Exception ex)
        {
            _myDataBase.RollBackTransaction();
            return 0;
        }
        finally
        {
            sql.Release();
            _myDataBase.Close();
        }
    }

    public int GetAllPerfectCount()
    {
        DataTable dt = null;
        _myDataBase.BeginTransaction();
        SQLiteQuery sql = _myDataBase.CompileStatement(QUERY_GET_ALLPERFECT_COUNT);
        try
        {
            dt = sql.ExecuteQuery();
            _myDataBase.CommitTransaction();
            int count = (int)dt.Rows[0]["COUNT(*)"];
            return count;
        }
        catch (Exception ex)
        {
            _myDataBase.RollBackTransaction();
            return 0;
        }
        finally
        {
            sql.Release();
            _myDataBase.Close();
        }
    }

    public int GetTotalScore()
    {
        DataTable dt = null;
        _myDataBase.BeginTransaction();
        SQLiteQuery sql = _myDataBase.CompileStatement(QUERY_GET_TOTALSCORE);
        try
        {
            dt = sql.ExecuteQuery();
            _myDataBase.CommitTransaction();
            int count = (int)dt.Rows[0]["SUM(high_score)"];
            return count;
        }
        catch (Exception ex)
        {
            Debug.Log("e : " + ex);
            _myDataBase.RollBackTransaction();
            return 0;
        }
        finally
        {
            sql.Release();
            _myDataBase.Close();
        }
    }

    public List<DataRow> GetScoreIdListAtDifficulty(string difficulty)
    {
        StringBuilder query = new StringBuilder();
        query.Append("SELECT id FROM score_table WHERE difficulty = ?");
        query.Append(";");

        DataTable dt = null;
        _myDataBase.BeginTransaction();
        SQLiteQuery sql = _myDataBase.CompileStatement(query.ToString());
        try
        {
            sql.BindAt(1, difficulty ?? string.Empty);
            dt = sql.ExecuteQuery();
            _myDataBase.CommitTransaction();
            return dt.Rows;
        }
        catch (Exception ex)
        {
            Debug.Log("e : " + ex);
            _myDataBase.RollBackTransaction();
            return null;
        }
        finally
        {
            sql.Release();
            _myDataBase.Close();
        }
    }

    public static string GetKey()
    {
#if UNITY_IOS
        return CLKeychainNative.GetString("qjSRM9GO6yoza86NG7VlJxdZTPAiJJTNwUOQn3extZdVNQnMOZ2KHrsyugxCgPma22KZkMKmTh5u6VXjsd0uekbbuqRlwZqI2aDXocn31tTzbSQlqzgFnUzs1eqtomlU");
#else
        return CLKeychainNative.GetString();
#endif
    }

    public static void CreateKey()
    {
#if UNITY_IOS
        CLKeychainNative.SetString("qjSRM9GO6yoza86NG7VlJxdZTPAiJJTNwUOQn3extZdVNQnMOZ2KHrsyugxCgPma22KZkMKmTh5u6VXjsd0uekbbuqRlwZqI2aDXocn31tTzbSQlqzgFnUzs1eqtomlU", CreateAssignKey.RandomString(128));
#else
        CLKeychainNative.SetString(CreateAssignKey.RandomString(128));
#endif
    }

    public void RekeyDB()
    {
        string pathDB = _myDataBase.pathDB;
        _myDataBase.Open(pathDB);
        _myDataBase.Key(DataBaseConstants.LOCALDBKEY);
        _myDataBase.Rekey(DataBaseConstants.LOCALDBKEY);
        _myDataBase.Close();
    }

    public void DeleteDB()
    {
        string pathDB = _myDataBase.pathDB;
        File.Delete(pathDB);
        _myDataBase = null;
    }

    public void SetAllData()
    {
        Debug.Log("pass here SetAllData");
        var total = Chapter.GetDataList().Count +
                    SubChapter.GetDataList().Count +
                    Music.GetDataList().Count +
                    RegularScore.GetDataList().Count;
        ProgressManager.progressOperation = Progress.Create(total);

        foreach (var chapter in Chapter.GetDataList())
        {
            chapter.subChapterList = new List<SubChapter>();
            ProgressManager.s_instance.NextProgress();
        }
        foreach (var subchapter in SubChapter.GetDataList())
        {
            subchapter.musicList = new List<Music>();
            var chapter = Chapter.GetDataWithId(subchapter.chapter);
            if (chapter != null)
            {
                chapter.subChapterList.Add(subchapter);
            }
            ProgressManager.s_instance.NextProgress();
        }
        foreach (var music in Music.GetDataList())
        {
            music.scoreDict = new Dictionary<string, Score>();
            var subchapter = SubChapter.GetDataWithId(music.subChapter);
            if (subchapter != null)
            {
                subchapter.musicList.Add(music);
            }
            ProgressManager.s_instance.NextProgress();
        }
        foreach (var score in RegularScore.GetDataList())
        {
            var music = Music.GetDataWithId(score.music);
            if (music != null)
            {
                music.scoreDict.Add(score.difficulty, score);
            }
            ProgressManager.s_instance.NextProgress();
        }
        
        Debug.Log("Finish Set All Data!!");
    }

    public List<DataRow> GetTableData(string table)
    {
        DataTable dt = null;
        string query = "SELECT * FROM " + table + ";";
        _myDataBase.BeginTransaction();
        SQLiteQuery sql = _myDataBase.CompileStatement(query);
        try
        {
            dt = sql.ExecuteQuery();
            _myDataBase.CommitTransaction();
            return dt.Rows;
        }
        catch (Exception ex)
        {
            _myDataBase.RollBackTransaction();
            return null;
        }
        finally
        {
            sql.Release();
            _myDataBase.Close();
        }
    }

    public void InsertRowData(string table)
    {
        string query = "INSERT INTO " + table + " DEFAULT VALUES;";
        _myDataBase.BeginTransaction();
        SQLiteQuery sql = _myDataBase.CompileStatement(query);
        try
        {
            sql.ExecuteNonQuery();
            _myDataBase.CommitTransaction();
        }
        catch (Exception ex)
        {
            _myDataBase.RollBackTransaction();
        }
        finally
        {
            sql.Release();
            _myDataBase.Close();
        }
    }

    public DataRow SelectRowData(string table, int id)
    {
        StringBuilder query = new StringBuilder();
        query.Append("SELECT * FROM ");
        query.Append(table);
        query.Append(" WHERE id = ");
        query.Append(id.ToString());
        query.Append(";");
        DataTable dt = null;
        _myDataBase.BeginTransaction();
        SQLiteQuery sql = _myDataBase.CompileStatement(query.ToString());
        try
        {
            dt = sql.ExecuteQuery();
            _myDataBase.CommitTransaction();
            return dt.Rows[0];
        }
        catch (Exception ex)
        {
            _myDataBase.RollBackTransaction();
            return null;
        }
        finally
        {
            sql.Release();
            _myDataBase.Close();
        }
    }

    public void DeleteRowData(string table, int id)
    {
        StringBuilder query = new StringBuilder();
        query.Append("DELETE FROM ");
        query.Append(table);
        query.Append(" WHERE id = ");
        query.Append(id);
        query.Append(";");
        _myDataBase.BeginTransaction();
        SQLiteQuery sql = _myDataBase.CompileStatement(query.ToString());
        try
        {
            sql.ExecuteNonQuery();
            _myDataBase.CommitTransaction();
        }
        catch (Exception ex)
        {
            _myDataBase.RollBackTransaction();
        }
        finally
        {
            sql.Release();
            _myDataBase.Close();
        }
    }

    public void DeleteTableData(string table)
    {
        string query = "DELETE FROM " + table + ";";
        _myDataBase.BeginTransaction();
        SQLiteQuery sql = _myDataBase.CompileStatement(query);
        try
        {
            sql.ExecuteNonQuery();
            _myDataBase.CommitTransaction();
        }
        catch (Exception ex)
        {
            _myDataBase.RollBackTransaction();
        }
        finally
        {
            sql.Release();
            _myDataBase.Close();
        }
    }

    public void SetColumn<T>(string table, string cloumn, int defaultValue = -1) where T : struct
    {
        StringBuilder query = new StringBuilder();
        query.Append("ALTER TABLE '");
        query.Append(table);
        query.Append("' ADD COLUMN '");
        query.Append(cloumn);

        if (typeof(T) == typeof(int) || typeof(T) == typeof(bool))
        {
            query.Append("' INTEGER");
        }
        else if (typeof(T) == typeof(float))
        {
            query.Append("' REAL");
        }
        else if (typeof(T) == typeof(string))
        {
            query.Append("' TEXT");
        }
        if (defaultValue != -1)
        {
            query.Append(" DEFAULT ");
            query.Append(defaultValue);
        }
        query.Append(";");
        _myDataBase.BeginTransaction();
        SQLiteQuery sql = _myDataBase.CompileStatement(query.ToString());
        try
        {
            sql.ExecuteNonQuery();
            _myDataBase.CommitTransaction();
        }
        catch (Exception ex)
        {
            _myDataBase.RollBackTransaction();
        }
        finally
        {
            sql.Release();
            _myDataBase.Close();
        }
    }

    public bool IsExistCloumn(string table, string cloumn)
    {
        StringBuilder query = new StringBuilder();
        query.Append("SELECT COUNT(*) FROM sqlite_master WHERE NAME = ?");
        query.Append(" AND SQL LIKE ?");
        query.Append(";");
        DataTable dt = null;
        _myDataBase.BeginTransaction();
        SQLiteQuery sql = _myDataBase.CompileStatement(query.ToString());
        try
        {
            sql.BindAt(1, table ?? string.Empty);
            sql.BindAt(2, "%" + cloumn + "%");
            dt = sql.ExecuteQuery();
            _myDataBase.CommitTransaction();
            int count = (int)dt.Rows[0]["COUNT(*)"];
            return count > 0;
        }
        catch (Exception ex)
        {
            _myDataBase.RollBackTransaction();
            return false;
        }
        finally
        {
            sql.Release();
            _myDataBase.Close();
        }
    }

    public void CreateEventScoreTableIfNotExist()
    {
        _myDataBase.BeginTransaction();
        try
        {
            _myDataBase.ExecuteQueryExec(DataBaseConstants.CREATE_EVENT_SCORE_TABLE);
            _myDataBase.CommitTransaction();
        }
        catch (Exception ex)
        {
            _myDataBase.RollBackTransaction();
        }
        finally
        {
            _myDataBase.Close();
        }
    }

    private readonly string QUERY_GET_SRANK_COUNT = "SELECT COUNT(*) "
                                                    + "FROM user_score_table "
                                                    + "INNER JOIN score_table "
                                                    + "ON user_score_table.score = score_table.id "
                                                    + "WHERE high_rank = 'S';";

    private readonly string QUERY_GET_FULLCOMBO_COUNT = "SELECT COUNT(*) "
                                                        + "FROM user_score_table "
                                                        + "INNER JOIN score_table "
                                                        + "ON user_score_table.score = score_table.id "
                                                        + "WHERE is_fullcombo = 1;";

    private readonly string QUERY_GET_ALLPERFECT_COUNT = "SELECT COUNT(*) "
                                                         + "FROM user_score_table "
                                                         + "INNER JOIN score_table "
                                                         + "ON user_score_table.score = score_table.id "
                                                         + "WHERE is_allperfect = 1;";

    private readonly string QUERY_GET_TOTALSCORE = "SELECT SUM(high_score)"
                                                   + "FROM user_score_table "
                                                   + "INNER JOIN score_table "
                                                   + "ON user_score_table.score = score_table.id;";
    
    private static SQLiteDB _myDataBase;

    private static DatabaseManager _instance = null;
}
