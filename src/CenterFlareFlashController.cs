/*
 * Makes a flare flicker by restarting its TweenAlpha again and again with a random duration of 1–2
 * s, delay of 0.2–0.5 s and target alpha of 0.7–1. Start arms the first flash, and Update re-arms
 * the tween each time the previous one has run out.
 */
using System;
using UnityEngine;

public class CenterFlareFlashController : MonoBehaviour
{
	private TweenAlpha flashTween;

	/// <summary>
	/// Holds an end time on the timeSinceLevelLoad clock, not a length: start plus delay plus
	/// duration, e.g. 10 + 0.3 + 1.5 = 11.8.
	/// </summary>
	private float flashAnimationDuration;

	public CenterFlareFlashController()
	{
	}

	private void Start()
	{
		this.flashTween = base.GetComponent<TweenAlpha>();
		this.flashTween.duration = UnityEngine.Random.Range(1f, 2f);
		this.flashTween.delay = UnityEngine.Random.Range(0.2f, 0.5f);
		this.flashTween.to = UnityEngine.Random.Range(0.7f, 1f);
		this.flashTween.enabled = true;
		this.flashTween.ResetToBeginning();
		this.flashAnimationDuration = UnityEngine.Time.timeSinceLevelLoad + this.flashTween.delay + this.flashTween.duration;
	}

	private void Update()
	{
		if (UnityEngine.Time.timeSinceLevelLoad > this.flashAnimationDuration)
		{
			this.flashTween.duration = UnityEngine.Random.Range(1f, 2f);
			this.flashTween.delay = UnityEngine.Random.Range(0.2f, 0.5f);
			this.flashTween.to = UnityEngine.Random.Range(0.7f, 1f);
			this.flashTween.enabled = true;
			this.flashTween.ResetToBeginning();
			this.flashAnimationDuration = UnityEngine.Time.timeSinceLevelLoad + this.flashTween.delay + this.flashTween.duration;
		}
	}
}
