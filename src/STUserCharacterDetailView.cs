/*
 * Fills the character detail panel from a user character and its master data: name, picture,
 * level, an exp gauge with a percentage, and total power.
 */
using CLViews;
using UnityEngine;

public class STUserCharacterDetailView : MonoBehaviour
{
	[SerializeField]
	private CLTextView _nameText;
	[SerializeField]
	private CLTextView _currentLevelText;
	[SerializeField]
	private CLGaugeView _expProgressBar;
	[SerializeField]
	private CLTextView _expPercentText;
	[SerializeField]
	private CLTextView _currentPowerLabel;
	[SerializeField]
	private STCharacterView _characterImage;
	
	// Use this for initialization
	private void Start()
	{
	}
	
	public void Setup(STUserCharacter model)
	{
		// On a null model, the panel keeps its previous contents.
		if (model == null) {
			Debug.LogError("Setup data is invalid");
			return;
		}
		STCharacter master = STModelManager<STCharacterMaster>.instance.FindCharacterById(model.characterId);
		// Logs and stops when the master record is missing.
		if (master == null) {
			Debug.LogError("There is not master data : id = " + model.id);
			return;
		}

		int level = model.level;
		_nameText.SetText(master.name);
		// The picture type is the character id cast to CharacterType.
		_characterImage.characterType = (CharacterType)model.characterId;
		_characterImage.Setup(_characterImage.characterType);
		_currentLevelText.SetText("LOCALIZATION_LEVEL", level);
		_expProgressBar.SetMin(0);
		_expProgressBar.SetMax(master.GetMaxExp(level));
		_expProgressBar.SetValue(model.exp);
		// The percent is the gauge's normalized value with two decimals, e.g. exp 30 of max 120
		// shows 25.00%.
		_expPercentText.SetText((_expProgressBar.GetNormalizedValue() * 100).ToString("0.00") + "%");
		_currentPowerLabel.SetText(master.GetTotalPower(level).ToString());
	}
}
