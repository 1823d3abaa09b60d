/*
 * Lets the player pick the miss sound. The toggle begins selected when SE_Name equals the saved
 * miss choice, which defaults to "se_tap_miss_note". Its callback saves the choice through the
 * base ClapSEToggleCallBack and then passes each of the five per-note miss keys to SetClapMissSe.
 */
using UnityEngine;

public class ClapMissSoundSEToggle : ClapBaseSEToggle
{
	// Use this for initialization
	void Start ()
	{
		if (SE_Name == UnityEngine.PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_MISS, "se_tap_miss_note")) {
			GetComponent<UIToggle> ().startsActive = true;
		} else {
			GetComponent<UIToggle> ().startsActive = false;
		}
	}

	public void ClapMissSoundSEToggleCallBack ()
	{
		ClapSEToggleCallBack (ResourceNameConstants.CLAP_SELECTION_KEY_MISS);

		SetClapMissSe (ResourceNameConstants.CLAP_SELECTION_KEY_SINGLE_MISS);
		SetClapMissSe (ResourceNameConstants.CLAP_SELECTION_KEY_DOUBLE_MISS);
		SetClapMissSe (ResourceNameConstants.CLAP_SELECTION_KEY_FLICK_MISS);
		SetClapMissSe (ResourceNameConstants.CLAP_SELECTION_KEY_SCRATCH_MISS);
		SetClapMissSe (ResourceNameConstants.CLAP_SELECTION_KEY_HOLD_MISS);
	}
}
