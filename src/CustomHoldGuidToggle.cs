/*
 * Radio-style toggle for the hold effect. It starts active when m_holdEffectOn equals the saved
 * DataManager.IsHoldEffectActive. Its click saves that value and has the CustomPanelMainView on
 * its panel fade every hold preview to match.
 */
using UnityEngine;

public class CustomHoldGuidToggle : MonoBehaviour
{
    #region UnityInspector
    [SerializeField]
    bool m_holdEffectOn;
    #endregion

    void Start()
    {
        if (DataManager.IsHoldEffectActive == m_holdEffectOn)
        {
            GetComponent<UIToggle>().startsActive = true;
        }
        else
        {
            GetComponent<UIToggle>().startsActive = false;
        }
    }

    public void OnClickHoldEffectToggel()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        DataManager.IsHoldEffectActive = m_holdEffectOn;
        var customPanelMain = UIPanel.Find(this.transform).GetComponent<CustomPanelMainView>();
        customPanelMain.CallUpdateHoldEffectActive(m_holdEffectOn);
    }
}
