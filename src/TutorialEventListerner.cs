/*
 * Connects the tutorial's static events to TutorialManager while this component is enabled. The
 * chain goes: the UI animation ends, then the description animation, then the tutorial note play.
 * A successful play moves to the next tutorial step, or shows the finish panel after the last
 * step. A failed play replays the same step's description.
 */
using System;
using UnityEngine;

public class TutorialEventListerner : MonoBehaviour
{
	public static Action onFinishedUIAnimationEvent;
	public static Action onFinishedDesprictionAnimationEvent;
	public static Action<bool> onFinishedPlayNoteEvent;

	void OnEnable ()
	{
		onFinishedUIAnimationEvent += OnFinishedUIAnimationEvent;
		onFinishedDesprictionAnimationEvent += OnFinishedDesprictionAnimationEvent;
		onFinishedPlayNoteEvent += OnFinishedPlayNoteEvent;
	}

	void OnDisable ()
	{
		onFinishedUIAnimationEvent -= OnFinishedUIAnimationEvent;
		onFinishedDesprictionAnimationEvent -= OnFinishedDesprictionAnimationEvent;
		onFinishedPlayNoteEvent -= OnFinishedPlayNoteEvent;
	}

	void OnFinishedUIAnimationEvent ()
	{
		Debug.Log ("On finished UIAnimation.");
		TutorialManager.Instance.StartDescriptionNoteAnimation();
	}

	void OnFinishedDesprictionAnimationEvent ()
	{
		Debug.Log ("On finished description animation. ");
		TutorialManager.Instance.PlayTutorial();
	}

	void OnFinishedPlayNoteEvent (bool success)
	{
		if (success) {
			Debug.Log ("Tutorial index is " + TutorialManager.Instance.currentTutorial.index);
			// With a length of 5, index 4 gives 4 + 1 >= 5, so the finish panel shows instead of a
			// next step.
			if (TutorialManager.Instance.currentTutorial.index + 1 >= TutorialConstants.TUTORIAL_LENGTH) {
				TutorialManager.Instance.ShowTutorialFinishPanel ();
				return;
			} else {
				TutorialManager.Instance.NextTutorial ();
			}
		}
		// Reached on failure, or after moving to the next step, so each path leads to the
		// description of the current step.
		TutorialManager.Instance.StartDescriptionNoteAnimation ();
	}
}
