/*
 * Displays a character's image by looking up its CharacterType in the character master data and
 * putting the found sprite into the CLImageView on this object. Setup(STCharacter) also fills the
 * optional name text and then calls Setup(CharacterType). Setting characterType to a new value
 * redraws, while an equal value does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;

[RequireComponent(typeof(CLImageView))]
public class STCharacterView : MonoBehaviour {

	#region Serialize Variable
	[SerializeField] private CharacterType _characterType = CharacterType.SILENNIA; //! 캐릭터 타입.
	[SerializeField] private STCharacterViewModelManager _viewModelManager = null; //! ScriptableObject를 통해 캐릭터마다 다른 ViewModel을 갖는다.
	[SerializeField] private CLTextView _nameText = null;
	#endregion // Serialize Variable

	#region Property
	public CharacterType characterType {
		get { return _characterType; }
		set {
			if (_characterType == value)
				return;

			_characterType = value;
			Setup(_characterType);
		}
	}
	public STCharacterViewModelManager viewModelManager {
		get { return _viewModelManager; }
		set {
			_viewModelManager = value;
		}
	}
	#endregion // Property

	#region virtual method
	private void Start() {
		// 게스트 유저면 캐릭터는 항상 실버
		if (STPlayer.instance.isGuestUser)
			return;

		// For a non-guest user, the serialized type is drawn once on Start.
		Setup(_characterType);
	}
	private void OnValidate() {
	}
	#endregion


	#region INTERFACE
	public void Setup(STCharacter character) {
		if (character == null)
			return;

		if (_nameText)
			_nameText.SetText(character.name);

		_characterType = character.characterType;

		Setup(character.characterType);
	}
	public void Setup(CharacterType characterType) {
		_characterType = characterType;

		var image = this.GetComponent<CLImageView>();
		var character = STModelManager<STCharacterMaster>.instance.FindCharacterById(characterType);
		// A type with no entry in the master data deactivates the image's GameObject, and a later
		// successful lookup activates it again.
		if (character == null) {
			image.gameObject.SetActive(false);
		} else {
			image.gameObject.SetActive(true);
			image.SetSprite(character.image);
		}
	}
	#endregion // INTERFACE
}
