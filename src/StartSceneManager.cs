/*
 * Drives the title screen: sets orientation, a 30 fps target and the UI language, and exposes
 * itself through s_instanse for the movie, restore and panel code. Before the movie passes its
 * seek point, a tap fades to black, skips the movie there and shows the start text and restore
 * button. After that point, or once the text is shown, a tap stops the movie and loads the network
 * connection scene. _isLoop marks that the start text is showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartSceneManager : MonoBehaviour 
{
	public static StartSceneManager s_instanse;
	public UI2DSprite _fadeObj;
	public GameObject _tapToStartText;
	public GameObject _tapToStartTextEffect;

	[SerializeField]
	private PanelManager _panelManager;
	[SerializeField]
	private StartMovieView _openingMovie;

	[SerializeField]
	private GameObject _dataRestoreButton;

	private bool _isLoop;
	private bool _isFading = false;

	[SerializeField]
	private CRILogoSprite _criLogoSprite;

	public PanelManager panelManager{ get { return _panelManager;} }

	void Awake()
	{
		// The first instance to wake registers itself; OnDestroy clears the reference.
		if(s_instanse == null)
		{
			s_instanse = this;
		}
        DataUtility.SetOrientation(true, true);
        Application.targetFrameRate = 30;
        SetupLaunuage();
		// Each visit to this scene resets restore mode, which the restore button sets before
		// leaving.
		SetUpUserController.isRestoreMode = false;
	}

	void OnDestroy()
	{
		s_instanse = null;
	}

	private void SetupLaunuage()
	{
		if(Application.systemLanguage == SystemLanguage.Japanese)
		{
			Localization.language = "Japanese";
		}
		else if(Application.systemLanguage == SystemLanguage.Korean)
		{
			Localization.language = "Korean";
		}
		else if(Application.systemLanguage == SystemLanguage.Chinese)
		{
			// Chinese is split by what ComManager reports; anything but simplified uses
			// traditional.
			if(ComManager.GetSystemLanguage() == SystemLanguage.ChineseSimplified)
			{
				Localization.language = "ChineseSimplified";
			}
			else
			{
				Localization.language = "ChineseTraditional";
			}
		}
		else
		{
			Localization.language = "English";
		}
	}

	public void OnClickMovie()
	{
		// _seekValue is in milliseconds; a tap before that point fades and skips to it, a later
		// tap or one after the start text is shown starts the game.
		if(!_isLoop && Time.timeSinceLevelLoad < _openingMovie._seekValue / 1000f)
		{
			FadeSprite(SkipMovie);
		}
		else
		{
			LoadListScene();
		}
	}

	private void SkipMovie()
	{
		ShowStartText();
		_openingMovie.Skip();
	}

	public void LoadListScene()
	{
		// Ignores taps while a scene fade is in progress.
		if(FadeSceneManager.isFading) return;
		_openingMovie.Stop();
		
		MusicPlayer.Instance.StopBgm();
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHTAPTOSTART);
		_tapToStartTextEffect.SetActive(true); 
		FadeSceneManager.s_instance.LoadScene(SceneNameConstants.NETWORK_CONNECTION_SCENE, 1);
	}

	private void ShowStartText()
	{
		_isLoop = true;
		MusicPlayer.Instance.StopSe();
		_tapToStartText.SetActive(true);
		_dataRestoreButton.SetActive(true);
	}

	void Update()
	{
		if(_isLoop) return;
		
		// Shows the start text once playback passes the seek point, so letting the movie run ends
		// in the same state as skipping.
		if(_openingMovie.currentPos > _openingMovie._seekValue)
		{
			ShowStartText();
		}
	}

	private void FadeSprite(System.Action middleAction)
	{
		// Blocks a second fade; _isFading is not reset in this class, so the fade-skip runs once
		// per scene.
		if(_isFading) return;
		_isFading = true;
		_criLogoSprite.HideLogoSprite();
		StartCoroutine(FadeSpriteCoroutine(middleAction));
	}

	private IEnumerator FadeSpriteCoroutine(System.Action middleAction)
	{
		var duration = 1.0f;
		// The overlay fades in over one second, the skip runs while the screen is covered, and
		// half a second later the same tween plays back out.
		var fadeTween = TweenAlpha.Begin(_fadeObj.gameObject, duration, 1);
		yield return new WaitForSeconds(duration);

		middleAction();

		yield return new WaitForSeconds(0.5f);
		fadeTween.Play(false);
	}

	public void SetMovieCollider(bool enable)
	{
		_openingMovie.GetComponent<BoxCollider>().enabled = enable;
	}
}
