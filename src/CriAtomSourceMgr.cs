using UnityEngine;

/// <summary>
/// Holds the cue sheet prefabs set in the inspector and exposes them through read-only properties.
/// </summary>
public class CriAtomSourceMgr : MonoBehaviour
{

    //ゲーム楽曲用データベースのプレハブ
    public GameObject _gameMusicQueSheet;

    //手拍子用データベースのプレハブ
    public GameObject _clapMusicQueSheet;

    //お試し楽曲用データベースのプレハブ
    public GameObject _sampleMusicQueSheet;

    //BGM用データベースのプレハブ
    public GameObject _bgmQueSheet;

    // SE用データベースのプレハブ
    public GameObject _seQueSheet;

    //ゲーム楽曲用データベースのプロパティ
    public GameObject GameMusicQue
    {
        get { return _gameMusicQueSheet; }
    }

    //手拍子用データベースのプロパティ
    public GameObject ClapMusicQue
    {
        get { return _clapMusicQueSheet; }
    }

    //試聴用楽曲用データベースのプロパティ
    public GameObject SampleMusicQue
    {
        get { return _sampleMusicQueSheet; }
    }

    //BGM用データベース
    public GameObject BGMMusicQue
    {
        get { return _bgmQueSheet;  }
    }

    // SE用データベース
    public GameObject SeQue
    {
        get { return _seQueSheet; }
    }

    // Use this for initialization
    void Start( ) {
        // Kept alive across scene loads, so these properties still return the same objects after
        // the scene changes.
        DontDestroyOnLoad(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
