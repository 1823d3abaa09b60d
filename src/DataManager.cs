/*
 * Holds the game's settings and session state. A lazily created singleton carries per-session
 * values such as the chapter, play data, judge timings and the cached user model. Static
 * properties read and write lasting options straight through Unity PlayerPrefs, so they need no
 * instance and GetInstance matters only for instance members. Each stored getter supplies its own
 * default when its key has never been written. Booleans are kept as ints through DataUtility or
 * PlayerPrefsUtils, and enum options are saved as their integer values and cast back on read.
 */
using System.Text;
using UnityEngine;

public class DataManager
{
    public int CurrentChapterNumber;
    public PlayData playData;
    public float SceneFadeTime = 0.5f;
    public int MusicFadeTime = 1000;
    public PlayMode playMode;

    /// <summary>
    /// The language chosen at start-up (a Constants.LANGUAGE_* name).
    /// </summary>
    public string language
    {
        get
        {
            // Nothing is stored here: each read asks the shared CLLanguageManager instance, so it
            // always reflects that manager's current value.
            return CLLanguageManager.Instance.language;
        }
    }

    public UserModel UserData
    {
        get
        {
            // Loaded on first read through UserModel.GetUserData(false) and cached in _user for
            // later reads; if that call yields null, the next read simply tries again.
            if (_user == null)
            {
                _user = UserModel.GetUserData(false);
            }
            return _user;
        }
    }

    public ColorPalette.ConceptColorType ConceptColor
    {
        get;
        set;
    }

    public bool EditMode
    {
        get;
        set;
    }

    public bool DebugMode
    {
        get;
        set;
    }

    public static DataManager GetInstance()
    {
        // Created on the first call, and every later call returns the same object. Nothing here
        // resets _manager, so instance state such as playData and UserData lasts for the life of
        // the process.
        if (_manager == null)
        {
            _manager = new DataManager();
        }
        return _manager;
    }

    /// <summary>
    /// The three judge windows are read-only and fixed by the private fields: miss 0.3, great 0.2,
    /// perfect 0.1, each narrower than the one before it.
    /// </summary>
    public float MissTime
    {
        get
        {
            return _missTime;
        }
    }

    public float GreatTime
    {
        get
        {
            return _greatTime;
        }
    }
    
    public float PerfectTime
    {
        get
        {
            return _perfectTime;
        }
    }
    
    /// <summary>
    /// Kept only in memory and starting at 1, so it resets on restart; the static lastPlayMusicId,
    /// by contrast, is saved to PlayerPrefs.
    /// </summary>
    public int LastPlayMusicListIndex
    {
        get
        {
            return _lastPlay;
        }
        set
        {
            _lastPlay = value;
        }
    }

    /// <summary>
    /// In-memory value that starts at 0 and is not persisted.
    /// </summary>
    public int ViewTips
    {
        get
        {
            return _viewTips;
        }
        set
        {
            _viewTips = value;
        }
    }

    /// <summary>
    /// The default is written as ConvertBoolToInt(true), so a fresh install reads true until the
    /// setter stores false.
    /// </summary>
    public static bool isFirstPushedRecordButtonFlag
    {
        get
        {
            return DataUtility.ConvertIntToBool(PlayerPrefs.GetInt("isFirstPushedRecordButtonFlag", DataUtility.ConvertBoolToInt(true)));
        }
        set
        {
            PlayerPrefs.SetInt("isFirstPushedRecordButtonFlag", DataUtility.ConvertBoolToInt(value));
        }
    }

    /// <summary>
    /// Unsaved, this reads 0, which means false.
    /// </summary>
    public static bool RecordFlag
    {
        get
        {
            return DataUtility.ConvertIntToBool(PlayerPrefs.GetInt("RecordFlag", 0));
        }
        set
        {
            PlayerPrefs.SetInt("RecordFlag", DataUtility.ConvertBoolToInt(value));
        }
    }

