/*
 * Drives the tutorial scene's UI. It shows the step counter and note name, fades out the cover
 * sprites, plays the background animation, and fades a camera blur. When the opening UI animation
 * ends, it raises TutorialEventListerner's static event, which begins the description animation.
 */
using UnityEngine;
using System.Collections;
using Colorful;

public class TutorialGameUIController : MonoBehaviour
{
	[SerializeField]
	private UILabel indexLabel;
	[SerializeField]
	private UILabel noteNameLabel;
	[SerializeField]
	private GameObject blackSprite;
	[SerializeField]
	private GameObject loadSprite;

	public void UpDataUI (TutorialModel currentTutorial)
	{
		// The index starts at zero, so index 0 shows "1 / " followed by the length.
		indexLabel.text = (currentTutorial.index + 1) + " / " + TutorialConstants.TUTORIAL_LENGTH;
		noteNameLabel.text = currentTutorial.name;
	}

	public void HideCoverBlackPanel (EventDelegate.Callback del)
	{
		// Offsets of 3.0 s and 3.5 s make these fades shorter than in the adjustment scene; the
		// load sprite again clears 0.5 s before the black sprite, which runs the callback.
		TweenAlpha hideTween = TweenAlpha.Begin (blackSprite, GameSceneConstants.startMusicDelayTime - GameSceneConstants.gamesceneStartUIAnimationTime - 3.0f, 0.0f);
		hideTween.delay = 0.0f;
		hideTween.SetOnFinished (del);
		TweenAlpha hideTween2 = TweenAlpha.Begin (loadSprite, GameSceneConstants.startMusicDelayTime - GameSceneConstants.gamesceneStartUIAnimationTime - 3.5f, 0.0f);
		hideTween2.delay = 0.0f;
	}

	public void PlayBGResourceAnimation ()
	{
		StartCoroutine ("BlurAnimation");
		GameObject.Find (GameSceneConstants.SCENE_PATH_BGRESOURCES).gameObject.GetComponent<Animator> ().Play (GameSceneConstants.GetBGResourcesAnimationHash);
	}

	/// <summary>
	/// Lowers the blur amount from 1 to 0 over 3 s of scaled level time, so it stops while the time
	/// scale is 0. Lerp clamps the rate, so the last frame sets the amount to exactly 0 before the
	/// component is removed.
	/// </summary>
	private IEnumerator BlurAnimation ()
	{
		GaussianBlur gaussianBlur = Camera.main.gameObject.GetComponent<GaussianBlur> ();
		float startTime = Time.timeSinceLevelLoad;
		int animationTime = 3;
		float diff = Time.timeSinceLevelLoad - startTime;

		while (diff < animationTime) {
			diff = Time.timeSinceLevelLoad - startTime;
			float rate = diff / animationTime;
			gaussianBlur.Amount = Mathf.Lerp (1, 0, rate);
			yield return null;
		}

		Destroy (gaussianBlur);
	}

	public void ShowUIPanel ()
	{
		GetComponent<UIWidget> ().alpha = 1.0f;
		GetComponent<Animator> ().Play ("TutorialSceneStartAnimation");
	}

	public void OnFinishedUIAnimation ()
	{
		GuidEffectManager.s_instance.OnFinishedGuidEffectAnimation ();
		// Invokes the static event directly; the tutorial flow only goes on if a
		// TutorialEventListerner is enabled and subscribed.
		TutorialEventListerner.onFinishedUIAnimationEvent ();
	}
}
