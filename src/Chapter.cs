/*
 * Loads chapter rows from the SQLite table into a static cache keyed by id on first access, then
 * serves them as a value collection, as a dictionary or as a single lookup. GetDataList and
 * GetDataListByDict share the same _dataList, so whichever runs first builds it and every later
 * call returns that same cache. ReplaceTableData writes JSON records back to the table in one
 * transaction and does not touch the cache.
 */
using UnityEngine;
using LitJson;
using System;
using System.Collections.Generic;

public class Chapter : CommonModel
{

    #region Database Raw Data

    public static readonly string TABLE_NAME = "chapter_table";
    private static readonly string QUERY_INSERT =
        "INSERT INTO chapter_table('id', 'name') " +
        "VALUES(?, ?); ";
    private static readonly string QUERY_UPDATE =
        "UPDATE chapter_table SET 'name' = ? " +
        "WHERE id = ?;";
    private static readonly string QUERY_REPLACE =
        "REPLACE INTO chapter_table('id', 'name') " +
        "VALUES(?, ?);";

    #endregion

    public static Dictionary<int, Chapter>.ValueCollection GetDataList()
    {
        if (_dataList == null)
        {
            _dataList = new Dictionary<int, Chapter>();
            List<DataRow> tabaleData = DatabaseManager.GetInstance().GetTableData(TABLE_NAME);
            for (int i = 0; i < tabaleData.Count; ++i)
            {
                Chapter data = new Chapter(tabaleData[i]);
                // Dictionary.Add throws if two rows share an id.
                _dataList.Add(data.id, data);
            }
        }
        return _dataList.Values;
    }

    public static Dictionary<int, Chapter> GetDataListByDict()
    {
        if (_dataList == null)
        {
            _dataList = new Dictionary<int, Chapter>();
            List<DataRow> tabaleData = DatabaseManager.GetInstance().GetTableData(TABLE_NAME);
            for (int i = 0; i < tabaleData.Count; ++i)
            {
                Chapter data = new Chapter(tabaleData[i]);
                // subChapterList starts as an empty list only when this method builds the cache;
                // chapters loaded first through GetDataList keep it null.
                data.subChapterList = new List<SubChapter>();
                _dataList.Add(data.id, data);
            }
        }
        return _dataList;
    }

    public static Chapter GetDataWithId(int id)
    {
        Chapter.GetDataList();// Make sure dataList is valid
        // An unknown id, such as 99 when no row has id 99, gives null rather than an exception.
        if (_dataList.ContainsKey(id))
        {
            return _dataList[id];
        }
        return null;
    }

    // Responsible to parse json for data
    public static void ReplaceTableData(JsonData datas)
    {
        SQLiteDB database = DatabaseManager.myDataBase;
        database.BeginTransaction();
        // One compiled REPLACE statement serves every element, and Reset readies it for the next
        // element's bindings.
        SQLiteQuery query = database.CompileStatement(QUERY_REPLACE);
        try
        {
            for (int i = 0; i < datas.Count; ++i)
            {
                query.BindAt(1, (int)datas[i]["id"]);
                query.BindAt(2, (string)datas[i]["name"]);
                query.ExecuteNonQuery();
                query.Reset();
            }
            database.CommitTransaction();
        }
        catch (Exception e)
        {
            Debug.Log("e : " + e);
            // Any exception, such as a failed cast of id or name, undoes the whole batch; it is
            // only logged, not rethrown.
            database.RollBackTransaction();
        }
        finally
        {
            query.Release();
            // Runs after both success and failure, so the shared database is closed at the end of
            // every call.
            database.Close();
        }
    }

    #region Model Format

    private static Dictionary<int, Chapter> _dataList;

    public Chapter()
    {
    }

    public Chapter(DataRow row)
    {
        // The property getters read their values from this row.
        _rowData = row;
    }

    public string name
    {
        get
        {
            return GetString("name");
        }
    }

    public List<SubChapter> subChapterList;

    #endregion

}
