using System;
using UnityEngine;

/// <summary>
/// カテゴリ
/// </summary>
public class STCategory
{
    // カテゴリID
    private int _id;
    // カテゴリ名
    private string _name;
    // 永続性のあるカテゴリか
    private bool _isPermanent;
    // カテゴリの説明
    private string _description = string.Empty;
    // 開始日時
    private DateTime _startTime = DateTime.MinValue;
    // 終了日時
    private DateTime _endTime = DateTime.MinValue;

    /// <summary>
    /// Times are taken as given; MinValue is the default when no window is known.
    /// </summary>
    public STCategory(int id, string name, bool isParmanent, string description, DateTime startTime, DateTime endTime)
    {
        _id = id;
        _name = name;
        _isPermanent = isParmanent;
        _description = description;
        _startTime = startTime;
        _endTime = endTime;
    }

    /*プロパティ*/
    /// <summary>
    /// カテゴリIDの取得
    /// </summary>
    public int id
    {
        get { return _id; }
    }

    /// <summary>
    /// カテゴリ名の取得
    /// </summary>
    public string name
    {
        get { return _name; }
    }

    /// <summary>
    /// 永続ステータスの取得
    /// </summary>
    public bool isPermanent
    {
        get { return _isPermanent;}
    }

    /// <summary>
    /// カテゴリの説明
    /// </summary>
    public string description
    {
        get { return _description; }
    }

    /// <summary>
    /// 開始日時
    /// </summary>
    public DateTime startTime
    {
        get { return _startTime; }
    }

    /// <summary>
    /// 終了日時
    /// </summary>
    public DateTime endTime
    {
        get { return _endTime; }
    }
}
