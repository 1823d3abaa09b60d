/// <summary>
/// Assigns the shared hold note sprite to this object's renderer once, at Start.
/// </summary>
public class HoldNoteAnimatorController : UnityEngine.MonoBehaviour {
	#region Start
	void Start() {
		SetUp();
	}

	void SetUp() {
		this.GetComponent<UnityEngine.SpriteRenderer>().sprite = NoteAnimatorManager.s_instance.m_holdNoteSprite;
	}
	#endregion
}
