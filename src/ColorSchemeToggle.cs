/*
 * Radio-style toggle for the note color scheme; each instance holds the value it stands for in
 * m_colorSchemeOn. It starts active when that value matches the saved
 * DataManager.IsNoteColorChangeFlag. Its click saves the value and asks the CustomPanelMainView on
 * the same panel to animate every skin preview to the new colors.
 */
using UnityEngine;

public class ColorSchemeToggle : MonoBehaviour
{
    #region UnityInspector
    [SerializeField]
    bool m_colorSchemeOn;
    #endregion
	// Use this for initialization
	void Start ()
    {
        if (DataManager.IsNoteColorChangeFlag == m_colorSchemeOn)
        {
            GetComponent<UIToggle>().startsActive = true;
        }
        else
        {
            GetComponent<UIToggle>().startsActive = false;
        }
	}

    public void OnClickColorSchemeToggel()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
		// The logged flag is read before the assignment below, so the event records the setting as
		// it was before this click.
		DataUtility.GoogleAnalyticsLogEvent (SceneNameConstants.LIST_SCENE, "OnClickToggle", "Enable = " + DataManager.IsNoteColorChangeFlag, 1);
        DataManager.IsNoteColorChangeFlag = m_colorSchemeOn;
        // UIPanel.Find walks up from this toggle to its enclosing panel, which must carry a
        // CustomPanelMainView.
        var customPanelMain = UIPanel.Find(this.transform).GetComponent<CustomPanelMainView>();
        customPanelMain.CallUpdateNoteSkinColor(m_colorSchemeOn);
    }
}
