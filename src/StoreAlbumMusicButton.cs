/*
 * One track row in the album detail panel: shows the name, difficulty sprite and level, and
 * toggles a 15-second sample. StoreManager.storeAlbumMusicButton holds the row now playing, so
 * starting another row stops that one first.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreAlbumMusicButton : MonoBehaviour {

	[SerializeField]
	private GameObject _isPlaySprite;

	[SerializeField]
	private UILabel _musicNameLabel;

	[SerializeField]
	private UISprite _difficultySprite;

	[SerializeField]
	private UILabel _levelLabel;

	private Music _music;

	private bool _isPlaying;

	static Dictionary<string, int> nr;


	/// <summary>
	/// The row starts on difficulty "N" for both the sprite and the level.
	/// </summary>
	public void SetUp(string index, Music data){
		_music = data;
		_isPlaySprite.SetActive(false);
		_musicNameLabel.text = index + ". " + data.name;

		SetUpDifficultySprite("N");
		SetUpLevelLabel("N");
	}

	public void SetUpLevelLabel(string difficulty){
		// The level comes from the track's score data for that difficulty code.
		_levelLabel.text = "Level " + _music.GetScoreData(difficulty).level.ToString();
	}

	public void SetUpDifficultySprite(string difficulty){
		string sprite = string.Empty;
		// "EH" and any unlisted code leave the sprite name empty.
		switch(difficulty){
			case "E":
			sprite = "list_side_img_easy";
			break;

			case "N":
			sprite = "list_side_img_normal";
			break;

			case "H":
			sprite = "list_side_img_hard";
			break;

			case "EH":
			sprite = string.Empty;
			break;
		}
		_difficultySprite.spriteName = sprite;
		// Resizes the widget to the chosen sprite's own pixel size.
		_difficultySprite.MakePixelPerfect();
	}

	public void OnClickMusicButtonCallBack(){
		
		MusicPlayer.Instance.PlaySe (ResourceNameConstants.PUSHBUTTON);

		if(_isPlaying){
			StopSampleAlbumMusic();
			// Clears the shared slot, so a later click on another row has nothing to stop.
			StoreManager.s_instance.storeAlbumMusicButton = null;
		}else{
			//再生中ミュージックが別にあったら止める
			if(StoreManager.s_instance.storeAlbumMusicButton != null){
				StoreManager.s_instance.storeAlbumMusicButton.StopSampleAlbumMusic();
			}
			StoreManager.s_instance.storeAlbumMusicButton = this;
			StoreManager.s_instance.storeAlbumMusicButton.PlaySampleAlbumMusic();
			// The composer label shows the Author found by this track's author id.
			StoreManager.s_instance.storeAlbumDetailPanel.SetUpComposerLabel(Author.GetDataWithId(_music.author).name);
		}
	}

	public void PlaySampleAlbumMusic(){
		_isPlaying = true;
		_isPlaySprite.SetActive(true);
		// Plays 15 seconds from previewStart, which is passed unscaled.
		MusicPlayer.Instance.PlayMusicSample(_music.filename,15,(long)_music.previewStart);
	}

	public void StopSampleAlbumMusic(){
		_isPlaying = false;
		_isPlaySprite.SetActive(false);
		MusicPlayer.Instance.StopMusicSample();
	}

}