    /// <summary>
    /// Saved under the key "isColorChange", not under the property name; changing that key would
    /// make existing installs fall back to the default of 1, which means true.
    /// </summary>
    public static bool IsNoteColorChangeFlag
    {
        get
        {
            return DataUtility.ConvertIntToBool(PlayerPrefs.GetInt("isColorChange", 1));
        }
        set
        {
            PlayerPrefs.SetInt("isColorChange", DataUtility.ConvertBoolToInt(value));
        }
    }

    /// <summary>
    /// This flag and the two below default to 1, so each reads true until it is switched off.
    /// </summary>
    public static bool IsScoreEffectActive
    {
        get
        {
            return DataUtility.ConvertIntToBool(PlayerPrefs.GetInt("isScoreEffectActive", 1));
        }
        set
        {
            PlayerPrefs.SetInt("isScoreEffectActive", DataUtility.ConvertBoolToInt(value));
        }
    }

    public static bool IsHoldEffectActive
    {
        get
        {
            return DataUtility.ConvertIntToBool(PlayerPrefs.GetInt("isHoldEffectActive", 1));
        }
        set
        {
            PlayerPrefs.SetInt("isHoldEffectActive", DataUtility.ConvertBoolToInt(value));
        }
    }

    public static bool IsGuidEffectActive
    {
        get
        {
            return DataUtility.ConvertIntToBool(PlayerPrefs.GetInt("isGuidEffectActive", 1));
        }
        set
        {
            PlayerPrefs.SetInt("isGuidEffectActive", DataUtility.ConvertBoolToInt(value));
        }
    }

    public static string difficultyType
    {
        get
        {
            // Returns the raw difficulty code, "N" when nothing has been saved; the difficulty
            // property converts this same key.
            return PlayerPrefs.GetString("difficultyType", "N");
        }
        set
        {
            PlayerPrefs.SetString("difficultyType", value);
        }
    }

    /// <summary>
    /// The ST screens' view of difficultyType; both read and write the same stored code.
    /// </summary>
    public static Difficulty difficulty
    {
        get
        {
            return STScore.GetDifficultyType(difficultyType);
        }
        set
        {
            difficultyType = STScore.GetDifficultyChar(value);
        }
    }

    /// <summary>
    /// Last song focused in the ST list, 0 until one is chosen.
    /// </summary>
    public static int lastPlayMusicId
    {
        get
        {
            return PlayerPrefs.GetInt("lastPlayMusicId", 0);
        }
        set
        {
            PlayerPrefs.SetInt("lastPlayMusicId", value);
        }
    }

    /// <summary>
    /// Rating mode target in percent, handed out by the server when a play starts.
    /// </summary>
    public static float targetPercentage
    {
        get
        {
            return PlayerPrefs.GetFloat("targetPercentage", 0.0f);
        }
        set
        {
            PlayerPrefs.SetFloat("targetPercentage", value);
        }
    }

    public static bool IsRatingModeUnlocked
    {
        get
        {
            return PlayerPrefsUtils.GetBool("IsRatingModeUnlocked", false);
        }
        set
        {
            PlayerPrefsUtils.SetBool("IsRatingModeUnlocked", value);
        }
    }

    public static bool IsRandomModeUnlocked
    {
        get
        {
            return PlayerPrefsUtils.GetBool("IsRandomModeUnlocked", false);
        }
        set
        {
            PlayerPrefsUtils.SetBool("IsRandomModeUnlocked", value);
        }
    }

    public static bool IsChallengeModeUnlocked
    {
        get
        {
            return PlayerPrefsUtils.GetBool("IsChallengeModeUnlocked", false);
        }
        set
        {
            PlayerPrefsUtils.SetBool("IsChallengeModeUnlocked", value);
        }
    }

