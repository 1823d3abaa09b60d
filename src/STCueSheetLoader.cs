/*
 * Copies a fixed list of bundled files from the streaming assets folder into the persistent data
 * folder, then asks the root scene manager to move to the start scene. CallCueSheetLoad starts
 * StartLoadCueSheet, which waits for the whole copy coroutine to finish before switching scenes,
 * so the scene change comes only after the last file in the list has been handled.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class STCueSheetLoader : MonoBehaviour
{
	public void CallCueSheetLoad(){
		StartCoroutine(StartLoadCueSheet());
	}

    private IEnumerator StartLoadCueSheet()
    {
		Coroutine coroutine = StartCoroutine(ExtractObbDatasets());
		yield return coroutine;

		SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveStartScene();
	}


	/// <summary>
	/// ExtractDatasets
	/// </summary>
	/// <returns>The datasets.</returns>
	private IEnumerator ExtractObbDatasets(){
		
        foreach (var filename in new string[] {
				"stellights_image.png", "STELLIGHTS.acf", "BGM.acb", "ClapSound.acb", "Music.acb", "SE.acb", "FeverEnterMovie3_2.usm", "FeverEnterMovie16_9.usm", "FeverEnterMovie16_10.usm", "FeverEnterMovie4_3.usm", "class_down.usm", "class_up.usm", "stellights_movie_2.usm", "Toast.usm", "ClassUp(Alpha)_ios.usm", "STELLIGHTS_class_up_animation 2.usm", "UserRankUpMovie.usm"
		})
			
		{
            Debug.Log("filename : " + filename);
			var uri = Application.streamingAssetsPath + "/" + filename;
			var outputFilePath = Application.persistentDataPath + "/" + filename;
			using (WWW www = new WWW (uri)) {
				do {
				} while (!www.isDone);
				Save(www, outputFilePath);
				// Yields one frame after each file, so copying the list spans several frames.
				yield return new WaitForEndOfFrame();
			}
		}

	}

	private void Save(WWW www, string outputPath){

		// Overwrites any file already at the destination path.
		File.WriteAllBytes (outputPath, www.bytes);

		if(File.Exists(outputPath)){
			Debug.Log("File successfully saved at: " + outputPath);
		}else{
			Debug.Log("Failure!! - File does not exist at: " + outputPath);

		}
	}
}
