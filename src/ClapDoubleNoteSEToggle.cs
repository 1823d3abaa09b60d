/*
 * Double-note clap toggle. It starts checked when its sound name matches the saved double-note
 * choice, or the default sound when nothing is saved; selecting it plays and saves the sound and
 * its miss setting under the double-note keys.
 */
using UnityEngine;

public class ClapDoubleNoteSEToggle : ClapBaseSEToggle
{
    void Start()
    {
		if (SE_Name == PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_DOUBLE, "se_tap_perfect_note_01"))
        {
            GetComponent<UIToggle>().startsActive = true;
        }
        else
        {
            GetComponent<UIToggle>().startsActive = false;
        }
    }

    public void ClapSingleNoteSEToggleCallBack()
    {
        ClapSEToggleCallBack(ResourceNameConstants.CLAP_SELECTION_KEY_DOUBLE);
        SetClapMissSe(ResourceNameConstants.CLAP_SELECTION_KEY_DOUBLE_MISS);
    }

}
