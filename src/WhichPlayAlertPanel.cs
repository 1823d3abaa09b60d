/*
 * Two-choice dialog with a header and body. It fades in on Start; left, right or back each play a
 * sound, run their action if one exists, then fade out and destroy the object.
 */
using UnityEngine;
using System;

public class WhichPlayAlertPanel : MonoBehaviour {

	[SerializeField]
	private UILabel _headerLabel;

	[SerializeField]
	private UILabel _bodyLabel;

	private Action _leftAction;
	private Action _rightAction;

    private TweenAlpha _tweenAlpha;

	/// <summary>
	/// Once any button is taken, this blocks further clicks, including during the fade-out.
	/// </summary>
	private bool isPushed;

	// Use this for initialization
	void Start () {
        _tweenAlpha = GetComponent<TweenAlpha>();
        _tweenAlpha.Play(true);
	}

	public void SetUp(string header, string body, Action leftAction,Action rightAction){
		_headerLabel.text = header;
		_bodyLabel.text   = body;
		_leftAction  = leftAction;
		_rightAction = rightAction;
	}
		
	public void OnClickLeftButtonCallBack(){
		if(isPushed){
			return;
		}
		MusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHBUTTON);
		if(_leftAction != null){
			_leftAction();
		}
		isPushed = true;
        _tweenAlpha.SetOnFinished(()=> Destroy());
        _tweenAlpha.Play(false);
	}

	public void OnClickRightButtonCallBack(){
		if(isPushed){
			return;
		}

		MusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHBUTTON);
		if(_rightAction != null){
			_rightAction();
		}
		isPushed = true;
        _tweenAlpha.SetOnFinished(()=> Destroy());
        _tweenAlpha.Play(false);
	}

	/// <summary>
	/// Back closes the dialog without running either action.
	/// </summary>
	public void OnClickBackButtonCallBack(){
		if(isPushed){
			return;
		}
		MusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHBACKBUTTON);
		isPushed = true;
        _tweenAlpha.SetOnFinished(()=> Destroy());
        _tweenAlpha.Play(false);
	}

	/// <summary>
	/// Unity destroys the object at the end of the frame, so the lines below still run; they clear
	/// both actions so the panel no longer holds the callers' delegates.
	/// </summary>
	private void Destroy(){
		Destroy(gameObject);
		_leftAction = null;
		_rightAction = null;
	}
}
