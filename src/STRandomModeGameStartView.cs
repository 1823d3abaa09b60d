/*
 * Runs random mode. Setup picks the song that will be played, checks the toggle for the stored
 * difficulty and fills a 30-entry pool of random songs for the roulette display. Pressing play
 * copies the toggle-selected difficulty into DataManager before the base check runs. StartRoulette
 * plays the roulette animation and starts a coroutine that shows the next pool entry every frame,
 * and OnFinishRoulette hands over to the controller's GoToGameScene.
 */
using System.Collections;
using CLViews;
using UnityEngine;

public class STRandomModeGameStartView : STBaseGameStartView
{
	public void Setup()
	{
		SingletonMonoBehaviour<STRootSceneManager>.Instance.StopParticle();
		base.gameObject.SetActive(true);
		this._selectedMusicData = STModelManager<STMusicMaster>.instance.GetMusicAtRandom();
		Debug.Log("--- check selected music data : " + this._selectedMusicData.name);
		// The index is the Difficulty value, so the toggle array has to be ordered like the enum.
		this._difficultyToggles[(int)DataManager.difficulty].SetIsOn(true, null);
		for (int i = 0; i < this._randomMusics.Length; i++)
		{
			this._randomMusics[i] = STModelManager<STMusicMaster>.instance.GetMusicAtRandom();
		}
		// The roulette view starts on entry 0, and _count starts at 1, so the coroutine shows
		// entry 1 next.
		this._rouletteMusicInfoView.Setup(this._randomMusics[0]);
		this._fixMusicInfoView.Setup(this._selectedMusicData);
		this._effectMusicName.SetText(this._selectedMusicData.name);
		this.UpdateCharacterView();
	}

	public void UpdateCharacterView()
	{
		this._powerView.Setup(STModelManager<STCharacterManager>.instance.GetCurrentUserCharacter());
	}

	public override bool OnClickPlayButton()
	{
		// Stored before the base check, so DataManager holds the difficulty picked here even when
		// play is refused.
		DataManager.difficulty = this._selectedDifficulty;
		return base.OnClickPlayButton();
	}

	public void StartRoulette()
	{
		this.PlayRouletteAnimation();
		base.StartCoroutine(this.ChangeMusicInfo());
	}

	public void OnFinishRoulette()
	{
		SingletonMonoBehaviour<STGameStartSceneController>.Instance.GoToGameScene();
	}

	private IEnumerator ChangeMusicInfo()
	{
		while (true)
		{
			// The modulo wraps the index over the 30 entries, e.g. a count of 31 shows entry 1.
			// The loop never ends by itself and runs until the coroutine is stopped or its object
			// is disabled or destroyed.
			this._rouletteMusicInfoView.Setup(this._randomMusics[this._count % this._randomMusics.Length]);
			this._count++;
			yield return new WaitForEndOfFrame();
		}
	}

	public void OnEasyToggleChanged(bool isOn)
	{
		// Each toggle handler ignores the off event, so only the toggle that turns on sets the
		// difficulty.
		if (!isOn)
		{
			return;
		}
		this._selectedDifficulty = Difficulty.EASY;
	}

	public void OnNormalToggleChanged(bool isOn)
	{
		if (!isOn)
		{
			return;
		}
		this._selectedDifficulty = Difficulty.NORMAL;
	}

	public void OnHardToggleChanged(bool isOn)
	{
		if (!isOn)
		{
			return;
		}
		this._selectedDifficulty = Difficulty.HARD;
	}

	public void PlayRouletteAnimation()
	{
		this._randomAnimator.Play("RandomRoulette", 1);
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.SE_RANDOM_MODE_ROULETTE);
	}

	public void PlayStopAnimation()
	{
		this._randomAnimator.Play("RandomStop", 0);
		SingletonMonoBehaviour<STRootSceneManager>.Instance.PlayRandomStopParticle();
	}

	public static int enforceSelectMusicId = -1;

	[SerializeField]
	private CLToggleView[] _difficultyToggles;

	[SerializeField]
	private STMusicInfoView _rouletteMusicInfoView;

	[SerializeField]
	private STMusicInfoView _fixMusicInfoView;

	[SerializeField]
	private CLTextView _effectMusicName;

	[SerializeField]
	private Animator _randomAnimator;

	[SerializeField]
	private STUserCharacterPowerView _powerView;

	private STMusic[] _randomMusics = new STMusic[30];

	private int _count = 1;
}
