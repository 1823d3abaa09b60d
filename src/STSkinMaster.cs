/*
 * Keeps character skin records in a map keyed by each skin's id, with clear, register and
 * find-by-id methods that wrap the STModelManager helpers. characterSkinDict returns the map
 * itself, not a copy, so changes made through it affect later lookups.
 */
using System.Collections.Generic;
using UnityEngine;

public class STSkinMaster : STModelManager<STSkinMaster>
{
    private Dictionary<int, STCharacterSkin> _characterSkinDict = new Dictionary<int, STCharacterSkin>();

    #region Property

    /// <summary>
    /// スキンDictionaryのゲッター
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, STCharacterSkin> characterSkinDict { get { return _characterSkinDict; } }

    #endregion

    #region Public Method

    /// <summary>
    /// CharacterSkinのデータをクリア
    /// </summary>
    public void ClearCharacterSkinData()
    {
        _characterSkinDict.Clear();
    }

    /// <summary>
    /// CharacterSkinを登録する
    /// </summary>
    /// <param name="characterSkin">登録するCharacterSkin</param>
    /// <param name="isOverride"> 上書き有無</param>
    /// <returns>結果</returns>
    public bool RegisterCharacterSkin(STCharacterSkin characterSkin, bool isOverride)
    {
        // The key comes from characterSkin.id, so a null argument throws before Register runs.
        return Register(_characterSkinDict, characterSkin.id, characterSkin, isOverride);
    }

    /// <summary>
    /// CharacterSkinのIDによるCharacterSkin情報取得
    /// </summary>
    /// <param name="characterSkinId"> CharacterSkinのId</param>
    /// <returns>対象KeyのCharacterSkin</returns>
    public STCharacterSkin FindCharacterSkinById(int characterSkinId)
    {
        return FindByKey(_characterSkinDict, characterSkinId);
    }

    #endregion
}
