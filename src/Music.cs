/*
 * Exposes rows of music_table as songs through typed getters over the stored row. GetDataList
 * loads the table once, keeps only rows whose is_active is 1 and caches them by id.
 * ReplaceTableData writes JSON rows with REPLACE INTO in a single transaction. scoreDict is not
 * filled here, and GetScoreData and HasSpecialScore need it set first. GetMusicLength formats the
 * length in seconds as minutes and seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class Music : CommonModel
{
    public static readonly string TABLE_NAME  = "music_table";
    private static readonly string QUERY_INSERT = "INSERT INTO music_table('id', 'subchapter', 'name', 'author', 'filename', 'length', 'bpm', 'preview_start', 'preview_end', 'cover_image', 'order', 'beat','display_bpm') VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?);";
    private static readonly string QUERY_UPDATE = "UPDATE music_table SET 'subchapter' = ?, 'name' = ?, 'author' = ?, 'filename' = ?, 'length' = ?, 'bpm' = ?, 'preview_start' = ?, 'preview_end' = ?, 'cover_image' = ?, 'order' = ?, 'beat' = ? ,'display_bpm' = ?,WHERE id = ?;";
    private static readonly string QUERY_REPLACE = "REPLACE INTO music_table('id', 'subchapter', 'name', 'author', 'filename', 'length', 'bpm', 'preview_start', 'preview_end', 'cover_image', 'order', 'beat','display_bpm') VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?);";
    
    /// <summary>
    /// Charts keyed by difficulty code; DatabaseManager.SetAllData creates this dictionary and adds
    /// each RegularScore whose music id matches this song.
    /// </summary>
    public Dictionary<string, Score> scoreDict;

    public int subChapter
    {
        get
        {
            return GetInt("subchapter");
        }
    }

    public string name
    {
        get
        {
            string temp = GetString("name");

            // One exact stored name is swapped for a fixed replacement; every other name is
            // returned as stored.
            if(temp == "七つ@旋桜")
                return "七つ一旋桜";

            return temp;
        }
    }

    public int author
    {
        get
        {
            return GetInt("author");
        }
    }

    public string filename
    {
        get
        {
            return GetString("filename");
        }
    }

    public float length
    {
        get
        {
            return GetFloat("length");
        }
    }

    public float bpm
    {
        get
        {
            return GetFloat("bpm");
        }
    }

    public float previewStart
    {
        get
        {
            return GetFloat("preview_start");
        }
    }

    public float previewEnd
    {
        get
        {
            return GetFloat("preview_end");
        }
    }

    public string coverImage
    {
        get
        {
            return GetString("cover_image");
        }
    }

    public int order
    {
        get
        {
            return GetInt("order");
        }
    }

    public float beat
    {
        get
        {
            return GetInt("beat");
        }
    }

    public float displayBpm
    {
        get
        {
            return GetFloat("display_bpm");
        }
    }

    private static Dictionary<int, Music> _dataList;

    public Music() {}

    public Music(DataRow row)
    {
		_rowData = row;
    }

    public static Dictionary<int, Music>.ValueCollection GetDataList()
    {
        if (_dataList == null)
        {
            _dataList = new Dictionary<int, Music>();
            var dataList = DatabaseManager.GetInstance().GetTableData(Music.TABLE_NAME);
            for (int i=0; i < dataList.Count; i++)
            {
                // Inactive rows are skipped, so GetDataWithId returns null for them and SetAllData
                // never links scores to them.
                if ((int)dataList[i]["is_active"] != 1)
                {
                    continue;
                }
                var musicInfo = new Music(dataList[i]);
                _dataList.Add(musicInfo.id, musicInfo);
            }
        }
        return _dataList.Values;
    }

    public static Music GetDataWithId(int id)
    {
        // Called only so the cache gets loaded; the returned collection is unused.
        var values = GetDataList();
        if (_dataList.ContainsKey(id))
        {
            return _dataList[id];
        }
        return null;
    }

    public static void ReplaceTableData(JsonData datas)
    {
        var sqlDB = DatabaseManager.myDataBase;
        sqlDB.BeginTransaction();
        SQLiteQuery sql = sqlDB.CompileStatement(Music.QUERY_REPLACE);
        try
        {
            // Length, bpm, preview times, beat and display_bpm are bound as doubles. A field with
            // the wrong JSON type makes its cast throw, and the catch then logs the error and
            // rolls back the whole batch.
            for (int i=0; i < datas.Count; i++)
            {
                sql.BindAt(1, (int)datas[i]["id"]);
                sql.BindAt(2, (int)datas[i]["subchapter"]);
                sql.BindAt(3, (string)datas[i]["name"]);
                sql.BindAt(4, (int)datas[i]["author"]);
                sql.BindAt(5, (string)datas[i]["filename"]);
                sql.BindAt(6, (double)datas[i]["length"]);
                sql.BindAt(7, (double)datas[i]["bpm"]);
                sql.BindAt(8, (double)datas[i]["preview_start"]);
                sql.BindAt(9, (double)datas[i]["preview_end"]);
                sql.BindAt(10, (string)datas[i]["cover_image"]);
                sql.BindAt(11, (int)datas[i]["order"]);
                sql.BindAt(12, (double)datas[i]["beat"]);
                sql.BindAt(13, (double)datas[i]["display_bpm"]);
                sql.ExecuteNonQuery();
                sql.Reset();
            }
            sqlDB.CommitTransaction();
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log("e : " + ex);
            sqlDB.RollBackTransaction();
        }
        finally
        {
            sql.Release();
            sqlDB.Close();
        }
    }

    public string GetMusicLength()
    {
        string length = string.Empty;
        // Truncates to whole seconds, so 59.9 counts as 59.
        int lengthSecondFloat = (int)this.length;

        // Under a minute the minutes part is 0: 7 gives "0:07" and 42 gives "0:42".
        if( lengthSecondFloat < 60 )
        {
            if( lengthSecondFloat < 10 )
            {
                return "0:0" + lengthSecondFloat.ToString();
            }
            return "0:" + lengthSecondFloat.ToString();
        }

        // Minutes come from integer division, and the seconds are the remainder padded to two
        // digits: 125 gives "2:05", 180 gives "3:00" and 754 gives "12:34". Minutes are not padded
        // or split into hours, so 3725 gives "62:05".
        length = (lengthSecondFloat/60).ToString() + ":";
        if( lengthSecondFloat%60 == 0 )
        {
            length += "00";
        }
        else if( lengthSecondFloat%60 < 10 )
        {
            length += "0" + (lengthSecondFloat%60).ToString();
        }
        else
        {
            length += (lengthSecondFloat%60).ToString();
        }

        return length;
    }

    public Score GetScoreData(string diff)
    {
        if(scoreDict.ContainsKey(diff))
        {
            return scoreDict[diff];
        }
        // A missing difficulty falls back to the RegularScore with id 1 rather than null, so
        // callers always get some chart back.
        return RegularScore.GetDataWithId(1);
    }

    public bool HasSpecialScore()
    {
        // True only when scoreDict has an entry under "SP"; if scoreDict was never assigned, this
        // throws instead.
        return scoreDict.ContainsKey("SP");
    }
}
