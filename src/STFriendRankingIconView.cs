/*
 * Fills a friend ranking row with the base friend details, the ranking text and, when that text
 * view is assigned, the rating.
 */
using CLViews;
using UnityEngine;

public class STFriendRankingIconView :STFriendDetailView {
	
	[SerializeField]
	CLTextView _rankingText;

	[SerializeField]
	CLTextView _ratingText;


	public void Setup (STFriendRanking friendData) {
		base.Setup(friendData);
		_rankingText.SetText(friendData.GetRankingText());

		if(_ratingText != null){
			_ratingText.text.text = friendData.rating.ToString();
		}
	}
}
