/*
 * Holds the shared logic for clap sound toggles. It plays the toggle's sound at the saved clap
 * volume and stores its name under a key, and it stores the miss sound as off when this toggle is
 * the off option, otherwise as the note-miss sound.
 */
using UnityEngine;

public class ClapBaseSEToggle : MonoBehaviour
{
    [SerializeField]
    protected string SE_Name = string.Empty;

    protected void ClapSEToggleCallBack(string key)
    {
        MusicPlayer.Instance.PlayClap(SE_Name, DataManager.ClapSoundVolume);
        PlayerPrefs.SetString(key, SE_Name);
    }

    protected void SetClapMissSe(string key)
    {
        if (SE_Name == ResourceNameConstants.CLAPOFF)
        {
            PlayerPrefs.SetString(key, ResourceNameConstants.CLAPOFF);
        }
        else
        {
            PlayerPrefs.SetString(key, ResourceNameConstants.NOTEMISS);
        }
    }
}
