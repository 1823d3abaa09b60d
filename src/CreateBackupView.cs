/*
 * Backup creation form. It shows the stored user name, checks the cloud phrase, asks for
 * confirmation and sends the backup request; on success it saves the "is_backup" flag and the
 * phrase to PlayerPrefs and swaps to the created view. BackupPanelView and CreatedBackupView read
 * these saved values.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateBackupView : MonoBehaviour
{

    public UILabel m_username;
    public UIInput m_cloudPhrase;

    public GameObject m_createdContainer;

    void Start()
    {
        Setup();
    }

    void Setup()
    {
        var loginid = PlayerPrefs.GetString(NetworkConstants.USERNAME);
        m_username.text = loginid;
    }

    public void ConfirmBackupData()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);

        Debug.Log(m_username.text.Length);
        Debug.Log(m_username.text);
        // The phrase needs at least four characters and the user name must not be empty; for
        // example, "abc" is rejected and "abcd" passes.
        if (m_cloudPhrase.value.Length == 0 || m_cloudPhrase.value.Length <= 3 || m_username.text.Length == 0)
        {
			ErrorAlert(Localization.Get("LOCALAZATION_SEND_INPUT_ALL"));
			return;
        }

        // Only a device without a finished backup gets the confirmation; once the flag is 1, the
        // connection error alert is shown instead.
        if (PlayerPrefs.GetInt("is_backup", 0)!=1)
        {
            string text = Localization.Get("LOCALAZATION_SEND_ATTENCTION");
            AlertController.CreateSelectionAlert(text, CreateBackupData);
        }else
        {
            string errorText = Localization.Get("LOCALAZATION_CONNECTION_ERROR");
            AlertController.CreateConsentAlert(errorText);
        }
    }

	public void CreateBackupData()
	{
		// Without a login, no request is sent.
		if (!PlayerActivity.instance.isLogin)
		{
			Debug.Log("not logined");
			string errorText = Localization.Get("LOCALAZATION_CONNECTION_ERROR");
			AlertController.CreateConsentAlert(errorText);
			return;
		}
		var request = HttpRequestConnector.CreateBackupRequest(m_cloudPhrase.text, CompletedCreateBackup, ErrorCreateBackup);
		request.send();
	}

    public void CompletedCreateBackup(LitJson.JsonData jd)
    {
		string text = string.Empty; 
		text = Localization.Get("LOCALAZATION_SEND");	

		AlertController.CreateConsentAlert(text, ResetUpContainer, true);
		// Saved right after the alert is created, so the flag and phrase are stored whether or not
		// the alert is confirmed.
		PlayerPrefs.SetInt("is_backup", 1);
		PlayerPrefs.SetString(NetworkConstants.CLOUD_PHRASE, m_cloudPhrase.text);
    }

    public void ErrorCreateBackup(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
    {
            string text = string.Empty; 
            text = Localization.Get("LOCALAZATION_CONNECTION_ERROR");
            AlertController.CreateConsentAlert(text);
    }

    private bool ValidateInputData()
    {
        return m_cloudPhrase.text != string.Empty && m_cloudPhrase.text.Length <= 4;
    }

    private void ErrorAlert(string text)
    {
        AlertController.CreateConsentAlert(text);
    }

    private void ResetUpContainer()
    {
        m_createdContainer.gameObject.SetActive(true);
        // Swaps this form for the created container.
        gameObject.SetActive(false);
    }

}
