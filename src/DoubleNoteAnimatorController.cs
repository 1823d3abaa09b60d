/// <summary>
/// Picks double-note animation frames from the shared NoteAnimatorManager sprite arrays. It uses
/// the color-scheme array only when this note opts in and the skin has a color scheme. SetUp and
/// SetSprite apply the same test, so the frame count always matches the array being indexed.
/// </summary>
public class DoubleNoteAnimatorController : BaseNoteAnimatorController {
	#region Start
	public override void SetUp() {
		if (this.isNoteColorScheme && NoteAnimatorManager.s_skinData.hasColorScheme) {
			m_framesLength = NoteAnimatorManager.s_instance.m_doubleNoteAnimationSprites_isColorScheme.Length;
		} else {
			m_framesLength = NoteAnimatorManager.s_instance.m_doubleNoteAnimationSprites.Length;
		}
	}
	#endregion

	#region Action
	protected override void SetSprite(int index) {
		if (isNoteColorScheme && NoteAnimatorManager.s_skinData.hasColorScheme) {
			m_unitySprite = NoteAnimatorManager.s_instance.m_doubleNoteAnimationSprites_isColorScheme[index];
		} else {
			m_unitySprite = NoteAnimatorManager.s_instance.m_doubleNoteAnimationSprites[index];
		}
		
		// A null entry leaves the renderer's current sprite in place.
		if (m_unitySprite != null) {
			m_spriteRenderer.sprite = m_unitySprite;
		}
		
		base.SetSprite(index);
	}		
	#endregion
}
