/*
 * Gathers shared game-scene values in one static class: enums for judgement, directions, positions
 * and effect colours, note object names and prefab paths, scene lookup paths, layout coordinates,
 * timing windows, animator state hashes, and some writable statics that scene code reads and
 * writes while playing. Static field initializers run once, in textual order, when the class is
 * first touched, so values built from earlier ones depend on that order. Most members are
 * readonly, but several (noteCenterPos, songLatency, the animation hashes, guidFlashEffectColors
 * and others) are writable and shared by every caller.
 */
using UnityEngine;

/// <summary>
/// ゲーム画面に出現するオブジェクトの定数などをここに書く
/// </summary>
public static class GameSceneConstants
{

	public enum GuidTapEffectPosType
	{
		RIGHTTOP,
		RIGHTMIDDLE,
		RIGHTUNDER,
		LEFTTOP,
		LEFTMIDDLE,
		LEFTUNDER
	}

	public enum GuidFlashEffectColorType
	{
		PURPLE,
		SKYBLUE,
		GRAY,
		RED,
		YELLOW,
		GREEN
	}

	public enum FlickDirection
	{
		RIGHT,
		LEFT
	}

	public enum SwipeDirection
	{
		RIGHT,
		UP,
		LEFT,
		DOWN
	}

	public enum PositionType
	{
		TOPLEFT,
		TOPRIGHT,
		MIDDLELEFT,
		MIDDLERIGHT,
		BOTTOMLEFT,
		BOTTOMRIGHT,
		CENTER
	}

	public enum HoldNoteEffectType
	{
		PARTICLE,
		FLARE
	}

	/// <summary>
	/// No explicit values, so members number from 0 in declaration order: PERFECT 0, GREAT 1, MISS
	/// 2, NOT_JUDGE 3, BAD 4. Inserting or reordering a member changes any integer that was stored
	/// or cast from it.
	/// </summary>
	public enum JudgeType
	{
		PERFECT,
		GREAT,
		MISS,
		NOT_JUDGE,
		BAD
	}

	/// <summary>
	/// Values are explicit and odd, so casting to int yields 1, 3, 5 or 7 rather than 0 to 3.
	/// </summary>
	public enum NoteJudgePositionType
	{
		PERFECT = 1,
		GREAT = 3,
		FAST = 5,
		TOOFAST = 7
	}

	/// <summary>
	/// Explicit values: (int)RoundNumberType.THREE is 200. Its five members match
	/// roundNumEffectArrayNum further down.
	/// </summary>
	public enum RoundNumberType
	{
		ONE = 50,
		TWO = 100,
		THREE = 200,
		FOUR = 400,
		FIVE = 600
	}

	/// <summary>
	/// Member order lines up with ListSceneConstants.ChapterBatchImage, which lists the same five
	/// names in the same order at indexes 0 to 4.
	/// </summary>
	public enum ChapterNameType
	{
		Stellight,
		Pisces,
		Sagitarius,
		Virgo,
		Aries
	}

	public enum MissType
	{
		FASTMISS,
		DELAYMISS
	}

    public enum PauseMenuType
    {
        RESTART,
        RESUME,
        MENU,
        BACKGROUND
    }

    #region Public Constant Variables
    /// <summary>
    /// These const strings are copied into calling code at compile time, unlike the static readonly
    /// fields further down, which are read at run time.
    /// </summary>
    public const string NAME_NOTE_SINGLE = "SingleNote";        // シングルノートのname
	public const string NAME_NOTE_DOUBLE = "DoubleNote";        // ダブルノートのname
	public const string NAME_NOTE_FLICK = "FlickNote";          // フリックノートのname
	public const string NAME_NOTE_HOLDSTART = "HoldStartNote";  // ホールドノートの始点のname
	public const string NAME_NOTE_HOLDEND = "HoldEndNote";      // ホールドノートの終点のname
	public const string NAME_NOTE_SCRATCH = "ScratchNote";      // スクラッチのname
    public const string NAME_NOTE_HOLD = "HoldNote";
    public const string NAME_NOTE_HOLDANCHOR = "HoldAnchor";
    public const string NAME_NOTE_HOLDEFFECT = "HoldEffect";

