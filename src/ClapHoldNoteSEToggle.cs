/// <summary>
/// Lets the player pick the hold-note clap sound. On start the toggle begins selected when SE_Name
/// equals the saved hold choice, which defaults to "se_longtap_holdnote". Its callback restarts the
/// clap preview, saves SE_Name, refreshes the hold miss entry, and stores CLAPOFF under the
/// hold-off key when clap-off was picked or HOLDLONGOFF otherwise. One second later Invoke stops
/// the preview by calling Stop through its string name, so renaming Stop would leave the preview
/// playing.
/// </summary>
public class ClapHoldNoteSEToggle : ClapBaseSEToggle
{
	// Use this for initialization
	void Start ()
	{
		if (SE_Name == UnityEngine.PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_HOLD, "se_longtap_holdnote")) {
			GetComponent<UIToggle> ().startsActive = true;
		} else {
			GetComponent<UIToggle> ().startsActive = false;
		}
	}

	public void ClapSingleNoteSEToggleCallBack ()
	{
		MusicPlayer.Instance.StopClap ();
		MusicPlayer.Instance.PlayClap (SE_Name, DataManager.ClapSoundVolume);

		UnityEngine.PlayerPrefs.SetString (ResourceNameConstants.CLAP_SELECTION_KEY_HOLD, SE_Name);
		SetClapMissSe (ResourceNameConstants.CLAP_SELECTION_KEY_HOLD_MISS);
		if (SE_Name == ResourceNameConstants.CLAPOFF) {
			UnityEngine.PlayerPrefs.SetString (ResourceNameConstants.CLAP_SELECTION_KEY_HOLDOFF, ResourceNameConstants.CLAPOFF);
		} else {
			UnityEngine.PlayerPrefs.SetString (ResourceNameConstants.CLAP_SELECTION_KEY_HOLDOFF, ResourceNameConstants.HOLDLONGOFF);
		}

		Invoke ("Stop", 1.0f);
	}

	void Stop ()
	{
		MusicPlayer.Instance.StopClap ();
	}
}
