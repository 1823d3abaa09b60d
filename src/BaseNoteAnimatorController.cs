/// <summary>
/// Steps a sprite frame index over time and hands each frame to a subclass's SetSprite, which
/// chooses the actual sprite. FixedUpdate compares the clock with m_upDate and moves the index one
/// step forward or back, depending on the sign of framerate. It then wraps the index, or stops at
/// the ends, and UpdateSprite pushes m_upDate one frame interval ahead. Subclasses fill
/// m_framesLength in SetUp with the length of the sprite array they index.
/// </summary>
public class BaseNoteAnimatorController : UnityEngine.MonoBehaviour
{
	public int frameIndex;
	protected UnityEngine.Sprite m_unitySprite;
	protected UnityEngine.SpriteRenderer m_spriteRenderer;
	private float m_upDate;
	public bool isNoteColorScheme;

	protected int m_framesLength;

	[UnityEngine.SerializeField]
	protected int framerate = 20;
	public bool ignoreTimeScale = true;
	public bool loop = true;

	private void Start() {
		this.m_spriteRenderer = this.GetComponent<UnityEngine.SpriteRenderer>();
	}
	
	private void FixedUpdate() {
		float delta = ignoreTimeScale ? RealTime.time : UnityEngine.Time.time;
		
		if (framerate != 0 && m_upDate < delta) {
			m_upDate = delta;
			
			// A negative framerate plays the frames in reverse. When loop is false, running past
			// either end disables the component instead of wrapping the index.
			int newIndex = (framerate > 0) ? (frameIndex + 1) : (frameIndex - 1);
			if (!loop) {
				if (newIndex < 0 || newIndex >= m_framesLength) {
					this.enabled = false;
					return;
				}
			}
			frameIndex = NGUIMath.RepeatIndex(newIndex, m_framesLength);
			UpdateSprite();
		}
	}

	protected void UpdateSprite() {
		if (this.m_spriteRenderer == null) {
			this.m_spriteRenderer = this.GetComponent<UnityEngine.SpriteRenderer>();
			if (this.m_spriteRenderer == null) {
				this.enabled = false;
				return;
			}
		}
		float delta = ignoreTimeScale ? RealTime.time : UnityEngine.Time.time;
		
		if (framerate != 0) {
			// Example: a framerate of 20 allows the next frame no sooner than 0.05 s later. Abs
			// keeps this gap positive during reverse playback.
			m_upDate = delta + UnityEngine.Mathf.Abs(1f / framerate);
		}
		this.SetSprite(this.frameIndex);
	}

	protected virtual void SetSprite(int index) {
	}

	public virtual void SetUp() {
	}
}
