/*
 * Tags a skin panel with its note-skin type; GetSkinData looks up the entry in
 * NoteSkinData.s_skinDic by the enum member's name, so the dictionary keys must match those names.
 */
using UnityEngine;

public class CustomPanelItem : MonoBehaviour
{
    #region UnityInspector
    public DataManager.NoteSkinType _noteSkinType;
    #endregion

    public NoteSkinData.SkinData GetSkinData()
    {
        return NoteSkinData.s_skinDic[_noteSkinType.ToString()];
    }
}
