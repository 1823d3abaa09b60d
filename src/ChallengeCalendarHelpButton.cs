/*
 * Plays the button sound and shows the localized calendar help text in a consent alert; helperText
 * looks the text up again on every read.
 */
using UnityEngine;

public class ChallengeCalendarHelpButton : MonoBehaviour {
    public string helperText
    {
        get { return Localization.Get("LOCALIZATION_CHALLENGE_CALENDAR_HELP"); }
    }

    public void OnClickHelpButtonCallBack()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        AlertController.CreateConsentAlert(helperText);
    }
}
