/*
 * Sends player activity status checks over HTTP through PlayerActivityConnector and handles the
 * replies with static callbacks. The start and result variants differ only in their handlers. Both
 * error handlers set isFailed on the shared PlayerActivity.instance, which must exist before any
 * reply arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Net.Sockets;
using BestHTTP;
using LitJson;

public class PlayerActivityController : MonoBehaviour
{
	// Call Start Button
	public static void SendCheckPlayerActivityStartRequest( string status)
	{
		// The connector builds the request and binds the success parser and the error handler;
		// nothing goes out until send() is called on the next line.
		CLHttpRequest request =  PlayerActivityConnector.CheckPlayerActivityRequest(status, new ParseMethodDelegate(SendCheckPlayerActivityStartRequestSuccess),new CustomErrorHandlerDelegate(SendCheckPlayerActivityRequestStartError));
		request.send();
	}

	static void SendCheckPlayerActivityStartRequestSuccess(JsonData jd)
	{
		Debug.Log("activity_status: " + (string)jd["activity_status"]);
	}

	static void SendCheckPlayerActivityRequestStartError(HTTPRequest request, HTTPResponse response)
	{
		PlayerActivity.instance.isFailed = true;
		Debug.Log("_isFailed: " + PlayerActivity.instance.isFailed);
	}

	// Call Result Button
	public static void SendCheckPlayerActivityResultRequest( string status)
	{
		CLHttpRequest request =  PlayerActivityConnector.CheckPlayerActivityRequest(status, new ParseMethodDelegate(SendCheckPlayerActivityResultRequestSuccess),new CustomErrorHandlerDelegate(SendCheckPlayerActivityResultRequestError));
		request.send();
	}
	static void SendCheckPlayerActivityResultRequestSuccess(JsonData jd)
	{
		Debug.Log("activity_status: " + (string)jd["activity_status"]);
		// The score is set only after a successful result reply, after the status is logged.
		PlayerActivity.instance.SetScore();
	}

	static void SendCheckPlayerActivityResultRequestError(HTTPRequest request, HTTPResponse response)
	{
		PlayerActivity.instance.isFailed = true;
		Debug.Log("_isFailed: " + PlayerActivity.instance.isFailed);
		// A failed result still writes the play log, and the failure flag is set before that
		// write.
		PlayerActivity.instance.playLog.SetData();
	}
}
