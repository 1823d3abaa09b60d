/*
 * Fills a class description from the class master data for one class id, showing its name, sprite,
 * minimum and maximum rating, and a combined range text. Each view field is optional and is
 * skipped when unassigned.
 */
using UnityEngine;
using CLViews;

public class STClassRatingMasterView : MonoBehaviour {

	#region Serialize Variable
	[SerializeField] private CLTextView					_classNameText = null;
	[SerializeField] private CLTextView					_minRatingText = null;
	[SerializeField] private CLTextView					_maxRatingText = null;
	[SerializeField] private CLTextView					_ratingRangeText = null;
	[SerializeField] private CLImageView				_classImage = null;
	#endregion


	#region INTERFACE
	public void Setup(int classId) {
		STClass c = STModelManager<STClassMaster>.instance.FindClassById(classId);

		if (_classNameText) {
			_classNameText.SetText(c.name);
		}

		int minR;
		int maxR;
		STModelManager<STClassMaster>.instance.GetMinMaxRating(classId, out minR, out maxR);

		if (_minRatingText) {
			_minRatingText.SetText(minR.ToString());
		}
		if (_maxRatingText) {
			// A negative maximum is treated as no upper bound: the max text is blanked, and the
			// range shows as, for example, "2000 ~ " with nothing after the tilde.
			if (maxR < 0)
				_maxRatingText.SetText(string.Empty);
			else
				_maxRatingText.SetText(maxR.ToString());
		}
		if (_ratingRangeText) {
			if (maxR < 0)
				_ratingRangeText.SetText(minR.ToString() + " ~ " + "");
			else
				_ratingRangeText.SetText(minR.ToString() + " ~ " + maxR.ToString());
		}
		if (_classImage) {
			_classImage.SetSprite(c.sprite);
		}
	}
	#endregion // INTERFACE
}
