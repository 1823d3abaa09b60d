/*
 * Displays one skin entry: artwork, a theme-colored selection image, and a lock overlay when the
 * skin is not owned. Selecting the entry records its skin id on the skin scene controller. The
 * preview button opens a dialog with the skin's details.
 */
using System.Collections.Generic;
using CLViews;
using UnityEngine;
using UnityEngine.UI;

public class STCharacterSkinToggleView : MonoBehaviour
{
	[SerializeField]
	private STCharacterSkinView _characterSkinView;
	[SerializeField]
	private CLImageView _selectedImage;
	[SerializeField]
	private CLToggleView _toggleView;
	[SerializeField]
	private CLImageView _lockedImage;

    private STCharacterSkin _characterSkin;

	[SerializeField]
	private GameObject _characterSkinDetailBodyPrefab;
	
	public void Setup(STCharacter character, STCharacterSkin characterSkin, bool isUnlock)
	{
		if (_characterSkinView) {
			_characterSkinView.Setup(characterSkin);
			// The skin is kept only when a skin view is assigned, and the handlers below read it.
			_characterSkin = characterSkin;
		}
		if (_selectedImage) {
			_selectedImage.SetColor(character.themeColor);
		}
		_toggleView.toggle.interactable = isUnlock;
		// A locked skin cannot be toggled and shows the lock image.
		_lockedImage.gameObject.SetActive(!isUnlock);
	}

	public void OnValueChanged(bool isOn)
	{
		if (isOn) {
			SingletonMonoBehaviour<STCharacterSkinSceneController>.Instance.characterSkinId = _characterSkin.id;
        }
	}

	public void OnClickPreviewButton ()
	{
		// Configures the body on the prefab reference before passing that prefab to ShowDialog,
		// with a single close button.
		_characterSkinDetailBodyPrefab.GetComponent<STCharacterSkinDetailBody> ().Setup (_characterSkin);

		var dic = new Dictionary<string, UnityEngine.Events.UnityAction>();
        dic.Add("LOCALIZATION_ALERT_CLOSE",() => 
            CLDialogController.Instance.CloseCurrentDialog(false)
            );
		
        CLDialogController.Instance.ShowDialog(_characterSkin.name, _characterSkinDetailBodyPrefab, dic);
	}
}
