/*
 * Drives a clock hand that steps back 6 degrees on each call to UpdateTweenRotate, and plays the
 * clock-hand sound when asked; OnFinishedBGResourcesAnimation triggers the sound.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ClockAnimation : MonoBehaviour
{
	private TweenRotation m_tween;

	private float currentRotate;

	public ClockAnimation()
	{
	}

	private void Start()
	{
		this.m_tween = base.GetComponent<TweenRotation>();
		this.currentRotate = 90f;
	}

	public void PlayClockSe()
	{
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.CLOCKHAND);
	}

	public void UpdateTweenRotate()
	{
		// Each step starts from wherever the tween now is, so a hand at 90 tweens from 90 to 84;
		// sixty calls make one full turn.
		this.currentRotate = this.m_tween.value.eulerAngles.z;
		this.m_tween.from = new Vector3(0f, 0f, this.currentRotate);
		this.m_tween.to = new Vector3(0f, 0f, this.currentRotate - 6f);
		this.m_tween.enabled = true;
		this.m_tween.ResetToBeginning();
	}
}
