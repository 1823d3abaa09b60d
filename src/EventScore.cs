/*
 * Wraps the rows of event_score_table as Score objects. GetDataList reads the whole table once and
 * caches the entries by id, and GetDataWithId looks up that cache. ReplaceTableData writes JSON
 * rows into the table in a single transaction but does not touch the cache, so rows written after
 * the first load are not seen through GetDataList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class EventScore : Score
{

    public static readonly string TABLE_NAME                 = "event_score_table";
    private static readonly string QUERY_INSERT              = "INSERT INTO event_score_table('id', 'music', 'difficulty', 'level', 'event_music') VALUES(?, ?, ?, ?, ?);";
    private static readonly string QUERY_UPDATE              = "UPDATE event_score_table SET 'music' = ?, 'difficulty' = ?, 'level' = ?, 'event_music' = ? WHERE id = ?;";
    private static readonly string QUERY_REPLACE             = "REPLACE INTO event_score_table('id', 'music', 'difficulty', 'level', 'event_music') VALUES(?, ?, ?, ?, ?);";


    private static Dictionary<int, EventScore> _dataList;

	public EventScore() {}

    public EventScore(DataRow row)
    {
		_rowData = row;
    }

    public static Dictionary<int, EventScore>.ValueCollection GetDataList()
    {
        if (_dataList == null)
        {
            _dataList = new Dictionary<int, EventScore>();
            var dataList = DatabaseManager.GetInstance().GetTableData(EventScore.TABLE_NAME);
            for (int i=0; i < dataList.Count; i++)
            {
                var scoreInfo = new EventScore(dataList[i]);
                // Dictionary.Add throws if two rows share an id.
                _dataList.Add(scoreInfo.id, scoreInfo);
            }
        }
        return _dataList.Values;
    }

    public static EventScore GetDataWithId(int id)
    {
        // Called for its side effect of filling _dataList; the returned collection is not used.
        var values = GetDataList();
        if (_dataList.ContainsKey(id))
        {
            return _dataList[id];
        }
        return null;
    }

    public static void ReplaceTableData(JsonData datas)
    {
        var dmptDB = DatabaseManager.myDataBase;
        dmptDB.BeginTransaction();
        SQLiteQuery sql = dmptDB.CompileStatement(EventScore.QUERY_REPLACE);
        try
        {
            for (int i=0; i < datas.Count; i++)
            {
                sql.BindAt(1, (int)datas[i]["id"]);
                sql.BindAt(2, (int)datas[i]["music"]);
                sql.BindAt(3, (string)datas[i]["difficulty"]);
                sql.BindAt(4, (int)datas[i]["level"]);
                sql.BindAt(5, (int)datas[i]["event_music"]);
                sql.ExecuteNonQuery();
                sql.Reset();
            }
            dmptDB.CommitTransaction();
        }
        catch (Exception ex)
        {
            dmptDB.RollBackTransaction();
        }
        finally
        {
            sql.Release();
            dmptDB.Close();
        }
    }

    public int eventMusic
    {
        get
        {
            return GetInt("event_music");
        }
    }

    public override string GetScoreJsonFileName()
    {
        // Joins the music id, the text from Score.GetDifficulty and a fixed suffix; for example,
        // music 12 gives "12", then that difficulty text, then "Score.json".
        string fileName = music + Score.GetDifficulty(difficulty) + "Score.json";
        return fileName;
    }
}
