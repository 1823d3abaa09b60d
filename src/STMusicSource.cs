/*
 * Defines the chart model. STScore holds a chart's song id, difficulty, level and recommended
 * power, and converts difficulty between the enum and short codes. STRegularScore builds the
 * chart's JSON file name from the song id padded to three digits plus the difficulty code. The
 * difficulty string is parsed once in the constructor and stored as the enum.
 */
using UnityEngine;

/// <summary>
/// 通常譜面
/// </summary>
[System.Serializable]
public class STRegularScore : STScore
{
    public STRegularScore(int id,
        int music, string difficulty, int level, int recommendPower) 
        : base(id, music, difficulty, level, recommendPower)
    {
    }

    public override string GetScoreJsonFileName()
    {
        string fileName = string.Empty;
        // Pads the song id to at least three digits. For Normal, song 7 gives STE_007_N.json and
        // 42 gives STE_042_N.json; ids of three or more digits are used as is, as in
        // STE_123_N.json.
        switch (GetDigit())
        {
            case 1:
                fileName = "STE_" + "00" + music + "_" + GetDifficultyChar(difficulty) + ".json";
                break;
            case 2:
                fileName = "STE_" + "0" + music + "_" + GetDifficultyChar(difficulty) + ".json";
                break;
            default:
                fileName = "STE_" + music + "_" + GetDifficultyChar(difficulty) + ".json";
                break;
        }

        return fileName;
    }

    /// <summary>
    /// 曲Idの桁数を返す
    /// </summary>
    /// <returns></returns>
    private int GetDigit()
    {
        // Counts decimal digits through log10: 7 gives 0.85, floored to 0, plus 1 is 1; 42 gives
        // 2; 123 gives 3. Zero is special-cased because log10 of 0 is negative infinity.
        return (music != 0) ? (int)Mathf.Log10(music) + 1 : 1;
    }
}

/// <summary>
/// スコアのスーパークラス
/// </summary>
[System.Serializable]
public abstract class STScore : STCategorizedModel
{
    [SerializeField]
    protected int _music;
    [SerializeField]
    protected Difficulty _difficulty = Difficulty.NORMAL;
    [SerializeField]
    protected int _level;
    /// <summary>
    /// This field has no SerializeField, unlike the others here, so Unity's serializer skips it.
    /// </summary>
    private int _recommendPower;

    public const string DIFFICULTY_EASY = "E";              // Easy
    public const string DIFFICULTY_NOMAL = "N";             // Normal
    public const string DIFFICULTY_HARD = "H";              // Hard
    public const string DIFFICULTY_EXTRA_HARD = "EH";       // Extra Hard
    public const string DIFFICULTY_SPECIAL = "SP";          // Special

    public STScore(int id, int music, string difficulty, int level, int recommendPower)
        : base(id)
    {
        _music = music;
        // An unrecognized code such as "X" becomes Difficulty.EASY, so a bad column is not
        // rejected.
        _difficulty = GetDifficultyType(difficulty);
        _level = level;
        _recommendPower = recommendPower;
    }

    public abstract string GetScoreJsonFileName();

    public int music
    {
        get { return _music; }
    }

    public Difficulty difficulty
    {
        get { return _difficulty; }
    }

    public int level
    {
        get { return _level; }
    }

    public int recommendPower
    {
        get { return _recommendPower; }
    }

    /// <summary>
    /// 難易度を表すCharを取得
    /// </summary>
    /// <returns></returns>
    public string GetDifficultyChar()
    {
        return GetDifficultyChar(_difficulty);
    }

    public static string GetDifficultyChar(Difficulty difficulty)
    {
        // Starts from the Easy code, so a Difficulty value not listed in the switch also yields
        // "E".
        string str = DIFFICULTY_EASY;

        switch (difficulty)
        {
            case Difficulty.EASY:
                str = DIFFICULTY_EASY;
                break;
            case Difficulty.NORMAL:
                str = DIFFICULTY_NOMAL;
                break;
            case Difficulty.HARD:
                str = DIFFICULTY_HARD;
                break;
            case Difficulty.SPECIAL:
                str = DIFFICULTY_SPECIAL;
                break;
            case Difficulty.EXTRA_HARD:
                str = DIFFICULTY_EXTRA_HARD;
                break;
        }

        return str;
    }

    /// <summary>
    /// 難易度文字から難易度を取得
    /// </summary>
    /// <param name="difficulty"></param>
    /// <returns></returns>
    public static Difficulty GetDifficultyType(string difficulty)
    {
        // Codes must match exactly, including case; any other string leaves the EASY default.
        Difficulty diff = Difficulty.EASY;

        switch (difficulty)
        {
            case DIFFICULTY_EASY:
                diff = Difficulty.EASY;
                break;
            case DIFFICULTY_NOMAL:
                diff = Difficulty.NORMAL;
                break;
            case DIFFICULTY_HARD:
                diff = Difficulty.HARD;
                break;
            case DIFFICULTY_SPECIAL:
                diff = Difficulty.SPECIAL;
                break;
            case DIFFICULTY_EXTRA_HARD:
                diff = Difficulty.EXTRA_HARD;
                break;
        }

        return diff;
    }


    /// <summary>
    /// 難易度名を返す
    /// </summary>
    public string GetDifficultyString()
    {
        // Unlike GetDifficultyChar, an unlisted difficulty yields an empty string here.
        string diffStr = string.Empty;
        switch(_difficulty)
        {
            case Difficulty.EASY:
                diffStr = "Easy";
                break;
            case Difficulty.NORMAL:
                diffStr = "Normal";
                break;
            case Difficulty.HARD:
                diffStr = "Hard";
                break;
            case Difficulty.SPECIAL:
                diffStr = "Special";
                break;
            case Difficulty.EXTRA_HARD:
                diffStr = "ExtraHard";
                break;
            default:
                diffStr = string.Empty;
                break;
        }

        return diffStr;
    }

    /// <summary>
    /// Specialスコアを持つ曲の数を取得
    /// </summary>
    /// <returns></returns>
    public static int GetSpecialScoreCount()
    {
        int num = 0;
        // Walks every song in the music master and counts those whose regular chart dictionary has
        // key 3, logging each match. Event charts are not counted.
        foreach(STMusic music in STModelManager<STMusicMaster>.instance.musicList.Values)
        {
            if (music.scoreList.ContainsKey(3))
            {
                Debug.Log(music.name + " はSpecial譜面あり");
                num++;
            }
        }

        return num;
    }
}
