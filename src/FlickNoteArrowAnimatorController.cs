/// <summary>
/// Assigns the shared flick arrow sprite to this object's renderer once, at Start.
/// </summary>
public class FlickNoteArrowAnimatorController : UnityEngine.MonoBehaviour {
	#region Start
	void Start() {
		SetUp();
	}
	
	void SetUp() {
		this.GetComponent<UnityEngine.SpriteRenderer>().sprite = NoteAnimatorManager.s_instance.m_flickNoteArrowSprite;
	}
	#endregion
}
