/*
 * Shows the user name and cloud phrase that the backup flow saved in PlayerPrefs, and falls back
 * to fixed placeholder strings when a key is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatedBackupView : MonoBehaviour
{

    public UILabel m_cloudPhrase;

    public UILabel m_username;

    void Start()
    {
        Setup();
    }

    void Setup()
    {
        var userid = PlayerPrefs.GetString(NetworkConstants.USERNAME, "0000000");
        m_username.text = userid;

        var cloudPhrase = PlayerPrefs.GetString(NetworkConstants.CLOUD_PHRASE, "password");
        m_cloudPhrase.text = cloudPhrase;
    }
}
