/*
 * Flick-note clap toggle. It starts checked when its sound name matches the saved flick choice, or
 * the default flick sound when nothing is saved; selecting it plays and saves the sound and its
 * miss setting under the flick keys.
 */
using UnityEngine;

public class ClapFlickNoteSEToggle : ClapBaseSEToggle
{
    void Start()
    {
        if (SE_Name == PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_FLICK, "se_tap_perfect_flicknote_01"))
        {
            GetComponent<UIToggle>().startsActive = true;
        }
        else
        {
            GetComponent<UIToggle>().startsActive = false;
        }
    }

    public void ClapFlickNoteSEToggleCallBack()
    {
        ClapSEToggleCallBack(ResourceNameConstants.CLAP_SELECTION_KEY_FLICK);
        SetClapMissSe(ResourceNameConstants.CLAP_SELECTION_KEY_FLICK_MISS);
    }
}