	/// <summary>
	/// Writable shared position that stays Vector3.zero until some caller assigns it.
	/// </summary>
	public static Vector3 noteCenterPos;

    /// <summary>
    /// The rank borders below are fractions of this maximum: S at 950000 is 95%, A 90%, B 80%, C
    /// 70%, D 0.
    /// </summary>
    public static readonly float MAX_SCORE = 1000000f;   // MAXのスコア
	public static readonly float NORMAL_COMBO_RATE = 0.05f; // Normalの時のコンボスコアが加算される割合
	public static readonly float HARD_COMBO_RATE = 0.1f; // Hardの時のコンボスコアが加算される割合
	public static readonly int SCOREBORDER_RANK_S = 950000; // ランクSの判定の境界のスコア
	public static readonly int SCOREBORDER_RANK_A = 900000; // ランクAの判定の境界のスコア
	public static readonly int SCOREBORDER_RANK_B = 800000; // ランクBの判定の境界のスコア
	public static readonly int SCOREBORDER_RANK_C = 700000; // ランクCの判定の境界のスコア
	public static readonly int SCOREBORDER_RANK_D = 0; // ランクDの判定の境界のスコア

	/// <summary>
	/// Ten entries that step by 5 from -20f to 25f; index 4 holds 0f.
	/// </summary>
	public static readonly float[] noteSpeed = { -20f, -15f, -10f, -5f, 0f, 5f, 10f, 15f, 20f, 25f };		// ここは１００分のいくつとかの値を取っておく
	public static float gameSceneSecondsPerFrame = 0f; // 1フレームの立っている時間

	/// <summary>
	/// 0f here means "not set yet"; the property below turns it into the 3-second default.
	/// </summary>
	private static float _noteMovingTime = 0f;		// ノートが流れるスピードの基準になる時間 (ロングが流れる時間と分けるときはここをいじる)

	/// <summary>
	/// ノートが流れる時間。未設定の時は3秒
	/// </summary>
	public static float noteMovingTime
	{
		get
		{
			// A stored 0 counts as unset. Assigning 0f makes the next read store and return 3f, so
			// 0 can never be read back.
			if (_noteMovingTime == 0f)
			{
				_noteMovingTime = 3f;
			}
			return _noteMovingTime;
		}
		set { _noteMovingTime = value; }
	}

	/// <summary>
	/// タップ以外のノートの方向を取っておく所
	/// </summary>
	public static readonly Vector3[] swipeNoteDirection =
	{
		new Vector3(0f, 0f, -90f),
		new Vector3(0f, 0f, 0f),
		new Vector3(0f, 0f, 90f),
		new Vector3(0f, 0f, 180f)
	};

