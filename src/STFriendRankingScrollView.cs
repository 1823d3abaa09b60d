/*
 * Fills one friend ranking tab, ordered by total score or by rating according to its serialized
 * type. Enabling the tab records that type on the friend manager and requests the ranking from the
 * server. The success callback resets and re-parses the manager's ranking list, updates the count
 * label and builds rows, or asks the parent view to show the no-friends text when the list is
 * empty. Disabling the tab destroys the rows.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using CLNetwork.HttpRequest;
using CLNetwork.Parser;
using CLViews;
using CommonWindow;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class STFriendRankingScrollView : CLUIComponentView {

	[SerializeField]
	STFriendRankingView _parent;

	[SerializeField]
	GameObject _friendRankingIconPrefab;

	[SerializeField]
	STFriendManager.RankingDisplayType _rankingType;

	public void Setup () {

		// Sorts a copy of the dictionary's values, leaving the manager's collection unchanged.
		List<STFriendRanking> rankingList = new List<STFriendRanking>(STModelManager<STFriendManager>.instance.FriendRankingList.Values);

		STFriendManager.RankingDisplayType rankingType = this._rankingType;
		switch(rankingType)
		{
		case STFriendManager.RankingDisplayType.RANKING_TOTAL_SCORE:
			// This sorts by descending total score. Equal scores compare as equal, so the relative order of
			// equal scores is not fixed.
			rankingList.Sort((STFriendRanking a, STFriendRanking b) => {return b.totalScore.CompareTo(a.totalScore);});
			break;

		case STFriendManager.RankingDisplayType.RANKING_RATING:
			// Sorts by rating in descending order: the result is negative when a has the higher
			// rating, which puts a before b.
			rankingList.Sort((STFriendRanking a, STFriendRanking b) => {return (b.rating - a.rating);});
			break;
		}
		foreach (var friend in rankingList) {
			STFriendRankingIconView view = Instantiate(_friendRankingIconPrefab).GetComponent<STFriendRankingIconView>();
			view.Setup(friend);
			this.gameObject.GetComponent<CLScrollViewView>().scrollRect.content.GetComponent<CLVerticalListView>().AddChild(view.gameObject, false);
		}
	}

	public void OnEnable () {
		STModelManager<STFriendManager>.instance.currentRankingDisplayType = _rankingType;
		this.SendRequestFriendRankingList();
	}

	void OnDisable () {
		this.RemoveScrollViewContents();
	}

	public void RemoveScrollViewContents () {
		foreach (Transform content in this.gameObject.GetComponent<CLScrollViewView>().scrollRect.content.transform) {
			GameObject.Destroy(content.gameObject);
		}
	}

	public void SendRequestFriendRankingList () {
		CLHttpRequest request = HttpRequestCreator.FriendGetRankingRequest(
			this.FriendGetRankingRequestSuccess, this.FriendGetRankingRequestFailed,(int)_rankingType);
		request.send();
	}
	void FriendGetRankingRequestSuccess(JsonData jd) {
		Debug.Log("rankingList == " + JsonMapper.ToJson(jd));
		STModelManager<STFriendManager>.instance.ClearFriendRankingList();
		NetworkDataParser.ParseFriendRankingListData(jd);

		// One entry is left out of the count. For example, 4 ranking entries show "3/max", and a
		// single entry shows an empty label.
		int rankingCount = STModelManager<STFriendManager>.instance.FriendRankingList.Count - 1;
		string rankingDispString;
		if (rankingCount == 0) {
			rankingDispString = string.Empty;
		} else {
			rankingDispString = rankingCount.ToString() + "/" + STPlayer.instance.maxFriendCount;
		}
		SingletonMonoBehaviour<STFriendSceneController>.Instance.ChangeCountText(rankingDispString);

		// This check comes after the count label is set, so the label updates even when no rows
		// are built.
		if (STModelManager<STFriendManager>.instance.FriendRankingList.Count < 1) {
			_parent.ShowFriendNoText();
			return;
		}
		this.Setup();
	}
	void FriendGetRankingRequestFailed(HTTPRequest request, HTTPResponse response) {
		Debug.LogError("FriendGetRankingRequestFailed");
	}

}
