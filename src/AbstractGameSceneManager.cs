/*
 * Base MonoBehaviour for game scenes. On Awake it builds six touch rectangles and converts the
 * guide positions into world-space note start positions and rotations, which it stores in the
 * shared GameSceneConstants arrays. Awake also turns off vSync for 60 fps, stops every MusicPlayer
 * channel, resets Time.timeScale and picks the clap cue set. Subclasses override the note hooks,
 * while NoteTouchedAction turns a judge result plus a note tag into an effect, judge text and a
 * clap. Pausing, from the button or from backgrounding the app, adds a pause panel under "UI
 * Root", pauses music and claps and sets Time.timeScale to 0, with a shared GameSceneConstants
 * flag blocking a second panel.
 */
using UnityEngine;

/// <summary>
/// ゲームシーン共通
/// </summary>
public class AbstractGameSceneManager : MonoBehaviour {

	/// <summary>
	/// Read by OnApplicationPause to decide whether backgrounding should pause the game.
	/// </summary>
	public static AbstractGameSceneManager s_instance;

	public Transform rootParent {
		get { return _rootParent; }
	}
	[SerializeField] Transform _rootParent;

	[SerializeField] GameObject _pauseContainer; //ポーズコンテンツ(通常)
	[SerializeField] GameObject _pauseContainerForDailyMission; //ポーズコンテンツ(デイリーチャレンジ)

	/// <summary>
	/// Overwritten in Awake by SetClapCueNameAndSound, so a subclass changes the cue set by
	/// overriding that method rather than through this field.
	/// </summary>
	public GameSceneSeModel gameSceneSeModel;

	public bool canPushPauseButton {
		get { return _canPushPauseButton; }
		set { _canPushPauseButton = value; }
	}
	/// <summary>
	/// Starts false, so both the pause button and app backgrounding do nothing until something
	/// enables it.
	/// </summary>
	bool _canPushPauseButton = false;

	/// <summary>
	/// Calls Start/End UI Animation
	/// </summary>
	public virtual void CallUIAnimation() {}

	/// <summary>
	/// Order matters: InitRotation reads notePositions that InitPosition fills, so InitPosition
	/// must run first.
	/// </summary>
	protected virtual void Awake () {
		InitRect();
		InitPosition();
		InitRotation();

		// With vSync off, the Application.targetFrameRate value below takes effect.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		//ポーズコンテンツが表示されているか
		GameSceneConstants.isDisplayedPauseContainer = false;
		// Stops every audio channel so nothing still playing carries into this scene.
		MusicPlayer.Instance.StopBgm();
		MusicPlayer.Instance.StopMusic();
		MusicPlayer.Instance.StopMusicSample();
		MusicPlayer.Instance.StopClap();

		//コルーチンをスタートさせる
		Time.timeScale = 1.0f;
		SetClapCueNameAndSound();
	}

	/// <summary>
	/// Base versions do nothing, and GetChildNote returns null, so a scene that spawns notes must
	/// override them.
	/// </summary>
	public virtual GameObject GetChildNote(NoteVariables.NoteType noteType) { return null; }
	public virtual void DestroyNote(GameObject destroyObj) {}

