/*
 * Copies a streaming-assets file to a fixed absolute path on start: the coroutine reads it through
 * WWW, waits for the load, then writes every byte, replacing any existing file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class FileExtracter : MonoBehaviour {

	private string srcFile = "criware_movie.usm";
	private string dstPath = "/storage/emulated/0/dst.usm";

	IEnumerator Start () {
		string srcPath = Path.Combine(Application.streamingAssetsPath, srcFile);

		WWW www = new WWW( srcPath );
		yield return www;

		FileStream file = new FileStream( dstPath, FileMode.Create, FileAccess.Write);
		file.Write (www.bytes, 0, www.bytes.Length);
		file.Close ();
	} 

}
