/*
 * Lets the player pick the clap sound for one note type from a list of names or, for the Miss
 * type, toggle the miss sound. Choices are saved through STOptionHelper and previewed at once.
 */
using System.Collections.Generic;
using UnityEngine;

using CLViews;

public class STClapSelector : MonoBehaviour
{
	[SerializeField]
	private List<string> _seNameList;
	[SerializeField]
	private NoteVariables.NoteType _noteType;
	[SerializeField]
	private CLHorizontalSlideSelectorView _selector;
	[SerializeField]
	private CLToggleView _missToggle;
	
	private int _clapNoteIndex;

	// Use this for initialization
	void Start ()
	{
		SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(false);
		SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);

		SetUpIndex();
	}

	private void SetUpIndex()
	{
		// The Miss selector only syncs its toggle; no index is set.
		if (_noteType == NoteVariables.NoteType.Miss) {
			_missToggle.SetIsOn(STOptionHelper.IsMissSoundEnable());
			return;
		}
		int i = 0;
		foreach (string name in _seNameList) {
			// Starts the slide selector at the saved sound. If no name matches, the index stays 0
			// and the start screen is left as it is.
			if (name == STOptionHelper.GetClapSoundName(_noteType)) {
				_clapNoteIndex = i;
				_selector.scrollSnap.StartingScreen = _clapNoteIndex;
				break;
			}
			i ++;
		}
	}

	public void OnSelectorChanged(int currentPage)
	{
		_clapNoteIndex = currentPage;
		STOptionHelper.SetClapSound(_noteType, _seNameList[_clapNoteIndex]);
		PlaySE();
	}
	
	public void OnMissSoundToggleChanged(bool isOn)
	{
		STOptionHelper.SetMissSoundEnable(isOn);
	}
	
	public void PlaySE() {
		if (_noteType == NoteVariables.NoteType.HOLDSTART) {
			PlayHoldSE();
		} else {
			STMusicPlayer.Instance.PlayClap(_seNameList[_clapNoteIndex], 0.5f);
		}
	}

	public void PlayHoldSE() {
		// A hold preview stops any earlier clap and ends after one second; Invoke finds StopSE by
		// its name string.
		StopSE();
		STMusicPlayer.Instance.PlayClap(_seNameList[_clapNoteIndex], 0.5f);
		Invoke("StopSE", 1f);
	}

	private void StopSE() {
		STMusicPlayer.Instance.StopClap();
	}
}
