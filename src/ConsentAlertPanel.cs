/*
 * Shows a modal message that fades in on start and runs an optional callback on OK. Unless told to
 * stay, it then fades out and destroys itself when the fade ends.
 */
using System;
using UnityEngine;

public class ConsentAlertPanel : MonoBehaviour
{
	[SerializeField] private UILabel _bodyLabel;

	public UI2DSprite frame;

	private Action _okAction;

	private TweenAlpha _tweenAlpha;

	/// <summary>
	/// Set once a closing OK press starts the fade-out, so later presses are ignored.
	/// </summary>
	private bool isOked;

	public bool _allowDestroy = true;
	
	private void Start()
	{
		_tweenAlpha = GetComponent<TweenAlpha>();
		_tweenAlpha.Play(true);
	}
	
	public void SetUp(string body, Action del, bool allowDestroy = true)
	{
		_bodyLabel.text = body;
		_okAction = del;
		_allowDestroy = allowDestroy;
	}

	public void OnClickOkButtonCallBack()
	{
		if (isOked)
		{
			return;
		}

	  MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);

		if (_okAction != null)
		{
			_okAction();
		}

		// With allowDestroy false, every press runs the callback again and the panel stays open.
		if (_allowDestroy)
		{
			isOked = true;
			
			_tweenAlpha.SetOnFinished(Destroy);
			_tweenAlpha.Play(false);
		}
	}

	private void Destroy()
	{
		Destroy(gameObject);
	}
}
