/// <summary>
/// Assigns the shared scratch note sprite to this object's renderer once, at Start.
/// </summary>
public class ScratchNoteAnimatorController : UnityEngine.MonoBehaviour {
	#region Start
	void Start() {
		SetUp();
	}

	void SetUp() {
		this.GetComponent<UnityEngine.SpriteRenderer>().sprite = NoteAnimatorManager.s_instance.m_scratchNoteSprite;
	}
	#endregion
}
