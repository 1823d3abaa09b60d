/*
 * SetUp stores the play data, picks the rank sprite and any all-perfect or full-combo effect, and
 * shows the new-record marker. StartCountUpLabel then counts the labels up from zero over about
 * 1.2 seconds and afterwards fades in the rank. SkipCountUpLabel sets _rate to 1, which jumps the
 * labels to their final values. A count-up that is still running then does one last pass and ends
 * on the next frame, still starting the rank animation. Both paths reach PlaySe, which plays the
 * rank sound only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultScoreView : MonoBehaviour
{
	[SerializeField]
	private UILabel _scoreCountLabel;
	[SerializeField]
	private UILabel _comboCountLabel;
	[SerializeField]
	private UILabel _prefectCountLabel;
	[SerializeField]
	private UILabel _greatCountLabel;
	[SerializeField]
	private UILabel _missCountLabel;
	[SerializeField]
	private UISprite _rankSprite;
    [SerializeField]
    private GameObject _newRecordParent;
    [SerializeField]
    private GameObject _rankSEffect;
	[SerializeField]
	private GameObject _allPerfectEffect;
	[SerializeField]
	private GameObject _fullComboEffect;

	private PlayData _playData;
	private float _rate;
	/// <summary>
	/// Cleared after the first rank sound, so the skip and the end of the count-up can't both play
	/// it.
	/// </summary>
	private bool _isSeEnable = true;

	public void SetUp(PlayData data)
	{
		_playData = data;
		SetUpRankLabel(data);
		SetUpNewRecordLabel(data);
	}

	// ランクSは演出と合わせて鳴らしたいので
	private void PlaySe()
	{
		if(_isSeEnable)
		{
			
			// Halves the music for 1.5 seconds, until VolumeUpBGM restores it, while the rank
			// sound plays at 1.2 times the SE volume.
			MusicPlayer.Instance.SetBGMSound(DataManager.BGMVolume * 0.5f);
			MusicPlayer.Instance.PlaySe(MusicPlayer.GetRankSe(ResultSceneController.GetRankWithScore(_playData.playScore)), DataManager.SEVolume * 1.2f);
			_isSeEnable = false;
			Invoke("VolumeUpBGM", 1.5f);
		}
	}

	private void VolumeUpBGM()
	{
		MusicPlayer.Instance.SetBGMSound(DataManager.BGMVolume);
	}

	public void StartCountUpLabel()
	{
		Invoke("PlayCountUpSe", 0.5f);
		StartCoroutine(SetUpCountUpLabels(_playData));
	}

	public void SkipCountUpLabel()
	{
		_rate = 1;
		SetUpScoreDataLabels(_playData);
		PlaySe();
	}

	private void PlayCountUpSe()
	{
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.SCORECOUNTUP);
	}

	private IEnumerator SetUpCountUpLabels(PlayData data)
	{
		const float countUpTime = 1.2f;

		while(_rate <= 1)
		{
			// Labels are zero-padded: a score of 12345 shows as 0012345, and counts use four
			// digits.
			_scoreCountLabel.text = ((int)Mathf.Lerp(0, data.playScore, _rate)).ToString("D7");
			_comboCountLabel.text = ((int)Mathf.Lerp(0, data.comboCount, _rate)).ToString("D4");
			_prefectCountLabel.text = ((int)Mathf.Lerp(0, data.perfectCount, _rate)).ToString("D4");
			_greatCountLabel.text = ((int)Mathf.Lerp(0, data.greatCount, _rate)).ToString("D4");
			_missCountLabel.text = ((int)Mathf.Lerp(0, data.missCount, _rate)).ToString("D4");
			
			// The labels are set before the rate advances, so the first frame shows 0; with 1.2
			// seconds total, 0.6 seconds in gives a rate of 0.5.
			_rate += Time.deltaTime / countUpTime;
			yield return null;
		}
		// Final values are set again because the last loop pass ran at a rate that may be just
		// under 1, which truncates the counts.
		SetUpScoreDataLabels(_playData);
		PlayRankSpriteAnimation();
	}

	private void SetUpScoreDataLabels(PlayData data)
	{
		_scoreCountLabel.text = data.playScore.ToString("D7");
		_comboCountLabel.text = data.comboCount.ToString("D4");
		_prefectCountLabel.text = data.perfectCount.ToString("D4");
		_greatCountLabel.text = data.greatCount.ToString("D4");
		_missCountLabel.text = data.missCount.ToString("D4");
	}

	public void SetUpRankLabel(PlayData data)
	{
		_rankSprite.gameObject.SetActive(true);
		string rankSpriteName = string.Empty;
		string rank = ResultSceneController.GetRankWithScore(data.playScore);

		switch (rank)
		{
			case "S":
				rankSpriteName = SpriteNameConstants.utility_ranks;
				_rankSprite.gameObject.GetComponent<TweenAlpha>().duration = 0.1f;
				_rankSEffect.SetActive(true);
			break;
			case "A":
				rankSpriteName = SpriteNameConstants.utility_ranka;
			break;
			case "B":
				rankSpriteName = SpriteNameConstants.utility_rankb;
			break;
			case "C":
				rankSpriteName = SpriteNameConstants.utility_rankc;
			break;
			case "D":
				rankSpriteName = SpriteNameConstants.utility_rankfail;
			break;
			// An empty rank hides the sprite; a rank outside these cases leaves the sprite name
			// empty.
			case "":
				rankSpriteName = SpriteNameConstants.utility_rankfail;
				_rankSprite.gameObject.SetActive(false);
			break;
		}
        // All-perfect takes priority, so at most one of the two effects is shown.
        if (data.GetIsAllPerfect())// AllPerfact !
        {
			_allPerfectEffect.SetActive(true);
        }
        else if(data.GetIsFullCombo())//FullCombo !
        {
			_fullComboEffect.SetActive(true);
        }
		_rankSprite.spriteName = rankSpriteName;
		_rankSprite.MakePixelPerfect();

	}

	private void SetUpNewRecordLabel(PlayData data)
	{
		UserScore userScore = UserScore.GetDataWithScoreId(data.score.id);
		// Only a strictly higher score than the stored high score shows the marker; an equal score
		// doesn't.
		if(userScore.hiScore < data.playScore)
		{
			_newRecordParent.SetActive(true);
		}
	}

	private void PlayRankSpriteAnimation()
	{
		_rankSprite.GetComponent<TweenAlpha>().enabled = true;
        _rankSEffect.GetComponent<TweenAlpha>().enabled = true;
        _rankSEffect.GetComponent<TweenScale>().enabled = true;
		PlaySe();
	}
}
