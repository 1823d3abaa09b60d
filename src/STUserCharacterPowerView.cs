/*
 * Fills a character power panel from a user character, showing its image, total power and level,
 * each only when the matching view is assigned. A null user character changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;

public class STUserCharacterPowerView : MonoBehaviour {

	#region Serialize Variable
	[SerializeField] private STCharacterView				_characterImageView = null;
	[SerializeField] private CLTextView						_totalPowerText = null;
	[SerializeField] private CLTextView						_levelText = null;
	#endregion // Serialize Variable


	#region INTERFACE
	public void Setup(STUserCharacter userCharacter) {
		if (userCharacter == null)
			return;

		if (_characterImageView) {
			// When the lookup fails, this passes null, which STCharacterView.Setup ignores, so the
			// previous image stays.
			STCharacter character = STModelManager<STCharacterMaster>.instance.FindCharacterById(userCharacter.characterId);
			_characterImageView.Setup(character);
		}

		if (_totalPowerText) {
			_totalPowerText.SetText(userCharacter.GetTotalPower().ToString());
		}

		if (_levelText) {
			_levelText.SetText("LOCALIZATION_LEVEL", userCharacter.level.ToString());
		}
	}
	#endregion // INTERFACE
}
