/*
 * Extends the user detail view with an experience gauge, filled from the player's exp against the
 * amount needed for their rank.
 */
using CLViews;
using UnityEngine;

public class STUserInformationView : STUserDetailView {

	[SerializeField] private CLGaugeView _expGauge;

	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * Properties.
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
	public CLGaugeView expGauge {
		get {
			return _expGauge;
		}
	}

	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * Public Methods
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */

	/// <summary>
	/// Setup specified playerData.
	/// </summary>
	/// <param name="playerData">Player data.</param>
	public void Setup(STPlayerData playerData) {
		// A null player leaves the whole view unchanged.
		if (playerData == null) {
			return;
		}

		base.Setup(playerData, playerData.GetCurrentIcon(), STModelManager<STHonoraryMaster>.instance.FindHonoraryById(playerData.honoraryId));
		
		if (_expGauge) {
			int necessaryExp = STModelManager<STUserMaster>.instance.GetNecessaryExp(playerData.rank);
			// For example, exp 30 of 120 fills 0.25. A requirement of zero or less shows an empty
			// gauge instead of dividing by zero.
			if (necessaryExp > 0) {
				_expGauge.SetValue((float)playerData.exp / (float)necessaryExp);
			} else {
				_expGauge.SetValue(0);
			}
		}
	}

	public void UpdateClassView(int rating) {
		base.UpdateClassView(rating);
	}

	public void OnClicked() {
		// Tapping the panel opens the profile scene.
		STRootSceneManager.Instance.MoveProfileScene();
	}
}
