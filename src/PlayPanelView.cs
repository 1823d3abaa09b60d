/*
 * Play panel for a selected song. Start sets up the start button, background, difficulty and speed
 * children, and SetUp stores the song and refreshes the header. The Play button fills the shared
 * play data, loads the chart's notes, then fades to the game or tutorial scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayPanelView : MonoBehaviour
{
	[SerializeField] private PlayMainDifficulty _playMainDifficulty;
	[SerializeField] private PlayMainSpeed _playMainSpeed;
	[SerializeField] private PlayHeaderView _playHeaderView;
  [SerializeField] private PlayBackgroundView _playBackgroundView;
  [SerializeField] private PlayStartButtonView _playStartButtonView;
	
	
	private Music _selectMusic;
	/// <summary>
	/// Set by the first Play press and cleared only when note loading fails; difficulty buttons
	/// read it to ignore clicks.
	/// </summary>
	private bool _isOnClickPlayButton;



  [SerializeField] private GameObject _pushStartButtonEffect;

  public bool GetIsOnClickPlayButton
  {
	  get
	  {
	    return _isOnClickPlayButton;
	  }
  }
  
  private void Start()
  {
	  _playStartButtonView.SetUp();
    _playBackgroundView.SetUp();
    _playMainDifficulty.SetUp();
    _playMainSpeed.SetUp();
  }

	public void SetUp( Music data )
	{
		_selectMusic = data;
		OnUpdatePlayView();
	}
	
	public void OnUpdatePlayView()
	{
		// Does nothing until SetUp has supplied a song.
		if (_selectMusic != null)
		{
			_playHeaderView.SetUp( _selectMusic );
		}
	}
	
	public void OnClickPlayButtonCallBack()
	{
		if (_isOnClickPlayButton)
		{
			return;
		}
		
		_isOnClickPlayButton = true;
	  _playMainSpeed.ArrowButtonsEnableFalse();

	  var score = _selectMusic.GetScoreData(DataManager.difficultyType);

	  // Play data is reset before the song and chart are stored, so nothing from a previous run
	  // carries over.
	  DataManager.GetInstance().playData.ResetData();
	  DataManager.GetInstance().playData.music = _selectMusic;
    DataManager.GetInstance().playData.score = score;
    

	  DataUtility.SettingConstantsData(_selectMusic);

	  var isLoadNotesData = JsonPaser.AddNotesListWithScore(score);

	  if (!isLoadNotesData)
	  {
		  Debug.Log("譜面読み込めていないです");
		  // Clears the lock so Play can be pressed again; the speed arrows stay disabled.
		  _isOnClickPlayButton = false;
		  return;
	  }

    PlayerActivity.instance.SetStart();
	  MusicPlayer.Instance.StopMusicSample();

    _pushStartButtonEffect.SetActive(true);

    PlayGamePlaySe();
	  var nextSceneName = SceneNameConstants.GAME_SCENE;
	  // A player who has not done the first tutorial is sent to the tutorial scene instead.
	  if (DataManager.IsFirstTutorial)
	  {
		  nextSceneName = SceneNameConstants.TUTORIAL_SCENE;
	  }
		
		TutorialConstants.s_fromScene = TutorialConstants.FromScene.List;
	  FadeSceneManager.s_instance.LoadScene(nextSceneName, 1f);
	}

  private void PlayGamePlaySe()
  {
    var id = _selectMusic.id;

    switch (id)
    {
      case 55:
      case 57:
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHPLAYBUTTON);
        break;
      default:
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHPLAYBUTTON);
        break;
    }
  }
}
