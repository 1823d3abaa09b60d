/*
 * At startup, finds the expansion file path and asks GooglePlayDownloader to fetch the OBB files
 * when the main or patch file is missing. It then polls every half second until the main OBB path
 * appears, loads that file through WWW, and opens the start scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OBBLoader:MonoBehaviour
{
	private string expansionFilePath;
	/// <summary>
	/// Set before the load so that the WWW load and scene change run at most once for this
	/// component.
	/// </summary>
	private bool downloadStarted;
	
	private void Awake()
	{

		Debug.Log("開始");
		// ゲームのメインと必要に応じてパッチファイルは、拡張ファイルパスに保存されます
		// デバイスからGet拡張ファイルパス
		expansionFilePath = GooglePlayDownloader.GetExpansionFilePath();

		// 拡張ファイルパスを取得したが、文字列がnullの場合はチェック
		// これはストレージの容量がないことを前提とされます
		if (expansionFilePath == null)
		{
			// On this branch no coroutine starts, so the scene never loads.
			Debug.LogError ("ストレージの容量が足りないです");
		}
		else
		{
			// 拡張ファイルパスが取得できた
			// 拡張ファイルにゲームのメインファイルと必要に応じてパッチファイルが含まれていることを確認します  
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expansionFilePath);
			// Both branches below start the same polling coroutine; only the missing-file branch
			// requests a download first.
			string patchPath = GooglePlayDownloader.GetPatchOBBPath(expansionFilePath);
			// 一つが見つからない場合は、Googleの自動更新ライブラリでダウンロードし、完了を待つコルーチンを開始します  
			if (mainPath == null || patchPath == null)
			{
				
				Debug.Log ("ゲームは200MBのゲームコンテンツをダウンロードする必要があります。 WIFI接続を使用することをお勧めします。");
				Debug.Log ("STart Download!");
				GooglePlayDownloader.FetchOBB();
				StartCoroutine(CheckDownloadCoroutine());
			}
			else
			{
				// 両方のファイルが見つかったので、メインOBBファイルを読み込んでからシーンをロードします  
				StartCoroutine(CheckDownloadCoroutine());
			}
		}
	}
	
	/// <summary>
	/// Because the loop is a do-while, it waits at least 0.5 s even when the main OBB is already
	/// there.
	/// </summary>
	private IEnumerator CheckDownloadCoroutine()
	{
		// メインOBBが見つかるまで待機します 
		string mainPath = null;
		do
		{
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expansionFilePath);
			Debug.Log("waiting mainPath " + mainPath);
		}while(mainPath == null);
		
		if (!downloadStarted)
		{
			downloadStarted = true;

			// メインOBBが抽出されています。 ファイル識別コードをWWWので正しくフォーマットされているドキュメントルート接頭辞を追加します  
			var uri = "file://" + mainPath;
			var www = WWW.LoadFromCacheOrDownload(uri, 0);
			yield return www;
			
			// An error is only logged: the flag stays set and nothing retries, so the scene does
			// not load.
			if (www.error != null)
			{
				Debug.LogError("WWW error : " + www.error);
			}
			else
			{
				SceneManager.LoadScene(SceneNameConstants.START_SCENE);
			}
		}
	}
}