    /// <summary>
    /// Off by default (0), whereas ClapFlag below defaults to on (1).
    /// </summary>
    public static bool HardModeFlag
    {
        get
        {
            return DataUtility.ConvertIntToBool(PlayerPrefs.GetInt("HardModeFlag", 0));
        }
        set
        {
            PlayerPrefs.SetInt("HardModeFlag", DataUtility.ConvertBoolToInt(value));
        }
    }

    public static bool ClapFlag
    {
        get
        {
            return DataUtility.ConvertIntToBool(PlayerPrefs.GetInt("ClapFlag", 1));
        }
        set
        {
            PlayerPrefs.SetInt("ClapFlag", DataUtility.ConvertBoolToInt(value));
        }
    }

    public static bool IsFirstTutorial
    {
        get
        {
            // Saved under "FirstActionFlag" and read as true on a fresh install until the setter
            // stores false.
            return DataUtility.ConvertIntToBool(PlayerPrefs.GetInt("FirstActionFlag", 1));
        }
        set
        {
            PlayerPrefs.SetInt("FirstActionFlag", DataUtility.ConvertBoolToInt(value));
        }
    }

    public static int ClapSound
    {
        get
        {
            // Reads index 0 when nothing is saved; the value is stored as given, with no range
            // check.
            return PlayerPrefs.GetInt("ClapSound", 0);
        }
        set
        {
            PlayerPrefs.SetInt("ClapSound",value);
        }
    }

    public static float HiSpeed
    {
        get
        {
            // Reads 5.0 when unsaved; the setter stores any float without clamping.
            return PlayerPrefs.GetFloat("HiSpeed", 5.0f);
        }
        set
        {
            PlayerPrefs.SetFloat("HiSpeed", value);
        }
    }

    public static float BGMVolume
    {
        get
        {
            // Both volumes default to 0.5 and ClapSoundVolume to 0.3; none of these setters clamps
            // the value.
            return PlayerPrefs.GetFloat("BGMVolume", 0.5f);
        }
        set
        {
            PlayerPrefs.SetFloat("BGMVolume", value);
        }
    }

