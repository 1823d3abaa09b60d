/*
 * Shows the class for a rating. Setup resolves the class through the class master, fills the name,
 * sprite and number label, and calls FinishAnimation so the label shows its final value at once.
 * PlayChangeAnimation sets a new value without calling FinishAnimation. ShowMasterDialog opens the
 * class list dialog using the serialized body prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;

public class STClassViewController : MonoBehaviour {

	#region Serialize Variable
	[SerializeField] protected CLImageView _ClassImage;
	[SerializeField] protected CLTextView _ClassNameText;
	[SerializeField] protected CLNumberLabelView _RatingValueText;

	[SerializeField] private GameObject _classListDialogBodyPrefab = null;
	#endregion // Serialize Variable

	#region Property
	public CLImageView ClassImage {
		get { return _ClassImage; }
		set { _ClassImage = value; }
	}
	public CLTextView ClassNameText {
		get { return _ClassNameText; }
		set { _ClassNameText = value; }
	}
	public CLNumberLabelView RatingValueText {
		get { return _RatingValueText; }
		set { _RatingValueText = value; }
	}
	#endregion // Property

	private int _rating = -1;


	#region INTERFACE
	public void Setup(int rating) {
		_rating = rating;

		STClass c = STModelManager<STClassMaster>.instance.GetRankByRating(_rating);
		// When no class matches the rating, every view keeps its previous content, although
		// _rating has already been stored.
		if (c == null)
			return;

		if (_ClassNameText != null) {
			_ClassNameText.SetText(c.name);
		}

		_ClassImage.SetSprite(c.sprite);

		if (_RatingValueText != null) {
			_RatingValueText.SetValue(_rating, null);

			_RatingValueText.FinishAnimation();
		}
	}
	public void PlayChangeAnimation(int after) {
		if (_RatingValueText != null) {
			_RatingValueText.SetValue(after, null);
		}
	}
	public void ShowMasterDialog() {
		CLDialogController.Instance.ShowDialog("LOCALIZATION_CLASS_LIST", _classListDialogBodyPrefab, "LOCALIZATION_ALERT_CLOSE", null, CLDialogButtonType.NORMAL);
	}
	#endregion // INTERFACE
}
