/*
 * Sound settings panel with BGM, sound effect and clap volume sliders. Stored volumes are
 * multiplied by ten for the sliders and divided by ten when saved. For example, a stored 0.7 shows
 * as 7, and slider 7 saves 0.7. Each change handler always updates its text, but it only saves and
 * plays a preview once Setup has finished.
 */
using UnityEngine;
using CLViews;

public class STSoundSettingView : MonoBehaviour {

	[SerializeField]
	private CLSliderView _bgmSlider;

	[SerializeField]
	private CLSliderView _seSlider;

	[SerializeField]
	private CLSliderView _clapSlider;

	[SerializeField]
	private CLTextView _bgmVolumeText;

	[SerializeField]
	private CLTextView _seVolumeText;

	[SerializeField]
	private CLTextView _clapVolumeText;

	/// <summary>
	/// Stays false while Setup assigns the initial slider values, so the change callbacks those
	/// assignments may raise neither save nor play sounds.
	/// </summary>
	private bool _setup = false;

	string clapName = "se_tap_perfect_note_01";

	// Use this for initialization
	void Start () {
		Setup();
	}

	private void Setup()
	{
		_bgmSlider.SetValue(STOptionHelper.GetBGMVolume() * 10);
		_seSlider.SetValue(STOptionHelper.GetSEVolume() * 10);
		_clapSlider.SetValue(STOptionHelper.GetClapVolume() * 10);
		_setup = true;
	}

	public void OnBGMVolumeChaged(float val)
	{
		_bgmVolumeText.SetText(val.ToString());
		if(!_setup)
		{
			return;
		}
		STOptionHelper.SetBGMVolume(val/10);

	}

	public void OnSEVolumeChaged(float val)
	{
        _seVolumeText.SetText(val.ToString());
        if (!_setup)
		{
			return;
		}
		STOptionHelper.SetSEVolue(val/10);
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
	}

	public void OnClapVolumeChaged(float val)
	{
		_clapVolumeText.SetText(val.ToString());
		if(!_setup)
		{
			return;
		}
		STOptionHelper.SetClapVolume(val/10);
		// Plays the clap sound under clapName so the user hears the new volume.
		STMusicPlayer.Instance.PlayClap(clapName);
	}

	public void OnClapSelection()
	{
		STRootSceneManager.Instance.MoveClapSelectionScene(OnBack);
	}

	private void OnBack(STIntent intent)
	{
		STRootSceneManager.Instance.SetMainMenuVisible(true);
		STRootSceneManager.Instance.ChangeActiveBackButton (false);
	}
}
