/*
 * Sends the "start" and "result" activity checks through HttpRequestCreator and keeps a stack of
 * activities built from successful start replies. A start call stores its magnification id and
 * callbacks in fields, and the success handler reads them when the reply arrives. A later call
 * replaces these fields, so a reply goes to the callbacks stored most recently. Guest users get
 * onSuccess(null) at once, with no request sent and nothing stored.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using BestHTTP;

/// <summary>
/// Player activity manager.
/// </summary>
public class STPlayerActivityManager
{
	private static STPlayerActivityManager _instance;
	private UnityAction<JsonData> _onStartSuccess;
	private UnityAction _onStartError;
	private UnityAction<JsonData> _onResultSuccess;
	private UnityAction _onResultError;
	private Stack<STPlayerActivity> _playerActivityStack = new Stack<STPlayerActivity>();
	private int _currentMagnificationId = -1;

	public STPlayerActivityManager()
	{
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>
	/// The instance.
	/// </value>
	public static STPlayerActivityManager instance
	{
		get
		{
			if (_instance == null)
			{
				// Created lazily on first access and shared from then on.
				_instance = new STPlayerActivityManager();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Adds the player activity.
	/// </summary>
	/// <param name='playerActivity'>
	/// Player activity.
	/// </param>
	public void AddPlayerActivity(STPlayerActivity playerActivity)
	{
		_playerActivityStack.Push(playerActivity);
	}

	public STPlayerActivity GetCurrentPlayerActivity()
	{
		// Stack.Peek returns the activity pushed last and throws InvalidOperationException when no
		// activity has been added yet.
		return _playerActivityStack.Peek();
	}

	public void SendCheckPlayerActivityStartRequest(int magnificationId, int scoreId,
		UnityAction<JsonData> onSuccess, UnityAction onError)
	{
		if (STPlayer.instance.isGuestUser)
		{
			onSuccess(null);
			return;
		}

		_currentMagnificationId = magnificationId;
		_onStartSuccess = onSuccess;
		_onStartError = onError;
		CLHttpRequest request = HttpRequestCreator.CheckPlayerActivityRequest(
			"start",
			GetUserClassId(),
			magnificationId,
			scoreId,
			SendCheckPlayerActivityStartRequestSuccess,
			SendCheckPlayerActivityRequestStartError);
		request.send();
	}

	/// <summary>
	/// Sends the check player activity start request success.
	/// </summary>
	/// <param name='jd'>
	/// Jd.
	/// </param>
	private void SendCheckPlayerActivityStartRequestSuccess(JsonData jd)
	{
		float averageScore = STJsonHelper.getFloat(jd, "average_score", 0f);
		int playerActivityId = STJsonHelper.getInt(jd, "player_activity_id", 0);
		int statusCode = STJsonHelper.getInt(jd, "status", 0);
		// A reply without a status field reads as 0, so it takes the error path like any status
		// other than 200.
		if (statusCode != 200)
		{
			if (_onStartError != null) _onStartError();
			return;
		}

		// Only a reply with status 200 pushes an activity and sets DataManager.targetPercentage to
		// the average score.
		AddPlayerActivity(new STPlayerActivity(playerActivityId, averageScore, _currentMagnificationId));
		DataManager.targetPercentage = averageScore;

		if (_onStartSuccess != null) _onStartSuccess(jd);
	}

	/// <summary>
	/// Sends the check player activity request start error.
	/// </summary>
	/// <param name='request'>
	/// Request.
	/// </param>
	/// <param name='response'>
	/// Response.
	/// </param>
	private void SendCheckPlayerActivityRequestStartError(HTTPRequest request, HTTPResponse response)
	{
		if (_onStartError != null) _onStartError();
	}

	/// <summary>
	/// Sends the check player activity result request.
	/// </summary>
	public void SendCheckPlayerActivityResultRequest(UnityAction<JsonData> onSuccess, UnityAction onError = null)
	{
		if (STPlayer.instance.isGuestUser)
		{
			onSuccess(null);
			return;
		}

		_onResultSuccess = onSuccess;
		_onResultError = onError;
		// The result check passes -1 for both the magnification and score ids; the class id comes
		// from the player's current rating.
		CLHttpRequest request = HttpRequestCreator.CheckPlayerActivityRequest(
			"result", 
			GetUserClassId(), 
			-1,
			-1,
			OnSendResultSuccess,
			OnSendResultError);
		request.SetIsRestartGameOnRetryCancel(true);
		request.SetErrorDialogMessage("LOCALIZATION_SEND_PLAY_LOG_ERROR_MESSAGE");
		request.send();
	}

	private int GetUserClassId()
	{
		STClass userClass = STModelManager<STClassMaster>.instance.GetRankByRating(STPlayer.instance.playerData.rating);
		int id = -1;
		// Stays -1 when the class master returns no rank for the rating.
		if (userClass != null) id = userClass.id;

		return id;
	}

	private void OnSendResultSuccess(JsonData jd)
	{
		if (_onResultSuccess != null) _onResultSuccess(jd);
	}

	private void OnSendResultError(HTTPRequest request, HTTPResponse response)
	{
		if (_onResultError != null) _onResultError();
	}

	public void RetryResult()
	{
		// Resends using the callbacks stored by the last non-guest result call.
		SendCheckPlayerActivityResultRequest(_onResultSuccess, _onResultError);
	}
}