	/// <summary>
	/// Runs two independent steps: a tag-based hit effect plus judge text, then a clap chosen by
	/// judge type and tag; a SingleNote, for example, gets judge text and a clap but no extra
	/// effect.
	/// </summary>
	public virtual void NoteTouchedAction(JudgeInfo judgeInfo, int guidPosition, GameObject note)
	{

		// エフェクト追加
		switch(note.tag) {
			case "HoldNote":
				GameSceneEffectManager.s_instance.PlayHoldEffect((int)judgeInfo.judgeType, guidPosition);
				break;
			case "FlickNote":
				// A FlickNote without a FlickNoteController makes GetComponent return null and
				// this line throws.
				GameSceneEffectManager.s_instance.PlayFlickNoteEffect((int)judgeInfo.judgeType, guidPosition, note.GetComponent<FlickNoteController>().noteDirection);
				break;
			case "ScratchNote":
				GameSceneEffectManager.s_instance.PlayScratchEffect((int)judgeInfo.judgeType, guidPosition);
				break;
			default:
				break;
		}
		
		GameSceneEffectManager.s_instance.PlayJudgeTextAnimation((int)judgeInfo.judgeType);
		
		switch(judgeInfo.judgeType)
		{
			case GameSceneConstants.JudgeType.PERFECT:
				switch(note.tag) {
					case "SingleNote":
						MusicPlayer.Instance.PlayClap(gameSceneSeModel.SINGLE_PERFECT, DataManager.ClapSoundVolume);
						break;
					case "DoubleNote":
						MusicPlayer.Instance.PlayClap(gameSceneSeModel.DOUBLE_PERFECT, DataManager.ClapSoundVolume);
						break;
					case "ScratchNote":
						MusicPlayer.Instance.PlayClap(gameSceneSeModel.SCRATCH_PERFECT, DataManager.ClapSoundVolume);
						break;
					case "FlickNote":
						// Direction 0 plays the RIGHT cue and 1 plays the LEFT cue; any other
						// value plays no clap.
						switch(note.GetComponent<FlickNoteController>().noteDirection) {
							case 0:
								MusicPlayer.Instance.PlayClap(gameSceneSeModel.FLICK_PERFECT_RIGHT, DataManager.ClapSoundVolume);
								break;
							case 1:
								MusicPlayer.Instance.PlayClap(gameSceneSeModel.FLICK_PERFECT_LEFT, DataManager.ClapSoundVolume);
								break;
						}
						break;
				}
				break;
			case GameSceneConstants.JudgeType.GREAT:
				switch(note.tag) {
					case "SingleNote":
						MusicPlayer.Instance.PlayClap(gameSceneSeModel.SINGLE_GREAT, DataManager.ClapSoundVolume);
						break;
					case "DoubleNote":
						MusicPlayer.Instance.PlayClap(gameSceneSeModel.DOUBLE_GREAT, DataManager.ClapSoundVolume);
						break;
					case "ScratchNote":
						MusicPlayer.Instance.PlayClap(gameSceneSeModel.SCRATCH_GREAT, DataManager.ClapSoundVolume);
						break;
					case "FlickNote":
						switch(note.GetComponent<FlickNoteController>().noteDirection) {
							case 0:
								MusicPlayer.Instance.PlayClap(gameSceneSeModel.FLICK_GREAT_RIGHT, DataManager.ClapSoundVolume);
								break;
							case 1:
								MusicPlayer.Instance.PlayClap(gameSceneSeModel.FLICK_GREAT_LEFT, DataManager.ClapSoundVolume);
								break;
						}
						break;
				}
				break;
			// A MISS flick uses one cue whatever its direction; judge types other than PERFECT,
			// GREAT and MISS play no clap.
			case GameSceneConstants.JudgeType.MISS:
				switch(note.tag) {
					case "SingleNote":
						MusicPlayer.Instance.PlayClap(gameSceneSeModel.SINGLE_MISS, DataManager.ClapSoundVolume);
						break;
					case "DoubleNote":
						MusicPlayer.Instance.PlayClap(gameSceneSeModel.DOUBLE_MISS, DataManager.ClapSoundVolume);
						break;
					case "ScratchNote":
						MusicPlayer.Instance.PlayClap(gameSceneSeModel.SCRATCH_MISS, DataManager.ClapSoundVolume);
						break;
					case "FlickNote":
						MusicPlayer.Instance.PlayClap(gameSceneSeModel.FLICK_MISS, DataManager.ClapSoundVolume);
						break;
				}
				break;
			default:
				break;
		}
	}

	public virtual void SetClapCueNameAndSound() {
		gameSceneSeModel = new DefaultSeModel();
	}

	/// <summary>
	/// Each guide position goes from UI screen coordinates to world space, with z forced to
	/// noteStartPosZ, into the same index of notePositions, which must be at least as long as
	/// guidPositions.
	/// </summary>
	void InitPosition()
	{
		for(int index = 0; index < GameSceneConstants.guidPositions.Length; index++)
		{
			Vector2 uiPos = GameSceneConstants.guidPositions[index];
			Vector3 worldPos = DataUtility.UIScreenToWorldPos(uiPos);
			worldPos.z = GameSceneConstants.noteStartPosZ;
			GameSceneConstants.notePositions [index] = worldPos;
		}

		Vector3 centerWorldPos = DataUtility.UIScreenToWorldPos(GameSceneConstants.guidCenterPos);
		centerWorldPos.z = GameSceneConstants.noteStartPosZ;
		GameSceneConstants.noteCenterPos = centerWorldPos;
	}

