/*
 * Text-entry dialog: Start fades it in and blurs the camera, and Setup fills the labels and stores
 * a determine delegate and a success action. The determine button passes the label text to the
 * delegate along with a callback that later runs the success action. Both buttons close the panel
 * through Destroy, which resets the blur.
 */
using UnityEngine;

/// <summary>
/// Text field alert panel.
/// </summary>
public class TextFieldAlertPanelView : BaseAlertPanel
{
	[SerializeField]
	private UILabel _headerLabel;
	[SerializeField]
	private UILabel _bodyLabel;
	[SerializeField]
	private UILabel _nicknameLabel;
	[SerializeField]
    private UIInput _nicknameInput;

	public delegate void DetermineAction(string determineText, System.Action successAction);
	private DetermineAction _determineAction;
	private System.Action _successAction;

	private GameObject _parentManager;
	private TweenAlpha _tweenAlpha;

	// Use this for initialization
	void Start ()
	{
		_tweenAlpha = this.GetComponent<TweenAlpha>();
		_tweenAlpha.Play(true);

		if(GameObject.Find("UI Root/Camera") == null) return;

		Colorful.GaussianBlur gaussian = GameObject.Find("UI Root/Camera").gameObject.GetComponent<Colorful.GaussianBlur >();
		gaussian.Passes = 10;
		gaussian.Downscaling = 1.5f;

		_parentManager = GameObject.Find("UI Root/PanelManager/ProfilePanel/Main");
	}

	public void Setup(string header = "",
	                  string body = "",
	                  string defaultMessage = "---",
	                  DetermineAction determineAction = null,
	                  System.Action successAction = null,
	                  int maxCont = 10)
	{
		_headerLabel.text = header;
		_bodyLabel.text = body;
		_determineAction = determineAction;
		_successAction = successAction;
		_nicknameLabel.text = defaultMessage;
        if(_nicknameInput != null) _nicknameInput.characterLimit = maxCont;
	}
	
	/// <summary>
	/// Blocks repeated determine presses; only OkAction clears it.
	/// </summary>
	private bool _isClicked = false;

	public void OnClickDetermineButtonCallBack()
	{
		// When the label text is empty, the press is ignored and the flag stays unset.
		if(_nicknameLabel.text == string.Empty) return;
		if(_isClicked) return;
		_isClicked = true;

		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);

		if(_determineAction == null)
		{
			Destroy();
			return;
		}

		// Destroy clears _successAction right after the delegate call, so the local copy is
		// restored before OkAction runs when the delegate invokes the callback later.
		System.Action successAction = _successAction;
		_determineAction(_nicknameLabel.text, () => { _successAction = successAction; OkAction(); });
		Destroy();
	}

	public void OkAction()
	{
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		if(_successAction != null)
		{
			_successAction();
		}
		_isClicked = false;
	}

	public void OnClickBackButtonCallBack()
	{
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBACKBUTTON);
		Destroy();
	}

	private void Destroy()
	{
		if(GameObject.Find("UI Root/Camera") != null){
			Colorful.GaussianBlur gaussian = GameObject.Find("UI Root/Camera").gameObject.GetComponent<Colorful.GaussianBlur >();
			gaussian.Passes = 0;
			gaussian.Downscaling = 1f;
		}
		// With an argument this call resolves to Object.Destroy, which removes the object at the
		// end of the frame, so the next line still runs.
		Destroy(gameObject);
		_successAction = null;
	}
}
