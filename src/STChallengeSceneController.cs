using System;
using BestHTTP;
using LitJson;
using UnityEngine;


/// <summary>
/// Scene controller for the daily challenge. On start it sets up the challenge canvas and plays a
/// 30-second preview of the challenge music. The play button maps the chart's difficulty to a list
/// type and moves to the game start scene. The calendar buttons move to the calendar scene.
/// </summary>
public class STChallengeSceneController : STSceneController<STChallengeSceneController>
{
	[SerializeField]
	GameObject _challengeCanvas;

	public override void Awake()	
	{
		// A duplicate instance destroys itself and skips base setup.
		if(this != SingletonMonoBehaviour<STChallengeSceneController>.Instance)
		{
			Destroy(this);
			return;
		}
	    base.Awake();
    }

	public override String GetSceneName()
	{
		return STSceneNameConstants.STCHALLENGE_SCENE;
	}

	//SceneLoader.changeSceneが呼ばれたときに、Enableになる
	protected override void OnSceneEnable()
	{
		SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(true);
		SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);
	}

	// Use this for initialization
	void Start () {

		OpenChallengeCanvas();

		//30秒間違和感を無くすためにスコア側の画像のサンプルを流す
		STMusic music = STModelManager<STMusicMaster>.instance.FindMusicByScoreId(STModelManager<STChallengeManager>.instance.dailyChallengeData.commonScoreID);
		if(music != null)
		{
			// previewStart is converted from seconds to milliseconds: 12.5 becomes 12500.
			STMusicPlayer.Instance.PlayMusicSample(music.filename, 30f, (long) (1000.0f * music.previewStart));
		}
		

	}
	
	#region OpenCanvas
	public void OpenCalendarCanvas() {

		SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveChallengeCalendarScene();

	}
	
	public void OpenChallengeCanvas() {
		_challengeCanvas.GetComponent<STChallengeCanvasView>().Setup();
	}

	public void OnClickPlayButton()
	{
		DataManager dataManager = DataManager.GetInstance();

		// The same common score id selects both the music and the score entry whose difficulty is
		// used.
		Int32 commonScoreID = STModelManager<STChallengeManager>.instance.dailyChallengeData.commonScoreID;
		STMusic music = STModelManager<STMusicMaster>.instance.FindMusicByScoreId(commonScoreID);
	    Difficulty difficulty = music.FindScoreDataById(commonScoreID).difficulty;
        // EASY, NORMAL and HARD use the Normal list, and SPECIAL uses Another. Any other
        // difficulty throws before the scene change is requested.
        switch (difficulty)
	    {
		    case Difficulty.EASY:
		    case Difficulty.NORMAL:
		    case Difficulty.HARD:
				DataManager.listType = DataManager.ListType.Normal;
			    break;
		    case Difficulty.SPECIAL:
				DataManager.listType = DataManager.ListType.Another;
			    break;
		    default:
			    throw new ArgumentOutOfRangeException();
	    }
	    SingletonMonoBehaviour<STRootSceneManager>.instance.MoveGameStartScene(music.id, difficulty, true);
    }


    #endregion

    public void OnClickCalendarButton() {
		SingletonMonoBehaviour<STRootSceneManager>.instance.MoveChallengeCalendarScene();
	}


}
