/// <summary>
/// Animates flick notes from the shared flick sprite array. It reads the array length in Start so
/// the base class can wrap the frame index, and a null entry keeps the previous sprite.
/// </summary>
public class FlickNoteAnimatorController : BaseNoteAnimatorController {
	#region Start
	void Start() {
		SetUp();
	}
	
	public override void SetUp() {
		m_framesLength = NoteAnimatorManager.s_instance.m_flickNoteAnimationSprites.Length;
	}
	#endregion
	
	#region Action
	protected override void SetSprite(int index) {
		m_unitySprite = NoteAnimatorManager.s_instance.m_flickNoteAnimationSprites[index];
		
		if (m_unitySprite != null) {
			m_spriteRenderer.sprite = m_unitySprite;
		}
		
		base.SetSprite(index);
	}
	#endregion
}