	/// <summary>
	/// UI以外のオブジェクトのローカル位置を取っておくところ
	/// </summary>
	public static readonly Vector2 nativeSize = new Vector2(1136, 640);
	/// <summary>
	/// noteFirstLocalPosition further down is built from this. Its initializer comes later in the
	/// file, so it sees 100f and yields (0, 0, 100).
	/// </summary>
	public static readonly float noteStartPosZ = 100f;
	/// <summary>
	/// Has the same y (-35) as the middle pair of guidPositions, entries 2 and 3.
	/// </summary>
	public static readonly Vector2 guidCenterPos = new Vector2(0f, -35f);
	/// <summary>
	/// Eighteen points in mirrored pairs. Each even index has a negative x, and the next odd index
	/// is the same point with x negated, for example (-340, 175) and (340, 175).
	/// </summary>
	public static readonly Vector2[] guidPositions = new Vector2[]
	{
		new Vector2(-340f, 175f),
		new Vector2(340f, 175f),
		new Vector2(-392f, -35f),
		new Vector2(392f, -35f),
		new Vector2(-340f, -227f),
		new Vector2(340f, -227f),
		new Vector2(-355f, 141.7f),
		new Vector2(355f, 141.7f),
		new Vector2(-383.4f, 70f),
		new Vector2(383.4f, 70f),
		new Vector2(-392.1f, 17.5f),
		new Vector2(392.1f, 17.5f),
		new Vector2(-391.9f, -87.5f),
		new Vector2(391.9f, -87.5f),
		new Vector2(-378.7f, -140f),
		new Vector2(378.7f, -140f),
		new Vector2(-362.6f, -192.5f),
		new Vector2(362.6f, -192.5f)
	};
	/// <summary>
	/// Both arrays have length 18, the same as guidPositions, and start filled with Vector3.zero.
	/// readonly only fixes the array reference, so their elements can still be written.
	/// </summary>
	public static readonly Vector3[] notePositions = new Vector3[18];
	public static readonly Vector3[] noteRotations = new Vector3[18];
	/// <summary>
	/// Not readonly, so the whole array can be replaced. Its six opaque colours follow
	/// GuidFlashEffectColorType in the same order; for example, index 0 is (125, 0, 255) for
	/// PURPLE.
	/// </summary>
	public static Color32[] guidFlashEffectColors = new Color32[]
	{
		new Color32((byte)125, (byte)0, (byte)255, (byte)255),
		new Color32((byte)0, (byte)139, (byte)255, (byte)255),
		new Color32((byte)30, (byte)30, (byte)30, (byte)255),
		new Color32((byte)255, (byte)0, (byte)26, (byte)255),
		new Color32((byte)255, (byte)195, (byte)0, (byte)255),
		new Color32((byte)0, (byte)255, (byte)97, (byte)255)
	};

	public static readonly Vector3 noteFirstLocalPosition = new Vector3(0f, 0f, noteStartPosZ);

	/// <summary>
	/// startMusicDelayTime below adds 7f to this, giving 10f. This field must stay declared above
	/// it, because initializers run in textual order; moved below, it would still read 0f and the
	/// delay would be 7f.
	/// </summary>
	public static readonly float gamesceneStartUIAnimationTime = 3f; // Animationの時間

	public static readonly float gamesceneComboEffectFadeAnimationTime = 0.3f;


	// 音楽が流れてからゲーム画面に遷移するまでの時間
	public static readonly float startMusicDelayTime = 7f + gamesceneStartUIAnimationTime;

	public static readonly float swipeNoteMoveAnimationTime = 1f; // NoteのAnimationの時間。tapノートは「GameSceneConstants.noteMovingTime」

	public static readonly int swipeNoteLowestDistance = 50; // SwipeNoteの最低限のスワイプ量。
	public static readonly int flickNoteLowestDistance = 5; // FlickNoteの最低限のスワイプ量。

	public static readonly string chapterBadgeNamePreix = "Game_ZodiacMark_"; // 星座のバッチの名前のプレフィックス
	#endregion

	/// <summary>
	/// Read-only accessors over the private hash fields near the end of the class. Each hash is
	/// computed once at type initialization, not on every call.
	/// </summary>
	public static int GetBGResourcesAnimationHash
	{
		get { return s_bgResourcesAnimation; }
	}
	public static int GetBGResourcesAnimationLanotaHash
	{
			get { return s_bgResourcesAnimationLanota; }
	}
	/// <summary>
	/// Unlike the two getters above, these have setters, so any caller can replace the shared hash
	/// that later readers get.
	/// </summary>
	public static int startAnimation
	{
		get { return s_startAimation; }
		set { s_startAimation = value; }
	}
	public static int finishedAnimation
	{
		get { return s_finishedAnimation; }
		set { s_finishedAnimation = value; }
	}
	public static float songLatency = 0f; // 音楽の遅延をここにためておく
	/// <summary>
	/// A static field, so it keeps its last value across scene loads for as long as the app runs.
	/// Nothing in this class resets it.
	/// </summary>
	public static bool isDisplayedPauseContainer = false;	// ポーズメニューを表示しているかを管理する。

