/*
 * Pairs an id and display order with a time of day for video reward refreshes. GetDummyDataList
 * builds a fixed set of six such entries without reading any table.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 動画報酬の更新時刻
/// </summary>
public class STVideoRewardUpdateTime : STSuperMasterDataModel
{
    // 順序
    private int _order;

    // 時刻テーブル
    private DateTime _timeTabel = default(DateTime);

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="order">順序</param>
    /// <param name="timeTable">時刻テーブル</param>
    public STVideoRewardUpdateTime(int id, int order, DateTime timeTable) : base(id)
    {
        _order = order;
        // The full DateTime is kept, date part included.
        _timeTabel = timeTable;
    }

    /*プロパティ*/
    /// <summary>
    /// 順序
    /// </summary>
    public int order
    {
        get { return _order; }
    }

    /// <summary>
    /// 時刻テーブル
    /// </summary>
    public DateTime timeTable
    {
        // A caller that needs only the time of day must ignore the date part.
        get { return _timeTabel; }
    }

    // とりあえず6個のアイテム
    public static List<STVideoRewardUpdateTime> GetDummyDataList()
    {
        List<STVideoRewardUpdateTime> videoRewardUpdateTimeList = new List<STVideoRewardUpdateTime>();
        // Produces ids and orders 1 to 6 together, spaced four hours apart from midnight to 20:00.
        for (int i = 0; i < 6; i++)
        {
            int id = i + 1;
            int order = i + 1;
            // Order 1 keeps this default, and the switch covers every order the loop can produce.
            string timeTableStr = "00:00:00";
            switch (order)
            {
                case 1:
                    timeTableStr = "00:00:00";
                    break;
                case 2:
                    timeTableStr = "04:00:00";
                    break;
                case 3:
                    timeTableStr = "08:00:00";
                    break;
                case 4:
                    timeTableStr = "12:00:00";
                    break;
                case 5:
                    timeTableStr = "16:00:00";
                    break;
                case 6:
                    timeTableStr = "20:00:00";
                    break;
            }
            // A time-only string parses to that time on the current date, so the dates in the list
            // depend on the day it is built.
            DateTime timeTable = DateTime.Parse(timeTableStr);
            STVideoRewardUpdateTime videoRewardUpdateTime = new STVideoRewardUpdateTime(id, order, timeTable);
            videoRewardUpdateTimeList.Add(videoRewardUpdateTime);               
        }
        return videoRewardUpdateTimeList;
    }
}
