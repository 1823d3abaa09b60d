/*
 * Holds the shared parts of the customize panel: the skin-name label, the parents of the
 * color-scheme and hold-effect toggles, and the preview views found under the skin panels.
 * SetupMainView collects those views once, and the Call methods then pass a new setting on to each
 * of them. The Update methods show the current skin's name and show or hide each toggle group.
 */
using UnityEngine;

public class CustomPanelMainView : MonoBehaviour
{
    #region UnityInspector
	[SerializeField]
	UILabel _skinNameLabel;
    [SerializeField]
    GameObject _colorSchemeToggleParent;
    [SerializeField]
    GameObject _holdEffectToggleParent;
    #endregion
    private ColorSchemeMainView[] _skinColorSchemeArray;
    private CustomHoldGuidMainView[] _skinHoldEffectArray;

    /// <summary>
    /// Must run after the skin panels exist and before any Call method, since the Call methods loop
    /// over the arrays gathered here.
    /// </summary>
    public void SetupMainView(GameObject noteSkinPanelsParent)
    {
        SetColorSchemeMainViewArray(noteSkinPanelsParent);
        SetHoldEffectMainViewArray(noteSkinPanelsParent);
    }

    void SetColorSchemeMainViewArray(GameObject noteSkinPanelsParent)
    {
        // GetComponentsInChildren without an includeInactive argument skips inactive objects, and
        // any view added after this call is not picked up.
        _skinColorSchemeArray = noteSkinPanelsParent.GetComponentsInChildren<ColorSchemeMainView>();
    }

    public void CallUpdateNoteSkinColor(bool noteColorSchemeOn)
    {
        for (int i = 0; i < _skinColorSchemeArray.Length; i++)
        {
            _skinColorSchemeArray[i].OnUpdateColorSchemeMainView(noteColorSchemeOn);
        }
    }

    void SetHoldEffectMainViewArray(GameObject noteSkinPanelsParent)
    {
        _skinHoldEffectArray = noteSkinPanelsParent.GetComponentsInChildren<CustomHoldGuidMainView>();
    }

    public void CallUpdateHoldEffectActive(bool holdEffectOn)
    {
        for (int i = 0; i < _skinHoldEffectArray.Length; i++)
        {
            _skinHoldEffectArray[i].OnUpdateHoldEffectView(holdEffectOn);
        }
    }

    public void UpdateSkinNameLabel(string name)
    {
        _skinNameLabel.text = name;
    }

    /// <summary>
    /// Hides the whole color-scheme toggle group for skins that have no color scheme.
    /// </summary>
    public void UpdateColorSchemeToggle(bool isActive)
    {
        _colorSchemeToggleParent.SetActive(isActive);
    }

    public void UpdateHoldEffectToggle(bool isActive)
    {
        _holdEffectToggleParent.SetActive(isActive);
    }
}
