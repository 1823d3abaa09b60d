/*
 * Friend confirmation dialog: Start fades it in and blurs the camera at "UI Root/Camera", and
 * SetUp fills the labels and class image from a FriendAlertModel and stores two callbacks. Either
 * button plays a sound, runs its callback and fades the panel out. When the fade-out ends, Destroy
 * resets the blur and removes the panel.
 */
using UnityEngine;
using System;
using Colorful;

/// <summary>
/// Friend alert panel.
/// </summary>
public class FriendAlertPanel : BaseAlertPanel
{
	[SerializeField]
	private UILabel _bodyLabel;
	[SerializeField]
	private UILabel _yesButtonLabel;
	[SerializeField]
	private UILabel _noButtonLabel;
	[SerializeField]
	private UILabel _titleLabel;
	[SerializeField]
	private UILabel _nameLabel;
	[SerializeField]
	private UILabel _totlScoreLabel;
	public UI2DSprite frame;

	private Action _yesAction;
	private Action _noAction;
	private TweenAlpha _tweenAlpha;
	/// <summary>
	/// Set by the first button press; after that, presses of either button return at once while the
	/// fade-out runs.
	/// </summary>
	private bool isPushed;

	[SerializeField]
	private GameObject _iconObject;

	[SerializeField]
	private GameObject _honoraryTitleObject;

	[SerializeField]
	private GameObject _classObject;


	// Use this for initialization
	void Start ()
	{
		_tweenAlpha = this.GetComponent<TweenAlpha>();
		_tweenAlpha.Play(true);

		// Destroy resets these blur values to 0 passes and downscaling 1.
		Colorful.GaussianBlur gaussian = GameObject.Find("UI Root/Camera").gameObject.GetComponent<Colorful.GaussianBlur >();
		gaussian.Passes = 10;
		gaussian.Downscaling = 1.5f;
	}

	public void SetUp(Action yesAction, Action noAction, FriendAlertModel friendAlertData)
	{
		_bodyLabel.text = friendAlertData.body;
		_yesAction = yesAction;
		_noAction = noAction;
		_yesButtonLabel.text = friendAlertData.rightButtonString;
		_noButtonLabel.text = friendAlertData.leftButtonString;
		_totlScoreLabel.text = DataUtility.ThreeDigitSeparator(friendAlertData.friendData.totalScore);
		_titleLabel.text = friendAlertData.title;
		_nameLabel.text = friendAlertData.friendData.nickname;
		// The image key comes from the rank that the class master returns for the friend's rating.
		SetupClassImage(STModelManager<STClassMaster>.instance.GetRankByRating(friendAlertData.friendData.rating).imageKey);
	}

	/// <summary>
	/// setupClassImage
	/// </summary>
	/// <param name="imageKey">Image key.</param>
	private void SetupClassImage(string imageKey)
	{
		Debug.Log("----- check imageKey : " + imageKey);
		var classSprites = Resources.LoadAll<Sprite>(STModelManager<STClassMaster>.instance.GetRankImagePath());
		Debug.Log("----- check classSprites Length : " + classSprites.Length);
		// Every loaded sprite whose name equals imageKey is applied, so with several matches the
		// last one wins; with no match the sprite stays as it was.
		for (int i = 0; i < classSprites.Length; i++) {
			if (classSprites [i].name == imageKey) {
				Debug.Log (i +" : check imageKey : " + imageKey);
				_classObject.GetComponent<UI2DSprite>().sprite2D = classSprites[i];
				// The widget is sized to the sprite's pixel rect and then scaled by 0.15, so a 200
				// by 100 sprite shows at 30 by 15 local units.
				_classObject.GetComponent<UI2DSprite>().GetComponent<UIWidget>().width = (int)classSprites [i].rect.width;
				_classObject.GetComponent<UI2DSprite>().GetComponent<UIWidget>().height = (int)classSprites [i].rect.height;
				_classObject.GetComponent<UI2DSprite>().gameObject.transform.localScale = new Vector3(0.15f, 0.15f);
			}
		}
	}

	public void OnClickYesButtonCallBack()
	{
		if (isPushed)
			return;

		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PAYMUSIC);
		if (_yesAction != null)
		{
			_yesAction();
		}

		isPushed = true;
		// Destroy is set as the tween's finish callback before the tween plays backwards, so the
		// panel is removed only after the fade-out completes.
		_tweenAlpha.SetOnFinished(new EventDelegate.Callback(this.Destroy));
		_tweenAlpha.Play(false);
	}

	public void OnClickNoButtonCallBack()
	{
		if (isPushed)
			return;

		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBACKBUTTON);
		if (_noAction != null)
		{
			_noAction();
		}

		isPushed = true;
		_tweenAlpha.SetOnFinished(new EventDelegate.Callback(this.Destroy));
		_tweenAlpha.Play(false);
	}

	private void Destroy()
	{
		Colorful.GaussianBlur gaussian = GameObject.Find("UI Root/Camera").gameObject.GetComponent<Colorful.GaussianBlur >();
		gaussian.Passes = 0;
		gaussian.Downscaling = 1f;
		Destroy(gameObject);
	}
}