	void InitRotation()
	{
		for(int index=0;index < GameSceneConstants.notePositions.Length;index++) {

			// Recomputed on every pass, though the result is the same each time.
			Vector3 centerPos = DataUtility.UIScreenToWorldPos(GameSceneConstants.guidCenterPos);
			centerPos.z = GameSceneConstants.noteStartPosZ;

			Vector3 v = (GameSceneConstants.notePositions[index] - centerPos).normalized;
			// Turns the up axis toward the note's direction from the center, then adds 90° about
			// z; a note straight right of center gives -90° then +90°, so the stored euler angles
			// are (0, 0, 0).
			Quaternion newRot = Quaternion.FromToRotation(Vector3.up, v) * Quaternion.Euler(0.0f, 0.0f, 90.0f);
			GameSceneConstants.noteRotations[index] = newRot.eulerAngles;
		}
	}

	/// <summary>
	/// Six screen-pixel rectangles filled by InitRect and searched by GetArrayRectNumWithPosition.
	/// </summary>
	Rect[] touchArea;
	void InitRect(){

		Debug.Log("init rect");

		// Rows span only 90% of the height, so y above 0.9 × Screen.height falls outside every
		// rectangle.
		float noteAreaHeight = Screen.height / 10f;

		Vector2 size = new Vector2(Screen.width, Screen.height);
		size.y -= noteAreaHeight;

		touchArea = new Rect[6];

		int count = 0;

		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 2; j++) {

				// For a 1400×1000 screen, size is (1400, 900) and each cell is 600 wide and 300
				// tall. The columns start at x 0 and 800, leaving a 600–800 gap. Index i*2+j runs
				// from 0 at the top-left (y 600–900) to 5 at the bottom-right (y 0–300).
				Vector2 origin = new Vector2 (size.x * 4f / 7f * j, size.y - (size.y / 3f) * (i + 1));
				Vector2 rectSize = new Vector2 (size.x * 3f / 7f, size.y / 3f);
				Rect rect = new Rect (origin, rectSize);
				touchArea [count] = rect;
				count++;

			}
		}
	}

	/// <summary>
	/// Returns the index 0–5 of the first rectangle containing the position, or 6 for the middle
	/// gap or top strip; rectNum always equals i, and touchArea is built only in Awake.
	/// </summary>
	public int GetArrayRectNumWithPosition(Vector2 position){

		int rectNum = 0;

		for (int i = 0; i < touchArea.Length; i++) {

			if (touchArea [i].Contains (position)) {

				return rectNum;
			} 
			rectNum++;
		}

		return 6;
	}

	public void OnCkickPauseButtonCallBack()
	{
		//ポーズを禁止にしているシーン
		if(!_canPushPauseButton) {
			
			return;
		}

		if(GameSceneConstants.isDisplayedPauseContainer) {
			
			return;
		}
		
		// Set before the panel is added so repeat calls return at the check above.
		GameSceneConstants.isDisplayedPauseContainer = true;
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.BUTTONPAUSEBACK);
		
		// The daily-challenge panel is used only when the scene being loaded is GAME_SCENE and
		// playData marks a daily challenge.
		if((FadeSceneManager.s_instance.loadSceneName == SceneNameConstants.GAME_SCENE) &&
		   DataManager.GetInstance ().playData.isDailyChallenge) {

			NGUITools.AddChild(GameObject.Find("UI Root"), _pauseContainerForDailyMission);

		} else {
			
			NGUITools.AddChild(GameObject.Find("UI Root"), _pauseContainer);
			
		}

		//曲の日時を止める
		MusicPlayer.Instance.PauseMusic();
		MusicPlayer.Instance.PauseClap();

		//コルーチンを止める
		Time.timeScale = 0;
	}

	/// <summary>
	/// Backgrounding opens the pause panel and drops to 5 fps, and resuming restores only 60 fps,
	/// so the panel and zero time scale stay in place.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{

		//ポーズボタンを停止して居るシーンで時は処理しない
		if(!s_instance.canPushPauseButton) { return; }

		if(pauseStatus)
		{
			// If a panel is already shown this call returns early, yet the frame rate below is
			// still lowered.
			OnCkickPauseButtonCallBack ();
			Application.targetFrameRate = 5;

		}else{
			Application.targetFrameRate = 60;

		}

	}
}
