/*
 * Holds one read-only banner row: an id, a link, a callback kind, an extra text payload and a
 * start and end date. The constructor sets all of them once, and the getters only read them.
 */
using System;
using UnityEngine;

public class STBannerItem
{
    public static readonly string TABLE_NAME = "banner_table";
    public enum CallBackType
    {
        NEWS,                               // ニュース
        URL_SCHEME,                         // URLスキーム

        MAX_CALLBACK_TYPE_COUNT = 2
    }

    // ID
    private int _id;
    // コールバックタイプ
    private CallBackType _callBackType;
    // リンク先のURI
    private string _url = string.Empty;

    private string _json = string.Empty;

    private DateTime _startDate = DateTime.MinValue;
    private DateTime _endDate = DateTime.MinValue;

    public STBannerItem(int id, string url, int callBackType, string json, string startDate, string endDate)
    {
        _id = id;
        _url = url;
        // The int is cast without a range check, so a value other than 0 or 1 is kept as an
        // unnamed enum value.
        _callBackType = (CallBackType)callBackType;
        _json = json;

        // DateTime.Parse throws on a null or unparsable string, so a bad date column makes
        // construction fail rather than leaving MinValue in place.
        _startDate = DateTime.Parse(startDate);
        _endDate = DateTime.Parse(endDate);
    }

    public int id
    {
        get { return _id; }
    }

    public string url
    {
        get { return _url; }
    }

    public CallBackType callBackType
    {
        get { return _callBackType; }
    }

    public string json
    {
        get { return _json; }
    }

    public DateTime startDate
    {
        get { return _startDate; }
    }

    public DateTime endDate
    {
        get { return _endDate; }
    }
}