	#region Public Constant Resource Path
	public static readonly string RESOURCES_PATH_SINGLENOTEPREFAB = "Prefabs/GameScene/Note/SingleNote";          // シングルノートのリソースパス
	public static readonly string RESOURCES_PATH_DOUBLENOTEPREFAB = "Prefabs/GameScene/Note/DoubleNote";          // ダブルノートのリソースパス
	public static readonly string RESOURCES_PATH_HOLDNOTEPREFAB = "Prefabs/GameScene/Note/HoldNote";              // ホールドノートのリソースパス
	public static readonly string RESOURCES_PATH_FLICKNOTEPREFAB = "Prefabs/GameScene/Note/FlickNote";            // フリックノートのリソースパス
	public static readonly string RESOURCES_PATH_SCRATCHNOTEPREFAB = "Prefabs/GameScene/Note/ScratchNote";        // スクラッチノートのリソースパス
	public static readonly string RESOURCES_PATH_HOLDANCHORPREFAB = "Prefabs/GameScene/Note/HoldAnchor";          // ホールドアンカーのリソースパス
	public static readonly string RESOURCES_PATH_HOLDANCHORSQUAREPREFAB = "Prefabs/GameScene/Note/HoldAnchorSquare";      // ホールドアンカー四角のリソースパス (Lanota用)
	public static readonly string RESOURCES_PATH_HOLDEFFECTPREFAB = "Prefabs/GameScene/Note/HoldEffect";          // ホールドノートのエフェクトのリソースパス
	#endregion

	#region Public Contstant Scene Path
	public static readonly string SCENE_PATH_PAUSECONTAINER = "UI Root/PauseContainer";         // ポーズメニューのシーン上のパス
	public static readonly string SCENE_PATH_RESUMECONTAINER = "UI Root/PauseContainer/ResumeContainer";	// ポーズメニューのレジュームボタンなどの画像のシーン上のパス
	public static readonly string SCENE_PATH_PAUSEBUTTON = "UI Root/UIContainer/Header/game_header_btn_pause";        // ポーズボタンのシーン上のパス
	public static readonly string SCENE_PATH_PAUSEPARTICLECAMERA = "PauseParticleCamera";      // ポーズ画面で使っているカメラのシーン上のパス
	public static readonly string SCENE_PATH_BGRESOURCES = "BGResources";	// バックグラウンドのリソースのシーン上のパス
	public static readonly string SCENE_PATH_BGRESOURCES_LANOTA = "LanotaBGResources";	// Laonta専用バックグラウンドのリソースのシーン上のパス
	#endregion

	#region Public Constant PlayerPrefs Path
	/// <summary>
	/// A stored-settings key. Renaming the string loses any value saved under the old key.
	/// </summary>
	public static readonly string PREFS_PATH_EFFECTTYPE = "GameSceneEffectType";			//プレイヤーの設定したエフェクトのタイプを取得する合言葉
	#endregion

	#region Public Constant Combo Effect Material Path
	public static readonly string COMBOEFFECTFONTNAME = "_font";
	public static readonly string COMBOEFFECTREFRECTIONFONTNAME = "_mirrorfont";
	#endregion

    #region Public Constant tap note margin time
    /// <summary>
    /// The windows widen in order, 0.1 &lt; 0.15 &lt; 0.2 seconds. missMarginTime further down is
    /// built from the last one.
    /// </summary>
    public static readonly float tapNotePerfectMarginTime = 0.1f;
	public static readonly float tapNoteGreatMarginTime = 0.15f;
	public static readonly float tapNoteMissMarginTime = 0.2f;
	#endregion

