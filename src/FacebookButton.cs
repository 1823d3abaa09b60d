/*
 * Click handler for a result scene button: plays the push sound, starts a Facebook share, then
 * logs the click to analytics.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour
{
    public void OnClickFacebookButtonCallBack()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        FacebookManager.ShareFacebook();

		DataUtility.GoogleAnalyticsLogEvent (SceneNameConstants.RESULT_SCENE, "OnClickButton", "Facebook", 1);

    }
}
