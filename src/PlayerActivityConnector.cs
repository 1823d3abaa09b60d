/*
 * Builds a POST that reports the player's activity status string to the server through the
 * CLHttpRequest wrapper.
 */
using UnityEngine;


using BestHTTP;
using BestHTTP.Cookies;

using LitJson;


public class PlayerActivityConnector
{
    public PlayerActivityConnector()
    {
    }

    /// <summary>
    /// The status string is the only body field; completion and errors go to the supplied
    /// delegates, and the request is returned unsent.
    /// </summary>
    public static CLHttpRequest CheckPlayerActivityRequest(string status, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(
            NetworkConstants.CHECK_PLAYER_ACTIVITY,
            delegate (JsonData jd)
            {
            }, complete, error
        );

        JSONObject json_obj = new JSONObject();
        json_obj.AddField("status", status);
        request.setPostData(json_obj);

        return request;
    }

}
