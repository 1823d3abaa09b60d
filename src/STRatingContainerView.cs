/*
 * Shows the player's rating number and the class emblem that the class master gives for that
 * rating. Setup turns both views and their inner image and text back on, because HideContainer
 * switches off only the inner image and text.
 */
using CLViews;
using UnityEngine;

public class STRatingContainerView : MonoBehaviour
{
	private void Start()
	{
	}

	public void Setup()
	{
		this._classImageView.enabled = true;
		this._ratingLabel.enabled = true;
		this._classImageView.image.enabled = true;
		this._ratingLabel.text.enabled = true;
		int rating = STPlayer.instance.playerData.rating;
		this._ratingLabel.SetValue(rating, null);
		this._classImageView.SetSprite(STModelManager<STClassMaster>.instance.GetRankByRating(rating).sprite);
	}

	public void HideContainer()
	{
		this._classImageView.image.enabled = false;
		this._ratingLabel.text.enabled = false;
	}

	[SerializeField]
	private CLImageView _classImageView;

	[SerializeField]
	private CLNumberLabelView _ratingLabel;
}
