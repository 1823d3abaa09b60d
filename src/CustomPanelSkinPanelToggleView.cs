/*
 * Builds and drives the footer toggles under the skin carousel. InitToggle must run first; it
 * creates one toggle item per skin under the toggle parent. UpdateToggle then switches on the
 * toggle at the centered skin's index, and an index outside 0 to length minus one only logs a
 * warning.
 */
using UnityEngine;

public class CustomPanelSkinPanelToggleView : MonoBehaviour
{
    #region UnityInspector
    [SerializeField]
    GameObject _toggleParent;
    [SerializeField]
    GameObject _footerToggleItem;
    #endregion

    GameObject[] _footerToggleObjects;

    public void InitToggle(int length)
    {
        _footerToggleObjects = new GameObject[length];
        for (int i = 0; i < length; i++)
        {
            _footerToggleObjects[i] = NGUITools.AddChild(_toggleParent, _footerToggleItem);
        }
    }

    public void UpdateToggle(int index)
    {
        if (index < _footerToggleObjects.Length && index >= 0)
        {
            _footerToggleObjects[index].GetComponent<UIToggle>().Set(true, true);
        }
        else
        {
            Debug.Log("<color=red>toggleのindexがおかしい可能性があります。SkinPanelとToggleの数が同じ数か確認してください");
        }
    }
}
