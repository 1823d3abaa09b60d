/*
 * On start, copies the bundled database file from StreamingAssets into persistentDataPath if no
 * copy exists there yet, so an existing local copy is left as it is.
 */
using UnityEngine;
using System.IO;

public class DatabaseTest : MonoBehaviour 
{
    
    private static DatabaseManager _instance = null;
    private static SQLiteDB _myDataBase;


	// Use this for initialization
	void Start () 
    {
	    SetDatabase("stellight_data");
	}
	
	// Update is called once per frame
	void Update () 
    {

	}
    
    private void SetDatabase(string dbName)
    {
        //DBファイルのパスを取得
        string filepath = Path.Combine(Application.persistentDataPath, dbName);
        Debug.Log("DB Path :"+filepath);

        string basepath = Path.Combine(Application.streamingAssetsPath, dbName);
        if (!File.Exists(filepath))
        {
            //ファイルが存在しない場合
            //ローカルにファイルを作成
            //StreamingAssets内のファイルをWWWクラスで一旦メモリにロードし、バイト配列を取得
            if (basepath.Contains("://"))//for Android
            {
                WWW loadDB = new WWW(basepath);
                while (!loadDB.isDone) { }
                if (string.IsNullOrEmpty(loadDB.error))
                {
                    //ロード後のバイト配列をローカルに書き込む
                    File.WriteAllBytes(filepath, loadDB.bytes);
                }
            }
            else
            {
                File.Copy(basepath,filepath,true);
            }
        }
    }
}
