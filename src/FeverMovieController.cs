/*
 * Picks one of four movie files by the main camera's aspect ratio and loads it into the
 * CriManaMovieController on this object at Start. It then stops any current playback and prepares
 * the file. playFeverMovie later plays it, unless DataManager reports no fever type.
 */
using UnityEngine;

public class FeverMovieController : MonoBehaviour {

	//16:9次元ディスプレイ用
	[SerializeField] string m_movie_path_16_9;

	//16:10次元ディスプレイ用
	[SerializeField] string m_movie_path_16_10;

	//3 : 2次元ディスプレイ用
	[SerializeField] string m_movie_path_3_2;

	//その他用
	[SerializeField] string m_movie_path_4_3;

	// Use this for initialization
	void Start () {
		string moviepathstring = string.Empty;

		//素材のアスペクト比
		float aspectFloat = Camera.main.aspect;

		// Thresholds are checked from widest down. 16:9 is about 1.78, 16:10 is 1.6 and 3:2 is
		// 1.5; anything narrower, such as 4:3 at about 1.33, takes the last path.
		if(aspectFloat >= 1.7f )
		{
			moviepathstring = m_movie_path_16_9;
		}
		else if(aspectFloat >= 1.6f )
		{
			moviepathstring = m_movie_path_16_10;
		}
		else if(aspectFloat >= 1.5f )
		{
			moviepathstring = m_movie_path_3_2;
		}
		else
		{
			moviepathstring = m_movie_path_4_3;
		}
		
		Debug.Log("FeverMovieController moviepathstring = "+moviepathstring);

		this.gameObject.GetComponent<CriManaMovieController>().player.SetFile(null,moviepathstring);

		//再生の前に再生状態をみてStopさせる。(履歴が残らないように)
		Debug.Log("Status befor stop =="+this.gameObject.GetComponent<CriManaMovieController>().player.status);
		this.gameObject.GetComponent<CriManaMovieController>().Stop();
		Debug.Log("Status after stop =="+this.gameObject.GetComponent<CriManaMovieController>().player.status);
		// Preparing here leaves playFeverMovie with only Play to call.
		this.gameObject.GetComponent<CriManaMovieController>().player.Prepare();
		Debug.Log("Status after pre =="+this.gameObject.GetComponent<CriManaMovieController>().player.status);
	}
	public void playFeverMovie()
	{
		//fevertypeがNoneの場合は何もはじめん(改善)
		if(DataManager.fevertype == DataManager.FeverType.None)
		{
			return;
		}
		Debug.Log("Status  =="+this.gameObject.GetComponent<CriManaMovieController>().player.status);
		this.gameObject.GetComponent<CriManaMovieController>().Play();
	}
}
