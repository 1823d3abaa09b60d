/*
 * Runs the tutorial scene as a game-scene manager. It sets tutorial timing and the ordered
 * tutorial list, shows each step's description animation, and plays that step's JSON chart with
 * music. It grades hits to decide success and raises the result through TutorialEventListerner.
 * currentTutorial drives the flow: its index picks the description prefab and the chart. The
 * finish panel plays a success animation and then leaves the scene the same way a skip does.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager : AbstractGameSceneManager {

	public static new TutorialManager Instance {
		get{ return (TutorialManager)s_instance; }
	}
	[SerializeField]
	private TutorialGameUIController tutorialGameUIController;
	[SerializeField]
	private GameObject[] _noteList = new GameObject[5];
	/// <summary>
	/// Sized by TUTORIAL_LENGTH but replaced in SetTutorialList; every lookup assumes a model's
	/// index equals its position here.
	/// </summary>
	private TutorialModel[] _tutorialList = new TutorialModel[TutorialConstants.TUTORIAL_LENGTH];
	public TutorialModel currentTutorial {
		get{ return _currentTutorial; }
		// Assigning through the setter, as NextTutorial does, refreshes the UI and clears the
		// success flag so each step is graded from scratch.
		set {
			_currentTutorial = value;
			Debug.Log ("-----------Start :  " + _currentTutorial.name + "----------------");
			tutorialGameUIController.UpDataUI (_currentTutorial);
			_isTutorialSuccess = false;
		}
	}
	[SerializeField]
	private GameObject _successAnimationPrefab;
	[SerializeField]
	private TutorialConstants.NoteType _startTutorial;
	[SerializeField]
	private TutorialNoteCreator _tutorialNoteCreator;
	private TutorialModel _currentTutorial;
	private bool _isTutorialSuccess;
	private bool _isFirstTutorial;
	private readonly string score_json_data_prefix = "Json/turorial_data_";

	/// <summary>
	/// Time since level load of the last non-miss hit; zero after a miss.
	/// </summary>
	private float beforeTapTime;

	void Awake() {
		s_instance = this;
		// The stored flag is cleared at once so only this run counts as first; FinishTutorial
		// reads the kept copy.
		if (DataManager.IsFirstTutorial) {
			_isFirstTutorial = true;
			DataManager.IsFirstTutorial = false;
		}
		base.Awake ();
	}

	void OnDestroy() {
		s_instance = null;
	}

	void Start () {
		TutorialInitialize ();
		tutorialGameUIController.HideCoverBlackPanel (PlayBGResourcesAnimation);
	}

	/*チュートリアル初期化メソッド*/
	private void TutorialInitialize() {
		SetTutorialList ();
		int tmpTutorialSpeed = TutorialConstants.TUTORIAL_SPEED;
		// Quadratic in speed; for example, speed 5 gives 1.55 - 6.85 + 8.3 = 3.0.
		GameSceneConstants.noteMovingTime = 0.062f * tmpTutorialSpeed * tmpTutorialSpeed - 1.37f * tmpTutorialSpeed + 8.3f;
		// 60/BPM is one beat in seconds, split into 24 steps; at 120 BPM that is 60/2880, about
		// 0.0208 s.
		GameSceneConstants.gameSceneSecondsPerFrame = 60f/(TutorialConstants.TUTORIAL_BGM_BPM * 24f);
		_startTutorial = TutorialConstants.NoteType.SINGLE;
		// Writes the field directly, bypassing the setter, so the UI refresh is done on the next
		// line.
		_currentTutorial = _tutorialList [(int)_startTutorial];
		tutorialGameUIController.UpDataUI (_currentTutorial);
	}

	/*背景アニメーションの再生*/
	private void PlayBGResourcesAnimation() {
		tutorialGameUIController.PlayBGResourceAnimation ();
	}

	/*Panel再生メソッド*/
	private void ShowUIPanel() {
		tutorialGameUIController.ShowUIPanel ();
	}


	/*ノーツ説明アニメーション再生メソッド*/
	public void StartDescriptionNoteAnimation() {
		Debug.Log ("On started DescriptionNoteAnimation." );
		canPushPauseButton = true;
		// Indexes _noteList by the tutorial index, so the prefab order must follow the list order.
		GameObject obj = NGUITools.AddChild(GameObject.Find("UI Root"), _noteList[currentTutorial.index]);
		NoteTutorialAnimation anim = obj.GetComponent<NoteTutorialAnimation> ();
		anim.SetUp (currentTutorial);
	}


	/*チュートリアル終了メソッド*/
	public void ShowTutorialFinishPanel () {
		canPushPauseButton = false;
		GuidEffectManager.s_instance.OnFinishedGame ();
		StartCoroutine (PlaySuccessAnimation ());
	}


	/*チュートリアルを終える (ポーズのスキップから、最後まで遊んだ時も) 旧リストからは初回はゲームへ、それ以外はリストへ。ST: 初回は初回ログイン画面へ、それ以外は元の画面へ*/
	public void FinishTutorial() {
		canPushPauseButton = false;
		// Set back to normal so the next scene does not inherit a changed time scale.
		Time.timeScale = 1.0f;
		if (FadeSceneManager.s_instance.beforeLoadSceneName == SceneNameConstants.LIST_SCENE) {
			// from the old list (its play panel's first start, or its options' TutorialButton, through the fade manager):
			// a first tutorial goes on to the play set up, otherwise back to the old list
			if (_isFirstTutorial && DataManager.GetInstance().playData != null) {
				FadeSceneManager.s_instance.LoadScene (SceneNameConstants.GAME_SCENE, 0.5f);
			} else {
				FadeSceneManager.s_instance.LoadScene (SceneNameConstants.LIST_SCENE, 1.0f);
			}
		} else if (_isFirstTutorial) {
			SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveFirstLoginScene ();
		} else {
			SingletonMonoBehaviour<STRootSceneManager>.Instance.OnClickBackButton ();
		}
	}

	/*チュートリアルを正常に終了したときに再生されるアニメーション再生メソッド*/
	IEnumerator PlaySuccessAnimation() {
		
		MusicPlayer.Instance.PlaySe (ResourceNameConstants.FULLCOMBO);
		GameObject animetion = NGUITools.AddChild (GameObject.Find ("UI Root"), _successAnimationPrefab);
		// The length of the animator's current state, read in the frame of creation, sets the
		// wait; the extra 0.3 s comes before the scene changes.
		float animationTime = animetion.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
		yield return new WaitForSeconds (animationTime + 0.3f);
		// ends the way the skip does
		FinishTutorial ();
	}

	public void SetTutorialList() {
		_tutorialList = new TutorialModel[] { 
			TutorialConstants.TUTORIAL_SINGLE, 
			TutorialConstants.TUTORIAL_DOUBLE,
			TutorialConstants.TUTORIAL_FLICK,
			TutorialConstants.TUTORIAL_HOLD,
			TutorialConstants.TUTORIAL_SCRATCH };
	}


	/*ノーツを押したときのアクション*/
	public override void NoteTouchedAction(JudgeInfo judgeInfo, int guidPosition, GameObject note) {
		base.NoteTouchedAction (judgeInfo, guidPosition, note);
		// Any non-miss hit counts as success, but each later hit overwrites the flag, and a miss
		// leaves it unchanged.
		if (judgeInfo.judgeType != GameSceneConstants.JudgeType.MISS) {
			_isTutorialSuccess = true;
			BaseNoteController noteController = note.GetComponent<BaseNoteController> ();
			switch (noteController.m_noteVariables.noteType) {
			case NoteVariables.NoteType.DOUBLE:
				// Needs this hit within the great margin of the previous non-miss hit; for
				// example, hits at 10.00 and 10.03 pass if the margin exceeds 0.03.
				_isTutorialSuccess = IsSuccessDoubleTutorial (Time.timeSinceLevelLoad);
				break;
			case NoteVariables.NoteType.HOLDEND:
				// A hold end succeeds only more than 0.3 s after the previous hit; for example, a
				// start at 5.0 and an end at 5.2 fails.
				_isTutorialSuccess = IsSuccessHoldTutorial (Time.timeSinceLevelLoad);
				break;
			}
			beforeTapTime = Time.timeSinceLevelLoad;
		} else {
			// Resetting to zero makes the next gap count from level load.
			beforeTapTime = 0.0f;
		}

	}

	//次のチュートリアルの表示
	public void NextTutorial() {
		// Precondition: the current tutorial is not the last one, or index + 1 runs past the list.
		currentTutorial = _tutorialList [currentTutorial.index + 1];
	}

	//プレイメソッド
	public void PlayTutorial() {
		switch (currentTutorial.index) {
		case 0:
			StartCoroutine (PlayNote ("single"));
			break;
		case 1:
			StartCoroutine (PlayNote ("double"));
			break;
		case 2:
			StartCoroutine (PlayNote ("flick"));
			break;
		case 3:
			StartCoroutine (PlayNote ("hold"));
			break;
		case 4:
			StartCoroutine (PlayNote ("scratch"));
			break;
		}
	}

	IEnumerator PlayNote(string tutorialType) {
		// Strを読み込んでJson解析でノーツシーケンスnoteListをセットする仕組み
		TextAsset textAssets = (TextAsset)Resources.Load (score_json_data_prefix+tutorialType);
		string json = textAssets.text;
		_tutorialNoteCreator.noteList = JsonPaser.ParseScoreData (json);
		GameSceneConstants.songLatency = JsonPaser.ParseSongLatency (json);
		TimerManager.ResetTimer (GameSceneConstants.startMusicDelayTime);
		// Latency is passed in milliseconds; for example, 0.25 s gives a 250 ms delay.
		MusicPlayer.Instance.PlayMusicLate ("STE_tutorial", (int)(GameSceneConstants.songLatency * 1000.0f));
		_tutorialNoteCreator.PlayNote ();
		// The wait is the BGM length minus the latency; the event then carries whatever success
		// flag the hits left.
		yield return new WaitForSeconds (TutorialConstants.TUTORIAL_BGM_LENGTH - GameSceneConstants.songLatency);
		TutorialEventListerner.onFinishedPlayNoteEvent (_isTutorialSuccess);
	}

	/******ダブルノーツ用****/
	private bool IsSuccessDoubleTutorial(float tapTime) {
		if(tapTime - beforeTapTime < GameSceneConstants.tapNoteGreatMarginTime) {
			return true;
		} else {
			return false;
		}
	}

	/*ホールド用*/
	private bool IsSuccessHoldTutorial(float tapTime) {
		if (tapTime - beforeTapTime > 0.3f) {
			return true;
		} else {
			return false;
		}
	}

	/*ノーツを判定を表示するメソッド*/
	public override void CallUIAnimation () 
	{
		ShowUIPanel ();
	}

	/*ノーツ削除メソッド*/
	public override void DestroyNote (GameObject destroyObj) {
		if(!destroyObj.CompareTag("HoldEffect")){
			Destroy(destroyObj);
		}
	}
}
