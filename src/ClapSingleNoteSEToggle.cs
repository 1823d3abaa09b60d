/// <summary>
/// Lets the player pick the single-note clap sound. The toggle begins selected when SE_Name matches
/// the saved single choice, which defaults to "se_tap_perfect_note_01". Its callback saves the
/// choice through the base class and updates the single miss entry.
/// </summary>
public class ClapSingleNoteSEToggle : ClapBaseSEToggle
{
	// Use this for initialization
	void Start ()
	{
		if (SE_Name == UnityEngine.PlayerPrefs.GetString(ResourceNameConstants.CLAP_SELECTION_KEY_SINGLE, "se_tap_perfect_note_01")) {
			GetComponent<UIToggle> ().startsActive = true;
		} else {
			GetComponent<UIToggle> ().startsActive = false;
		}
	}

	public void ClapSingleNoteSEToggleCallBack ()
	{
		ClapSEToggleCallBack (ResourceNameConstants.CLAP_SELECTION_KEY_SINGLE);
		SetClapMissSe (ResourceNameConstants.CLAP_SELECTION_KEY_SINGLE_MISS);
	}
}
