/*
 * Hosts the friend ranking tab. It registers with the tab container on this GameObject, so that
 * showing the tab sets the scene title and hiding it hides the no-friends text that the ranking
 * scroll views switch on.
 */
using BestHTTP;
using CLNetwork.HttpRequest;
using CLNetwork.Parser;
using LitJson;
using UnityEngine;


public class STFriendRankingView :MonoBehaviour {

	[SerializeField]
	STFriendRankingScrollView _totalScoreView;

	[SerializeField]
	STFriendRankingScrollView _ratingView;

	[SerializeField]
	CLViews.CLTextView _friendNoText;

	void Awake () {
		this.gameObject.GetComponent<CLViews.CLTabMenuContainerView>().AddOnDisplayListener(this.OnDisplay);
		this.gameObject.GetComponent<CLViews.CLTabMenuContainerView>().AddOnHiddenListener(this.OnHidden);
	}

	void OnDisplay () {
		SingletonMonoBehaviour<STFriendSceneController>.Instance.ChangeTitleText("LOCALIZATION_FRIEND_RANKING");
	}
	void OnHidden () {
		this.HideFriendNoText();
	}
		

	public void ShowFriendNoText () {
		_friendNoText.gameObject.SetActive(true);
	}

	public void HideFriendNoText () {
		_friendNoText.gameObject.SetActive(false);
	}

}
