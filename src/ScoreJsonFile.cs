/*
 * Downloads one chart JSON file over HTTP and saves the response text in a local folder. Download
 * sends the request with CompletedGettingFile as its callback. On error, the callback sets two
 * static flags on DownloadScoreModelController and stops. Otherwise it creates the folder if
 * needed, writes the file and reports completion through FinishDownloadOneFile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BestHTTP;
using System;
using System.IO;

public class ScoreJsonFile{
    public int id;
    public int common_score_id;
    public int music_id;
    public string difficulty;
    public string score_file_url;
    private string folderPath;
    public ScoreJsonFile(int common_score_id, int music_id, string difficulty, string score_file_url, string folderPath) {
        this.common_score_id = common_score_id;
        this.music_id = music_id;
        this.difficulty = difficulty;
        this.score_file_url = score_file_url;
        this.folderPath = folderPath;
    }
    public void Download() {
		HTTPRequest request = new HTTPRequest(new Uri(score_file_url), CompletedGettingFile);
		// BeforeSend runs before Send, so any changes it makes to the request apply to this call.
		HttpRequestConnector.BeforeSend(request);
		request.Send ();
    }
	
	void CompletedGettingFile(HTTPRequest request, HTTPResponse response)
	{
        // On failure nothing is written and FinishDownloadOneFile is not called, so the flags are
        // the only signal the controller gets.
        if (HttpRequestConnector.CheckRequestError(request)) {
            DownloadScoreModelController.m_isFinishThread = true;
            DownloadScoreModelController.is_error_occured = true;
            return;
        }
		//	なければ作る処理
		if(!Directory.Exists(folderPath)) {
            Directory.CreateDirectory(folderPath);
        }
        string filename = string.Empty;
        Debug.Log ("folderPath" + folderPath);
        // ST: saved under the name the chart reader asks for (STRegularScore.GetScoreJsonFileName); folderPath must end with a
        // separator: "Scores/", 12 and "H" give "Scores/STE_012_H.json".
        filename = folderPath + new STRegularScore(common_score_id, music_id, difficulty, 0, 0).GetScoreJsonFileName();
        // Passing false overwrites any existing file of the same name.
        using (StreamWriter sw = new StreamWriter(filename, false)) {
            sw.Write(response.DataAsText);
        }
        DownloadScoreModelController.FinishDownloadOneFile ();
	}

    /// <summary>
    /// Writes data to filename in full before its single yield.
    /// </summary>
    IEnumerator FileReadCoroutine(string filename, string data) {
        using(StreamWriter sw = new StreamWriter(filename, false)) {
            sw.Write(data);
        }
        yield return null;
    }

    IEnumerator FileReadAsync(string filename, string data) {
        yield return null;
        
    }
}
