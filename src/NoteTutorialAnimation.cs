/*
 * Shows one note type's explanation: SetUp fills the name and a localized description, Start moves
 * the demo notes onto the TutorialNote layer, and OnFinishedAnimation reports completion and then
 * destroys the whole object.
 */
using UnityEngine;

public class NoteTutorialAnimation : MonoBehaviour {

	[SerializeField]
	private UILabel _noteNameLabel;
	[SerializeField]
	private UILabel _description;
	[SerializeField]
	private GameObject[] _animationNotes;


	public void SetUp(TutorialModel data) {
		_noteNameLabel.text = data.name;
		// description_jp holds a localization key, not display text.
		_description.text = Localization.Get (data.description_jp);
	}

	void Start() {
		foreach (var note in _animationNotes) {
			note.layer = LayerMask.NameToLayer ("TutorialNote");
		}
	}

	public void OnFinishedAnimation () {
		TutorialEventListerner.onFinishedDesprictionAnimationEvent ();
		Destroy (gameObject);
	}

	public void ChangeLineRenderElement() {
		Transform anchor = transform.Find ("Anchor");
		anchor.GetComponent<LineRenderElement> ().element1 = transform.Find ("HoldNoteEffect");
	}
}
