/*
 * Shows one character skin by writing its name into the optional text view and its sprite into the
 * required CLImageView on this object.
 */
using UnityEngine;
using UnityEngine.UI;

using CLViews;

[RequireComponent(typeof(CLImageView))]
public class STCharacterSkinView : MonoBehaviour {

	#region Serialize Variable
	[SerializeField] private CLTextView _nameText = null;
	#endregion

	#region INTERFACE
	public void Setup(STCharacterSkin characterSkin) {
		if (_nameText)
			_nameText.SetText(characterSkin.name);

		var image = this.GetComponent<CLImageView>();
		image.gameObject.SetActive(true);
		image.SetSprite(characterSkin.image);
		// preserveAspect keeps the skin sprite from stretching to the image rect.
		image.image.preserveAspect = true;
	}
	#endregion // INTERFACE
}
