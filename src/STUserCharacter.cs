using UnityEngine;

/// <summary>
/// 所持キャラクターのクラス
/// </summary>
public class STUserCharacter
{
    private int _id;            // ユーザーのID
    private int _characterId;   // キャラクターのId
    private int _level;         // レベル
    private int _exp;           // 経験値
    /// <summary>
    /// Not set by the constructor, so it stays 0 until assigned.
    /// </summary>
    private int _currentSkinId; // 現在使用しているスキンのId

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ユーザーID</param>
    /// <param name="characterId">キャラクターId</param>
    /// <param name="level">レベル</param>
    /// <param name="exp">経験値</param>
    public STUserCharacter(int id, int characterId, int level, int exp)
    {
        _id = id;
        _characterId = characterId;
        _level = level;
        _exp = exp;
    }

    /*プロパティ*/
    /// <summary>
    /// ユーザーId
    /// </summary>
    public int id
    {
        get { return _id; }
    }

    /// <summary>
    /// キャラクターId
    /// </summary>
    public int characterId
    {
        get { return _characterId; }
    }

    /// <summary>
    /// レベル
    /// </summary>
    public int level
    {
        get { return _level; }
        set { _level = value; }
    }

    /// <summary>
    /// 経験値
    /// </summary>
    public int exp
    {
        get { return _exp; }
        set { _exp = value; }
    }

    /// <summary>
    /// 使用中スキンId
    /// </summary>
    public int currentSkinId
    {
        get { return _currentSkinId; }
        set { _currentSkinId = value; }
    }

    /// <summary>
    /// 総合力を取得
    /// </summary>
    /// <returns></returns>
    public int GetTotalPower()
    {
        return STModelManager<STCharacterMaster>.instance.FindCharacterById(characterId).GetTotalPower(level);
    }

    /// <summary>
    /// パラメーターのリストを取得
    /// </summary>
    /// <returns></returns>
    public STCharacterParameter GetCharacterParameter()
    {
        return STModelManager<STCharacterMaster>.instance.FindCharacterById(characterId).GetCharacterParameter(level);
    }

    /// <summary>
    /// 最大経験値を取得
    /// </summary>
    /// <returns></returns>
    public int GetMaxExp()
    {
        return STModelManager<STCharacterMaster>.instance.FindCharacterById(characterId).GetMaxExp(level);
    }
}
