/*
 * Spins two clock-hand objects in the list background. RotateAnimation tweens each one from its
 * current local rotation by a fixed Z offset over one second on m_rotateAnimationCurve. When the
 * m_minute tween ends, CallBackRotate gives both tweens m_normalCurve and new timings. Both
 * objects need a TweenRotation.
 */
using UnityEngine;

public class ListBackgroundAnimatorViewSpecial : MonoBehaviour {

	[SerializeField] private GameObject m_minute;
	[SerializeField] private GameObject m_hour;

    [SerializeField]   private AnimationCurve m_normalCurve;
	[SerializeField]   private AnimationCurve m_rotateAnimationCurve;

	/// <summary>
	/// Degrees added to the current Z angle; -880 is two full turns plus 160 degrees.
	/// </summary>
	[SerializeField] private float m_rotateValueMinute = -880f;
	[SerializeField] private float m_rotateValueHour   = -360f;

	/// <summary>
	/// Timings that CallBackRotate applies after the first spin: m_minute gets 0.01 s with a 1.5 s
	/// delay, and m_hour gets 600 s.
	/// </summary>
	float tempDurationMinute = 0.01f;
	float tempDelayMinute    = 1.5f;

	float tempDurationHour   = 600f;

    public void RotateAnimation() {
		float duration = 1.0f;
		float delay    = 0f;

		Vector3 hourBeforRotateValue   = m_minute.transform.localRotation.eulerAngles;
		Vector3 hourAfterRotateValue   = new Vector3 (hourBeforRotateValue.x, hourBeforRotateValue.y, hourBeforRotateValue.z + m_rotateValueMinute);
		TweenRotation hourTweenRotation = SetupTweenRotation (m_minute, hourBeforRotateValue, hourAfterRotateValue, duration, delay);
		hourTweenRotation.animationCurve = m_rotateAnimationCurve;
		// Only the m_minute tween carries the callback, and as one-shot it fires for this run
		// only.
		EventDelegate.Add (hourTweenRotation.onFinished, () => CallBackRotate (), true);

		Vector3 minuteBeforRotateValue   = m_hour.transform.localRotation.eulerAngles;
		Vector3 minuteAfterRotateValue   = new Vector3 (minuteBeforRotateValue.x, minuteBeforRotateValue.y, minuteBeforRotateValue.z + m_rotateValueHour);
		TweenRotation minuteTweenRotation = SetupTweenRotation (m_hour, minuteBeforRotateValue, minuteAfterRotateValue, duration, delay);
		minuteTweenRotation.animationCurve = m_rotateAnimationCurve;

		hourTweenRotation.enabled = true;
		minuteTweenRotation.enabled = true;
	}

	private TweenRotation SetupTweenRotation (GameObject obj, Vector3 fromValue, Vector3 toValue, float duration, float delay) {
		TweenRotation tweenRotation  = obj.GetComponent<TweenRotation> ();
		tweenRotation.from           = fromValue;
		tweenRotation.to             = toValue;
		tweenRotation.duration       = duration;
		tweenRotation.delay          = delay;
		// Rewinds the tween, so setting enabled afterwards plays it from fromValue.
		tweenRotation.ResetToBeginning ();

		return tweenRotation;
	}

	/// <summary>
	/// Changes settings only; neither tween is restarted here.
	/// </summary>
	private void CallBackRotate() {

		TweenRotation hourTweenRotation = m_hour.GetComponent<TweenRotation> ();
		hourTweenRotation.duration      = tempDurationHour;
		hourTweenRotation.animationCurve = m_normalCurve;


		TweenRotation minuteTweenRotation = m_minute.GetComponent<TweenRotation> ();
		minuteTweenRotation.duration      = tempDurationMinute;
		minuteTweenRotation.delay         = tempDelayMinute;
		minuteTweenRotation.animationCurve = m_normalCurve;
	}
}
