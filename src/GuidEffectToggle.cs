/*
 * Radio-style toggle for the guide effect. It starts active when m_guidEffectOn equals the saved
 * DataManager.IsGuidEffectActive, and a click plays the button sound and saves that value.
 */
using UnityEngine;

public class GuidEffectToggle : MonoBehaviour
{
    #region UnityInspector
    [SerializeField]
    bool m_guidEffectOn;
    #endregion
	// Use this for initialization
	void Start ()
    {
        if (DataManager.IsGuidEffectActive == m_guidEffectOn)
        {
            GetComponent<UIToggle>().startsActive = true;
        }
        else
        {
            GetComponent<UIToggle>().startsActive = false;

        }
	}

    public void OnClickGuidEffectToggel()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        // Only the saved flag changes here; unlike the hold-effect and color-scheme toggles, no
        // preview gets refreshed.
        DataManager.IsGuidEffectActive = m_guidEffectOn;
    }
}
