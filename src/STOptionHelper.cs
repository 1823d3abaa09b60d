/*
 * Static front for game options. Volumes, calibration latency, hi-speed, and the effect, fever and
 * skin choices live in static DataManager fields. Clap and miss sound selections and the boost
 * magnification are stored in PlayerPrefs: the sound selections under ResourceNameConstants keys,
 * and the boost under its own literal key. The three volume setters also push the new value to
 * STMusicPlayer.Instance right away, so playing audio follows the change; the other setters only
 * store the value. Clap sounds are chosen per note type, with HOLDSTART mapped to the hold key.
 */
using UnityEngine;
using CLSound;

public class STOptionHelper
{
    public STOptionHelper()
    {
    }

    /// <summary>
    /// Saves to DataManager and applies to the player in one call; val is not range-checked here.
    /// </summary>
    public static void SetBGMVolume(float val)
    {
        DataManager.BGMVolume = val;
        STMusicPlayer.Instance.SetBGMSound(val);
    }

    public static float GetBGMVolume()
    {
        return DataManager.BGMVolume;
    }

    /// <summary>
    /// Same store-then-apply pairing as SetBGMVolume, for sound effects.
    /// </summary>
    public static void SetSEVolue(float val)
    {
        DataManager.SEVolume = val;
        STMusicPlayer.Instance.SetSESound(val);
    }

    public static float GetSEVolume()
    {
        return DataManager.SEVolume;
    }

    public static float GetClapVolume()
    {
        return DataManager.ClapSoundVolume;
    }

    /// <summary>
    /// Same store-then-apply pairing, for the clap sound.
    /// </summary>
    public static void SetClapVolume(float val)
    {
        DataManager.ClapSoundVolume = val;
        STMusicPlayer.Instance.SetClapSound(val);
    }

    /// <summary>
    /// This class has no matching getter for RecordFlag.
    /// </summary>
    public static void SetRecordingEnable(bool enable)
    {
        DataManager.RecordFlag = enable;
    }

    /// <summary>
    /// The effect, fever and skin setters replace the DataManager value without notifying
    /// STMusicPlayer.
    /// </summary>
    public static void SetEffectLevel(DataManager.EffectType type)
    {
        DataManager.effectType = type;
    }

    public static DataManager.EffectType GetEffectLevel()
    {
        return DataManager.effectType;
    }

    /// <summary>
    /// The fever level has only a setter in this class.
    /// </summary>
    public static void SetFeverEffectLevel(DataManager.FeverType type)
    {
        DataManager.fevertype = type;
    }

    /// <summary>
    /// The four bool toggles that follow are plain get/set pairs over DataManager flags with no
    /// side effects.
    /// </summary>
    public static void SetIsNotesColorScheme(bool isOn)
    {
        DataManager.IsNoteColorChangeFlag = isOn;
    }

    public static bool IsNotesColorScheme()
    {
        return DataManager.IsNoteColorChangeFlag;
    }

    public static void SetIsHoldGuideActive(bool isOn)
    {
        DataManager.IsHoldEffectActive = isOn;
    }

    public static bool IsHoldGuideActive()
    {
        return DataManager.IsHoldEffectActive;
    }

    public static void SetIsGuideEfectActive(bool isOn)
    {
        DataManager.IsGuidEffectActive = isOn;
    }

    public static bool IsGuideEfectActive()
    {
        return DataManager.IsGuidEffectActive;
    }

    public static void SetIsScoreEffectActive(bool isOn)
    {
        DataManager.IsScoreEffectActive = isOn;
    }

    public static bool IsScoreEffectActive()
    {
        return DataManager.IsScoreEffectActive;
    }

    public static void SetNoteSkinType(DataManager.NoteSkinType skinType)
    {
        DataManager.noteSkinType = skinType;
    }

    public static DataManager.NoteSkinType GetNoteSkinType()
    {
        return DataManager.noteSkinType;
    }

    /// <summary>
    /// Maps the stored skin type to its resource name; any type outside the three listed falls back
    /// to NAME_UNKNOWN.
    /// </summary>
    public static string GetNoteSkinName()
    {
        switch (DataManager.noteSkinType)
        {
            case DataManager.NoteSkinType.DEFAULT:
                return ResourceNameConstants.NAME_SKIN_DEFAULT;
            case DataManager.NoteSkinType.THINFLARE:
                return ResourceNameConstants.NAME_SKIN_THINFLARE;
            case DataManager.NoteSkinType.SQUARE:
                return ResourceNameConstants.NAME_SKIN_SQUARE;
            default:
                return ResourceNameConstants.NAME_UNKNOWN;
        }
    }

