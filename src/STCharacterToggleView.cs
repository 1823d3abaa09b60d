/*
 * Fills one character entry in the select list; each view reference is optional and skipped when
 * unassigned.
 */
using CLViews;
using UnityEngine;
using UnityEngine.UI;

public class STCharacterToggleView : MonoBehaviour
{
	[SerializeField]
	private CLToggleView _toggle;
	[SerializeField]
	private STCharacterView _characterView;
	[SerializeField]
	private CLImageView _bgImage;
	[SerializeField]
	private CLImageView _selectedImage;
	[SerializeField]
	private CLImageView _eventRebbon;
	[SerializeField]
	private CLTextView _levelText;
	
	public void Setup(STCharacter character, int level, bool isEvent)
	{
		if (_characterView) {
			_characterView.Setup(character);
		}
		if (_selectedImage) {
			_selectedImage.image.color = character.themeColor;
		}
		if(_eventRebbon) {
			// The ribbon shows only for event characters.
			_eventRebbon.gameObject.SetActive(isEvent);
		}
		if (_levelText) {
			_levelText.SetText("LOCALIZATION_LEVEL", level);
		}
	}
}
