/*
 * Builds the raw BestHTTP request for the news endpoint, reusing the logged-in cookie, headers and
 * timeout from HttpRequestConnector.
 */
using System;
using UnityEngine;


using BestHTTP;
using BestHTTP.Cookies;

using LitJson;


public class NewsConnector
{
    public NewsConnector()
    {
    }

    #region -----------お知らせデータ取得  ---------

    /// <summary>
    /// The request is returned unsent; the caller sends it and handles the raw callback.
    /// </summary>
    public static HTTPRequest ClInformationRequest(OnRequestFinishedDelegate complete)
    {
        HTTPRequest request = new HTTPRequest(new Uri(NetworkConstants.NEWS), complete);
        HttpRequestConnector.BeforeSendLogined(request);
        return request;
    }

    #endregion
}