    public static void SetClapSound()
    {
    }

    /// <summary>
    /// Writes seName under the PlayerPrefs key for the note type. Note types outside the five cases
    /// are ignored and nothing is stored.
    /// </summary>
    public static void SetClapSound(NoteVariables.NoteType noteType, string seName)
    {
        switch (noteType)
        {
            case NoteVariables.NoteType.SINGLE:
                PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_SINGLE, seName);
                break;
            case NoteVariables.NoteType.DOUBLE:
                PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_DOUBLE, seName);
                break;
            case NoteVariables.NoteType.SCRATCH:
                PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_SCRATCH, seName);
                break;
            case NoteVariables.NoteType.FLICK:
                PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_FLICK, seName);
                break;
            case NoteVariables.NoteType.HOLDSTART:
                PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_HOLD, seName);
                break;
        }
    }

    /// <summary>
    /// Reads back what the two-argument SetClapSound wrote. Note types outside the five cases
    /// return an empty string.
    /// </summary>
    public static string GetClapSoundName(NoteVariables.NoteType noteType)
    {
        switch (noteType)
        {
            case NoteVariables.NoteType.SINGLE:
                return PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_SINGLE);
            case NoteVariables.NoteType.DOUBLE:
                return PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_DOUBLE);
            case NoteVariables.NoteType.SCRATCH:
                return PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_SCRATCH);
            case NoteVariables.NoteType.FLICK:
                return PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_FLICK);
            case NoteVariables.NoteType.HOLDSTART:
                return PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_HOLD);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Writes one value to all six miss keys, NOTEMISS when enabled and CLAPOFF when not, so every
    /// note type's miss sound follows this single switch.
    /// </summary>
    public static void SetMissSoundEnable(bool enable)
    {
        if (enable)
        {
            PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_SINGLE_MISS, ResourceNameConstants.NOTEMISS);
            PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_DOUBLE_MISS, ResourceNameConstants.NOTEMISS);
            PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_FLICK_MISS, ResourceNameConstants.NOTEMISS);
            PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_SCRATCH_MISS, ResourceNameConstants.NOTEMISS);
            PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_HOLD_MISS, ResourceNameConstants.NOTEMISS);
            //フリック可か、ボーナスタップの時に流れる
            PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_MISS, ResourceNameConstants.NOTEMISS);
        }
        else
        {
            PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_SINGLE_MISS, ResourceNameConstants.CLAPOFF);
            PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_DOUBLE_MISS, ResourceNameConstants.CLAPOFF);
            PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_FLICK_MISS, ResourceNameConstants.CLAPOFF);
            PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_SCRATCH_MISS, ResourceNameConstants.CLAPOFF);
            PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_HOLD_MISS, ResourceNameConstants.CLAPOFF);
            PlayerPrefs.SetString(ResourceNameConstants.CLAP_SELECTION_KEY_MISS, ResourceNameConstants.CLAPOFF);
        }
    }

    /// <summary>
    /// Checks only the generic miss key, which relies on SetMissSoundEnable always writing all six
    /// keys together.
    /// </summary>
    public static bool IsMissSoundEnable()
    {
        return PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_MISS) == ResourceNameConstants.NOTEMISS;
    }

    /// <summary>
    /// Stored as seconds in MusicLatencySecond, with no clamping here.
    /// </summary>
    public static void SetCalibrationValue(float value)
    {
        DataManager.MusicLatencySecond = value;
    }

    public static float GetCalibrationValue()
    {
        return DataManager.MusicLatencySecond;
    }

    public static void SetHiSpeedValue(float value)
    {
        DataManager.HiSpeed = value;
    }

    /// <summary>
    /// The value argument is ignored; the stored HiSpeed is returned.
    /// </summary>
    public static float GetHiSpeedValue(float value)
    {
        return DataManager.HiSpeed;
    }

    /// <summary>
    /// Kept in PlayerPrefs under "BoostMagnification", and reads as 3 until a value has been set.
    /// </summary>
    public static int SelectedBoostMagnification
    {
        get { return PlayerPrefs.GetInt("BoostMagnification", 3); }
        set { PlayerPrefs.SetInt("BoostMagnification", value); }
    }
}