	#region Private Constant variables
	/// <summary>
	/// Each state name is hashed once at type initialization. The string must match the Animator
	/// state name exactly, so a renamed state needs its string updated here.
	/// </summary>
	static private int s_bgResourcesAnimation = Animator.StringToHash ("GameSceneBGStartAnimation");
	static private int s_bgResourcesAnimationLanota = Animator.StringToHash ("LanotaClockStart");
	static private int s_startAimation = Animator.StringToHash ("GameSceneStartAnimation");
	static private int s_finishedAnimation = Animator.StringToHash ("GameSceneFinishedAnimation");
	#endregion

	#region Public Constant variables
	/// <summary>
	/// Public and writable like startAnimation, but exposed as bare fields with no property
	/// wrapper.
	/// </summary>
	public static int startAnimation_iPad = Animator.StringToHash ("GameSceneStartAnimation_iPad");
	public static int finishedAnimation_iPad = Animator.StringToHash ("GameSceneFinishedAnimation_iPad");
    #endregion

    #region Public Constant for round number
    /// <summary>
    /// Equals the member count of RoundNumberType.
    /// </summary>
    public static readonly int roundNumEffectArrayNum = 5;
	#endregion

	#region Public Constant for Note color
	/// <summary>
	/// Both colours keep full white RGB and lower only alpha: 0.4 for the note and 0.2 for its line
	/// renderer.
	/// </summary>
	public static readonly Color holdNoteMissColor = new Color (1f, 1f, 1f, 0.4f);

	public static readonly Color holdNoteLineRendererMissColor = new Color (1f, 1f, 1f, 0.2f);
	#endregion

	#region public constant waitforsecond for MISS
	/// <summary>
	/// Built from tapNoteMissMarginTime, which is declared earlier and so is already 0.2f here. A
	/// single WaitForSeconds instance is shared, so coroutines that yield it reuse one object
	/// instead of allocating a new one each time.
	/// </summary>
	public static readonly WaitForSeconds missMarginTime = new WaitForSeconds (tapNoteMissMarginTime);
	/// <summary>
	/// A zero-second wait, also shared as a single instance.
	/// </summary>
	public static readonly WaitForSeconds waitNullTime = new WaitForSeconds (0f);
	#endregion

	#region Public Constant variables and methods for NoteEffect
	/// <summary>
	/// Six, the same number as the GuidFlashEffectColorType members and the guidFlashEffectColors
	/// entries.
	/// </summary>
	public static readonly int noteEffectArrayLength = 6;
	/// <summary>
	/// Animator.StringToHash results computed once. The name strings must match the animation
	/// states exactly.
	/// </summary>
	public static readonly int singleNoteSkyBlue = Animator.StringToHash("game_singlenote");
	public static readonly int singleNotePurple = Animator.StringToHash("game_singlenote_purple");
	public static readonly int doubleNoteRed = Animator.StringToHash("game_doublenote");
	public static readonly int doubleNoteOrange = Animator.StringToHash("game_doublenote_orange");
	#endregion

	#region Public varieaables for Note
	/// <summary>
	/// Scale pair going from zero to one.
	/// </summary>
	public static readonly Vector3 s_noteFromScale = Vector3.zero;
	public static readonly Vector3 s_noteToScale = Vector3.one;
	public static readonly Vector3 s_holdNoteDirForward = Vector3.zero;
	/// <summary>
	/// Reverse rotates 180 degrees on both y and z, while forward applies no rotation.
	/// </summary>
	public static readonly Vector3 s_holdNoteDirReverce = new Vector3(0f, 180f, 180f);
	public static readonly Vector3 s_flickNoteEffectDirrectionRight = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// The left effect is rotated -180 degrees around z relative to the right one, which is
	/// unrotated.
	/// </summary>
	public static readonly Vector3 s_flickNoteEffectDirrectionLeft = new Vector3(0f, 0f, -180f);
	#endregion
}
