/*
 * Switches a sprite between fading in and fading out through its TweenAlpha on each call to
 * SwitchFadeAnimation. Start must run first, because it caches the tween and the renderer.
 */
using System.Linq;
using UnityEngine;

public class NebulaFadeAnimation : MonoBehaviour
{
	private TweenAlpha m_tween;

	private SpriteRenderer m_spriteRenderer;

	/// <summary>
	/// Nothing here assigns it, so it stays 0 and a fade-out goes to fully transparent.
	/// </summary>
	private float m_fadeOutToValue;

	[SerializeField]
	private float m_fadeInAnimationDuration = 5f;

	[SerializeField]
	private float m_fadeOutAnimationDuration = 25f;

	private float m_fadeInToValue = 1f;

	public NebulaFadeAnimation()
	{
	}

	private void Start()
	{
		this.m_tween = base.GetComponent<TweenAlpha>();
		this.m_spriteRenderer = base.GetComponent<SpriteRenderer>();
	}

	private void SetTweenAlpha(float duration, float fromValue, float toValue)
	{
		this.m_tween.from = fromValue;
		this.m_tween.to = toValue;
		this.m_tween.duration = duration;
		this.m_tween.enabled = true;
		this.m_tween.ResetToBeginning();
	}

	public void SwitchFadeAnimation()
	{
		// Any alpha other than exactly 1 counts as faded out, so a half-faded sprite jumps to 0
		// and fades in over 5 s; only alpha 1 starts the 25 s fade-out.
		if (this.m_spriteRenderer.color.a != this.m_fadeInToValue)
		{
			this.SetTweenAlpha(this.m_fadeInAnimationDuration, this.m_fadeOutToValue, this.m_fadeInToValue);
		}
		else
		{
			this.SetTweenAlpha(this.m_fadeOutAnimationDuration, this.m_fadeInToValue, this.m_fadeOutToValue);
		}
	}
}
