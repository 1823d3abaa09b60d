/*
 * Maps the user's characters by characterId and resolves the current one through
 * STPlayer.instance.playerData.currentCharacterId. The current-character and level lookups return
 * null or 0 when the player data or the character is missing. The skin getter and setter, by
 * contrast, use the found character directly, so they need a registered id.
 */
using System.Collections.Generic;

public class STCharacterManager : STModelManager<STCharacterManager>
{
    private Dictionary<int , STUserCharacter> _characterMap = new Dictionary<int , STUserCharacter>();
    public STCharacterManager()
    {
    }

    public Dictionary<int , STUserCharacter> characterMap
    {
        get
        {
            return _characterMap;
        }
    }

    /// <summary>
    /// Keyed by characterId, and always passes true as the override flag.
    /// </summary>
    public bool RegisterCharacter(STUserCharacter character)
    {
        return Register(_characterMap, character.characterId, character, true);
    }

    public STUserCharacter GetCurrentUserCharacter()
    {
        STPlayerData playerData = STPlayer.instance.playerData;
        if (playerData == null)
        {
            return null;
        }
        int characterId = playerData.currentCharacterId;
        return FindUserCharacter(characterId);
    }

    /// <summary>
    /// Returns null whenever GetCurrentUserCharacter does, meaning the player data or the current
    /// character is missing.
    /// </summary>
    public STCharacterParameter GetCurrentCharacterParameter()
    {
        STUserCharacter userCharacter = GetCurrentUserCharacter();
        if (userCharacter == null)
        {
            return null;
        }
        return userCharacter.GetCharacterParameter();
    }

    /// <summary>
    /// Returns 0 when no character with that id is registered.
    /// </summary>
    public int GetCharacterLevel(int characterId)
    {
        STUserCharacter userCharacter = FindUserCharacter(characterId);
        if (userCharacter == null)
        {
            return 0;
        }
        return userCharacter.level;
    }

    public STUserCharacter FindUserCharacter(int characterId)
    {
        return FindByKey(_characterMap, characterId, null);
    }

    public void SetCharacterCurrentSkin(int characterId,int skinId)
    {
        UnityEngine.Debug.Log("SetCharacterCurrentSkin : " + skinId);
        STUserCharacter userCharacter = FindUserCharacter(characterId);
        userCharacter.currentSkinId = skinId;
    }
    public int GetCharacterCurrentSkin(int characterId)
    {
        STUserCharacter userCharacter = FindUserCharacter(characterId);
        UnityEngine.Debug.Log("GetCharacterCurrentSkin : " + userCharacter.currentSkinId);
        return userCharacter.currentSkinId;
    }
}
