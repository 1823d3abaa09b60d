/*
 * Shows a localized two-choice alert when the banner is clicked. One choice centers the Normal
 * list on the music whose id is the integer value of _collaborationMusic. The other opens the
 * Android URL from CollaborationLanotaConstants.
 */
using UnityEngine;

public class URLBannerButton : MonoBehaviour
{
    [SerializeField]
    CollaborationMusic _collaborationMusic = CollaborationMusic.Lanota_1;

    public void OnClickUrlBannerButton() {
        Debug.Log("OnClickUrlBannerButton");
        CreateWhichPlayAlert();
    }

    void CreateWhichPlayAlert(){
        // PlayCollaborationMusic is passed before PlayLanota, so the order of these two callbacks
        // follows the alert's parameter order.
        AlertController.CreateWhichPlayAlert (Localization.Get ("LOCALIZATION_COLLABORATION_BANNER_HEADER_LANOTA"),Localization.Get ("LOCALIZATION_COLLABORATION_BANNER_BODY_LANOTA"), PlayCollaborationMusic, PlayLanota);
    }

    void PlayLanota(){
        Application.OpenURL(CollaborationLanotaConstants.URL_ANDROID);
    }

    void PlayCollaborationMusic(){
        ListSceneManager.s_instance.CenterOnMusicWithMusicId(DataManager.ListType.Normal,(int)_collaborationMusic);
    }
}
