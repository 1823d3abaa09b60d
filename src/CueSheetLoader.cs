/*
 * Copies a fixed list of image and audio data files from StreamingAssets into the persistent data
 * folder when the object wakes, then loads the start scene. StartLoadCueSheet waits on the
 * extraction coroutine. That coroutine reads each file with WWW, writes its bytes under the same
 * name in persistentDataPath through Save, and yields a frame before the next file.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class CueSheetLoader : MonoBehaviour
{
	// Use this for initialization
	void Awake() {
		StartCoroutine(StartLoadCueSheet());		
	}

	IEnumerator StartLoadCueSheet() {	
		//StreamingAssetsのデータをローカルに展開する
		Coroutine appendCoroutine = StartCoroutine(ExtractObbDatasets());
		yield return appendCoroutine;

		// Reached only after every listed file has been copied, because the extraction coroutine
		// is awaited first.
		SceneManager.LoadScene (SceneNameConstants.START_SCENE);
	}
	// Extract the Dataset from within the OBB file
	IEnumerator ExtractObbDatasets() {
		//ファイル名の配列にロード対象のファイルを入れる
		string[] filenames = {
			"stellights_image.png",
			"StellightCriAtomProject.acf",
			"BGM.acb",
			"ClapSound.acb",
			"Music.acb",
			"SE.acb",
		};
		foreach (string filename in filenames) {
			Debug.Log ("filename : " + filename);
			//StreamingAssetsのパスを生成
			string uri = Application.streamingAssetsPath + "/" + filename;

			//ダウンロード先のパスを生成
			string outputFilePath = Application.persistentDataPath + "/" + filename;
			//StreamingAssetsから情報をダウンロードしてくる
			using (var www = new WWW (uri)) {
				while (true) {
					//ダウンロードが終わったら無限ループ回避のために抜ける
					if (www.isDone)
						break;
				}
							
				//WWWを使って保存する
				Save (www, outputFilePath);
				// Yielding once per file spreads the copies across frames.
				yield return new WaitForEndOfFrame ();
			}
		}
	}

	//ダウンロードしてきたデータを指定のパスに保存する関数
	void Save(WWW www, string outputPath) {
		//パスに保存
		File.WriteAllBytes(outputPath, www.bytes);

		//ファイルが存在していれば保存完了
		if (File.Exists(outputPath)) {
			// Success is judged only by the file existing after the write, and its contents are
			// not compared.
			Debug.Log("File successfully saved at: " + outputPath);
		} else {
			Debug.Log("Failure!! - File does not exist at: " + outputPath);
		}
	}

}
