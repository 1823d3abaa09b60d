/// <summary>
/// Animates the hold-note arrow from the shared arrow sprite array. When the skin has no hold
/// effect, SetUp disables the component so frames never advance, although the frame count is still
/// read.
/// </summary>
public class HoldNoteArrowAnimatorController : BaseNoteAnimatorController {
	#region Start
	void Start() {
		SetUp();
	}
	
	public override void SetUp() {
		if (!NoteAnimatorManager.s_skinData.hasHoldEffect) {
			this.enabled = false;
		}
		m_framesLength = NoteAnimatorManager.s_instance.m_holdNoteArrowAnimationSprites.Length;
	}
	#endregion
	
	#region Action
	protected override void SetSprite(int index) {
		m_unitySprite = NoteAnimatorManager.s_instance.m_holdNoteArrowAnimationSprites[index];
		
		if (m_unitySprite != null) {
			m_spriteRenderer.sprite = m_unitySprite;
		}
		
		base.SetSprite(index);
	}
	#endregion
}
