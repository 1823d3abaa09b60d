/*
 * Plays the button sound and shows the localized daily challenge help in a consent alert;
 * helperText looks the text up again on every read.
 */
using UnityEngine;

public class ChallengeDayHelpButton : MonoBehaviour
{
    public string helperText
    {
        get { return Localization.Get("LOCALIZATION_CHALLENGE_DAILY_HELP"); }
    }

    public void OnClickHelpButtonCallBack()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        AlertController.CreateConsentAlert(helperText);
    }
}
