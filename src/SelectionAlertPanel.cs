/*
 * Yes/no dialog: it fades in on Start, and either button plays a sound, runs that button's action,
 * then fades out and destroys itself.
 */
using UnityEngine;
using System;

public class SelectionAlertPanel : MonoBehaviour {

	[SerializeField]
	private UILabel _bodyLabel;

	private Action _yesAction;
	private Action _noAction;

	private TweenAlpha _tweenAlpha;

	/// <summary>
	/// Set after the first click is handled, so clicks during the fade-out are ignored.
	/// </summary>
	private bool isPushed;

	// Use this for initialization
	void Start () {
		_tweenAlpha = GetComponent<TweenAlpha>();
		_tweenAlpha.Play(true);
	}

	/// <summary>
	/// Call this before any click; a null action is simply skipped.
	/// </summary>
	public void SetUp(string body, Action yesAction, Action noAction){
		_bodyLabel.text = body;
		_yesAction = yesAction;
		_noAction = noAction;
	}
		
	public void OnClickYesButtonCallBack(){
		if(isPushed){
			return;
		}
		MusicPlayer.Instance.PlaySe (ResourceNameConstants.PAYMUSIC);
		if(_yesAction != null){
			_yesAction();
		}
		isPushed = true;
		_tweenAlpha.SetOnFinished(()=> Destroy());
		_tweenAlpha.Play(false);
	}

	public void OnClickNoButtonCallBack(){
		if(isPushed){
			return;
		}
		MusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHBACKBUTTON);
		if(_noAction != null){
			_noAction();
		}
		isPushed = true;
		_tweenAlpha.SetOnFinished(()=> Destroy());
		_tweenAlpha.Play(false);
	}


	/// <summary>
	/// Takes no arguments so it can serve as the tween's finish callback; the inner call goes to
	/// Unity's Destroy(Object).
	/// </summary>
	private void Destroy(){
		Destroy(gameObject);
	}
}
