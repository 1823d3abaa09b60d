using UnityEngine;

/// <summary>
/// 所持キャラクタースキン
/// </summary>
public class STUserCharacterSkin
{
    /// <summary>
    /// Links a user id to one owned skin id; both are read-only.
    /// </summary>
    private int _id;                    // ユーザーのID
    private int _characterSkinId;         // キャラクタースキンのId

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ユーザーId</param>
    /// <param name="characterSkinId">キャラクタースキンId</param>
    public STUserCharacterSkin(int id, int characterSkinId)
    {
        _id = id;
        _characterSkinId = characterSkinId;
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
    /// キャラクターSkinId
    /// </summary>
    public int characterSkinId
    {
        get { return _characterSkinId; }
    }
}