    public static float SEVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("SEVolume", 0.5f);
        }
        set
        {
            PlayerPrefs.SetFloat("SEVolume", value);
        }
    }

    public static float ClapSoundVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("ClapSoundVolume", 0.3f);
        }
        set
        {
            PlayerPrefs.SetFloat("ClapSoundVolume", value);
        }
    }

    public static bool IsAutoAdjust
    {
        get
        {
            return PlayerPrefsUtils.GetBool("IsAutoAdjust", false);
        }
        set
        {
            PlayerPrefsUtils.SetBool("IsAutoAdjust", value);
        }
    }

    /// <summary>
    /// Starts at 0 until something stores a latency; IsAutoAdjust above defaults to false.
    /// </summary>
    public static float MusicLatencySecond
    {
        get
        {
            return PlayerPrefs.GetFloat("MusicLatencySecond", 0.0f);
        }
        set
        {
            PlayerPrefs.SetFloat("MusicLatencySecond", value);
        }
    }

    public static bool isFirstAdjust
    {
        get
        {
            // Reads true until the setter stores false.
            return PlayerPrefsUtils.GetBool ("isFirstAdjust",true);
        }
        set
        {
            PlayerPrefsUtils.SetBool ("isFirstAdjust", value);
        }
    }

    private int _viewTips;
    private float _missTime = 0.3f;
    private float _greatTime = 0.2f;
    private float _perfectTime = 0.1f;
    /// <summary>
    /// Initial value behind LastPlayMusicListIndex.
    /// </summary>
    private int _lastPlay = 1;
    /// <summary>
    /// Cache for UserData; it stays null until the first read of that property.
    /// </summary>
    private UserModel _user;

    public enum ListType
    {
        Normal,
        Another,
        Event,
    }

    public enum EffectType
    {
        None,
        MIDDLE,
        HIGH,
        /// <summary>
        /// TYPE_COUNT has the value 3, one past HIGH, the last real option; FeverType below follows
        /// the same layout.
        /// </summary>
        TYPE_COUNT,
    }

    public enum FeverType
    {
        None,
        LOW,
        HIGH,
        TYPE_COUNT,
    }

    public enum NoteSkinType
    {
        DEFAULT,
        THINFLARE,
        SQUARE,
    }
    
    /// <summary>
    /// Fallback for listType when "ListType" is unsaved; it has no initializer, so it is Normal.
    /// </summary>
    private static ListType _listType;

    public static ListType listType
    {
        get {
            // The stored int is cast back with no range check, so a number outside the enum gives
            // an unnamed ListType rather than an error.
            return (ListType)PlayerPrefs.GetInt ("ListType", ((int)_listType));
        }
        set {
            PlayerPrefs.SetInt ("ListType", (int)value);
        }
    }

    /// <summary>
    /// Fallback when "effect_type" is unsaved, which makes HIGH the default; _feverType plays the
    /// same role for "fever_type".
    /// </summary>
    private static EffectType _effectType = EffectType.HIGH;

    public static EffectType effectType
    {
        get
        {
            return (EffectType)PlayerPrefs.GetInt("effect_type", ((int)_effectType));
        }
        set
        {
            PlayerPrefs.SetInt("effect_type", (int)value);
        }
    }

    private static FeverType _feverType = FeverType.HIGH;

    public static FeverType fevertype
    {
        get
        {
            return (FeverType)PlayerPrefs.GetInt("fever_type", ((int)_feverType));
        }
        set
        {
            PlayerPrefs.SetInt("fever_type", (int)value);
        }
    }

    /// <summary>
    /// No initializer, so the skin falls back to DEFAULT when "skin_type" is unsaved.
    /// </summary>
    private static NoteSkinType _noteSkinType;

    public static NoteSkinType noteSkinType
    {
        get
        {
            return (NoteSkinType)PlayerPrefs.GetInt("skin_type", (int)_noteSkinType);
        }
        set
        {
            PlayerPrefs.SetInt("skin_type", (int)value);
        }
    }
    
    public static bool IsFirstOpenDaillyChallengeFlag
    {
        get
        {
            // Defaults to true until the setter stores false.
            return PlayerPrefsUtils.GetBool("IsFirstOpenDaillyChallengeFlag", true);
        }
        set
        {
            PlayerPrefsUtils.SetBool("IsFirstOpenDaillyChallengeFlag", value);
        }
    }

    public static string DaillyChallengeModelJson
    {
        get
        {
            // Holds JSON text and is empty when nothing has been saved; parsing is left to whoever
            // reads it.
            return PlayerPrefsUtils.GetString("DaillyChallengeModelJson", string.Empty);
        }
        set
        {
            PlayerPrefsUtils.SetString("DaillyChallengeModelJson", value);
        }
    }

    public static bool IsPlayDailyChallenge
    {
        get
        {
            return PlayerPrefsUtils.GetBool("IsPlayDailyChallenge", false);
        }
        set
        {
            PlayerPrefsUtils.SetBool("IsPlayDailyChallenge", value);
        }
    }

    public static int DailyChallengeScore
    {
        get
        {
            // Reads 0 until a score is stored.
            return PlayerPrefsUtils.GetInt("DailyChallengeScore", 0);
        }
        set
        {
            PlayerPrefsUtils.SetInt("DailyChallengeScore", value);
        }
    }

    #region DailyChallenge

    /// <summary>
    /// Daily challenge data kept on the singleton in memory, null until assigned; unlike the
    /// PlayerPrefs entries above, it is not persisted.
    /// </summary>
    public DailyChallengeModel dailyChallengeModel;

    public DailyChallengeResultListModel dailyChallengeResultListModel;

    #endregion DailyChallenge

    /// <summary>
    /// Backing field for GetInstance, null until its first call.
    /// </summary>
    private static DataManager _manager;
}
