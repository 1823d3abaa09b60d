/*
 * Sends a restore request with the user ID and phrase shown in its labels. On success it reads the
 * status, maps the whole response onto a BackupScoreModel and, for status 200, saves the returned
 * user name and password and logs each backed-up score's fields. Errors are only logged.
 */
using UnityEngine;
using LitJson;

public class GameDataRestoreController : MonoBehaviour
{
    public UILabel m_cloudPhraseLabel;
    public UILabel m_userIDLabel;

    void Start()
    {
        Debug.Log(PlayerPrefs.GetString(NetworkConstants.USERNAME, "username"));
    }

    public void RestoreBackupData()
    {
        var request = HttpRequestConnector.RestoreBackupDataRequest(m_userIDLabel.text, m_cloudPhraseLabel.text, CompletedBackupData, ErrorBackupData);
        request.send();
    }

    public void CompletedBackupData(JsonData jd)
    { 
        var status = (int)jd["status"];

        // Converts the JsonData back to text so that JsonMapper can map it onto the typed model.
        var backupData = JsonMapper.ToObject<BackupScoreModel>(JsonMapper.ToJson(jd));

        ResaveUserInfomation(status, backupData);

    }

    public void ErrorBackupData(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
    {
        Debug.Log("クライアントエラーもしくはサーバーエラーです。");
    }

    private void ResaveUserInfomation(int status, BackupScoreModel backupData)
    {
        // Any other status leaves the stored credentials unchanged.
        if (status == 200)
        {
            PlayerPrefs.SetString(NetworkConstants.USERNAME, backupData.username);
            PlayerPrefs.SetString(NetworkConstants.PASSWORD, backupData.password);

            foreach (BackupScore score in backupData.backupScores)
            {
                var rank = score.rank;
                var score_id = score.score_id;
                var high_score = score.high_score;
                var is_fullcombo = score.is_fullcombo;
				Debug.Log(rank);
				Debug.Log(score_id);
				Debug.Log(high_score);
				Debug.Log(is_fullcombo);
            }
        }
    }
}
