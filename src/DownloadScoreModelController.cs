/*
 * Fetches the server's list of score files, downloads every listed score on a background thread
 * and, once all are counted as finished, saves the score version and reports it back to the
 * server. RequestScoreFiles stores the version and sends the list request. Its success handler
 * resets the shared static counters and flags, starts the download thread and starts a coroutine
 * that polls m_isFinishThread on the main thread. The download thread never sets that flag itself:
 * completion comes only from FinishDownloadOneFile being called once per finished file.
 * DownloadLocalFiles is a separate path that copies bundled database files into persistent storage
 * instead of downloading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using LitJson;
using System.Threading;
using System.IO;
using BestHTTP;

public class DownloadScoreModelController : MonoBehaviour
{
    public static bool s_isDownLoading = false;

    //ダウンロードしてくる曲のリストのバージョン
    private static float scoreVersion = 0F;

    //リクエスト数
    private static int _downloadAmountCount = 0;
    //完了したダウンロード
    private static int _finishDownloadCount = 0;

    //エラーが起こった際の処理を一回だけ実行する
    private static bool _didErrorOperation=false;

    /// <summary>
    /// PlayerPrefs keys under which the music id and difficulty of the last listed score are kept.
    /// </summary>
    public static readonly string LASTDATAID = "score_json_file_musicid";
    public static readonly string LASTDATADIFF = "score_json_file_diff";


    public static bool didErrorOperation
    {
        get { return _didErrorOperation; }
        set { _didErrorOperation = value; }
    }

    //--------------------------RequestScoreFiles-------------------------
    public void RequestScoreFiles(float serverScoreVersion = 0F)
    {
        Debug.Log("pass here RequestScoreFiles");
        scoreVersion = serverScoreVersion;

        CLHttpRequest request = HttpRequestConnector.ScoreFilesRequest(
            RequestScoreFilesSuccess,
            RequestScoreFilesError
        );
        request.send();
    }

    /// <summary>
    /// Serializes the LitJson tree back to text and maps it onto MusicList, so field names in
    /// MusicData and ServerScoreData must match the JSON keys.
    /// </summary>
    private void RequestScoreFilesSuccess(JsonData jd)
    {
        //スレッド用変数取り出し
        string jsondata = JsonMapper.ToJson(jd);
        MusicList music_data = JsonMapper.ToObject<MusicList>(jsondata);
        //最後のダウンロードファイルを保存しておく
        if (music_data.music_list.Count > 0)
        {
            // Records the last music entry and the difficulty of that entry's last score,
            // overwriting any value saved by an earlier run.
            MusicData lastMusic = music_data.music_list[music_data.music_list.Count - 1];
            PlayerPrefs.SetInt(DownloadScoreModelController.LASTDATAID, lastMusic.music);
            PlayerPrefs.SetString(DownloadScoreModelController.LASTDATADIFF, lastMusic.score[lastMusic.score.Count - 1].difficulty);
        }


        // Cleared on every new list so a failure in this run can trigger the one-time error
        // handling again.
        _didErrorOperation = false;
        //ダウンロードする総数を取得
        _downloadAmountCount = 0;
        // Counts scores rather than songs: two songs with 3 and 2 difficulties give a total of 5.
        foreach (MusicData music in music_data.music_list)
        {
            _downloadAmountCount += music.score.Count;
        }
        _finishDownloadCount = 0;
        // With nothing to download the run counts as finished at once, so the coroutine does not
        // wait for calls that will never come.
        m_isFinishThread = _downloadAmountCount == 0;
        is_error_occured = false;

        // Downloads run one after another on this thread so the main thread stays responsive; the
        // lambda captures music_data, not the shared fields.
        m_thread = new Thread(() =>
        {
            foreach (MusicData music in music_data.music_list)
            {
                int music_id = music.music;

                foreach (ServerScoreData scoreData in music.score)
                {
                    string lr_difficulty = scoreData.difficulty;

                    ScoreJsonFile scoreJsonFile = new ScoreJsonFile(scoreData.common_score_id, music_id, lr_difficulty, scoreData.score_file, NetworkConstants.folderPath);
                    scoreJsonFile.Download();
                }
            }

            // Drops the thread reference once every Download call has returned.
            m_thread = null;
            return;

        });
        m_thread.Start();

        // Started right after the thread so polling begins while downloads are still running.
        InstantiateObjects();

    }

    /// <summary>
    /// Shows a consent alert; accepting it falls back to GetUserNullDatas so startup can go on
    /// without the score list.
    /// </summary>
    private void RequestScoreFilesError(HTTPRequest request, HTTPResponse response)
    {
        AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_CONNECTION_ERROR") + Localization.Get("LOCALAZATION_MAINTENANCE_PLAY_BUTTON_TEXT"), delegate() {
            //フリーズ防止
            SetUpUserController.GetInstance().GetUserNullDatas();
        }, true);
    }





    //--------------------------Instantate-------------------------
    #region Instantate
    public void InstantiateObjects()
    {
        StartCoroutine(InstantiateObjectsInternal());
    }

    /// <summary>
    /// Checks the finish flag every 0.01 seconds and stops after the first time it is true,
    /// whatever branch runs.
    /// </summary>
    IEnumerator InstantiateObjectsInternal()
    {

        while (true)
        {
            if (m_isFinishThread)
            {
                if (is_error_occured)
                {
                    // When the first-download flag is not 1, user data is requested, at most once
                    // per run because of didErrorOperation; when it is 1, the list scene is loaded
                    // with a 1 second fade.
                    if (PlayerPrefs.GetInt(NetworkConstants.IS_FIRST_DOWNLOAD, 0) != 1)
                    {
                        if (!DownloadScoreModelController.didErrorOperation)
                        {
                            didErrorOperation = true; //一回だけしかエラーの処理を実行しないように
                            SetUpUserController.GetInstance().SendRequestUserData();
                        }
                    }
                    else
                    {
                        FadeSceneManager.s_instance.LoadScene(SceneNameConstants.LIST_SCENE, 1f);
                        yield break;
                    }
                }
                else
                {
                    
                    // The version is saved only on the error-free branch, so a failed run leaves
                    // the previous client version in place.
                    PlayerPrefs.SetFloat(NetworkConstants.CLIENT_SCORE_MANAGE_VERSION, scoreVersion);


                    FinishDownloadRequest(scoreVersion);

                }
                yield break;
            }

            yield return new WaitForSeconds(0.01f);
        }
    }


    #endregion

    /// <summary>
    /// Walks music_list and logs each song name, its score count and each score_file; it returns
    /// nothing and changes no state.
    /// </summary>
    private void IsValid(JsonData jd)
    {
        JsonData music_list = jd ["music_list"];

        for (int music = 0; music < music_list.Count; music++)
        {
            JsonData m_music = music_list [music];

            for (int score = 0; score < m_music ["score"].Count; score++)
            {
                JsonData m_score = m_music ["score"] [score];

                Debug.Log (m_music ["name"] + " , " + m_music ["score"].Count+ " , " + m_score ["score_file"]);
            }
        }
    }

    /// <summary>
    /// Static so per-file download code can report without a controller reference. With a total of
    /// 5, the fifth call sets m_isFinishThread; the &lt;= test keeps it true if extra calls arrive.
    /// </summary>
    public static void FinishDownloadOneFile()
    {
        _finishDownloadCount++;

        if (_downloadAmountCount <= _finishDownloadCount)
        {
            Debug.Log("scoreVersion: " + scoreVersion);
            m_isFinishThread = true;
        }
    }


    //--------------------------DownLoadLocalFiles-------------------------
    public void DownloadLocalFiles()
    {
        Debug.Log("pass here DownloadLocalFiles");

        // Copies every file in the bundled ServerDatabase folder to the writable persistent path,
        // overwriting files with the same name.
        string srcDir = Application.streamingAssetsPath + "/ServerDatabase/";
        string distDir = Application.persistentDataPath + "/ServerDatabase/";

        if (!Directory.Exists(distDir))
        {
            Directory.CreateDirectory(distDir);
        }

        //DownLoadフォルダにssdを保存しておく
        foreach (var file in Directory.GetFiles(srcDir))
        {
            File.Copy(file, Path.Combine(distDir, Path.GetFileName(file)), true);
        }

        // Called only after all copies return, so user data loading starts with the local files in
        // place.
        SetUpUserController.GetInstance().GetUserNullDatas();
    }


    //--------------------------FinishDownloadRequest-------------------------
    private static void FinishDownloadRequest(double version)
    {
        Debug.Log("pass here FinishDownloadRequest");

        CLHttpRequest request = HttpRequestConnector.ScoreFilesSuccessRequest
        (
            version,
            FinishDownloadRequestSuccess,
            FinishDownloadRequestError
        );
        request.send();
    }

    private static void FinishDownloadRequestSuccess(JsonData jd)
    {
        // The server acknowledged the version, so startup continues with the user data request.
        SetUpUserController.GetInstance().SendRequestUserData();
    }

    /// <summary>
    /// On failure the alert still lets the user continue to SendRequestUserData, so the report is
    /// not retried here.
    /// </summary>
    private static void FinishDownloadRequestError(HTTPRequest request, HTTPResponse response)
    {
        AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_CONNECTION_ERROR") + Localization.Get("LOCALAZATION_MAINTENANCE_PLAY_BUTTON_TEXT"), delegate() {
            //フリーズ防止
            SetUpUserController.GetInstance().SendRequestUserData();
        }, true);
    }

    private System.Threading.Thread m_thread;
    /// <summary>
    /// Written by the request handler and FinishDownloadOneFile, read by the polling coroutine.
    /// </summary>
    public static bool m_isFinishThread;
    /// <summary>
    /// Read by the coroutine to pick the error branch; reset to false at the start of each run.
    /// </summary>
    public static bool is_error_occured;
}

/// <summary>
/// Target shape for JsonMapper: a top-level music_list array of songs, each with its list of score
/// entries.
/// </summary>
class MusicList
{
    public List<MusicData> music_list;
}

class MusicData
{
    public int music;
    public string name;
    public List<ServerScoreData> score;
    public int author;
}

/// <summary>
/// One downloadable score; common_score_id, difficulty and score_file are passed to ScoreJsonFile
/// together with the song's music id.
/// </summary>
public class ServerScoreData
{
    public int id;
    public string difficulty;
    public string score_file;
    public int common_score_id;
    public string revision;

}
