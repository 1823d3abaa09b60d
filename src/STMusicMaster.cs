/*
 * Keeps three stores: music records keyed by music id, a second map of all scores keyed by score
 * id, and a cache of cover sprites keyed by file name. Scores can only be added after their music
 * is registered. RegisterScore and RegisterEventScore attach each score to its STMusic and also
 * put it in the score map, and the lookups by score id go from that map back to the music. Cover
 * images are fetched from an asset bundle on first use and kept in the cache.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class STMusicMaster : STModelManager<STMusicMaster> {
    private Dictionary<int, STMusic> _dataMap = new Dictionary<int, STMusic>();
    private Dictionary<int, STScore> _scoreMap = new Dictionary<int, STScore>();
    private Dictionary<string, Sprite> _coverImageMap = new Dictionary<string, Sprite>();

    //----------------------------------------------------
    // Propaty
    //----------------------------------------------------

    public Dictionary<int, STMusic> musicList{ get { return _dataMap; } }
    public Dictionary<int, STScore> scoreMap{ get { return _scoreMap; } }

    /// <summary>
    /// CoverImageMapのゲッター
    /// </summary>
    /// <value> _coverImageMap</value>
    public Dictionary<string, Sprite> coverImageMap { get { return _coverImageMap; } }

    //----------------------------------------------------
    // Method
    //----------------------------------------------------

    public void Clear()
    {
        // Empties only the music map; _scoreMap and the cover cache keep their entries.
        _dataMap.Clear();
    }

    /// <summary>
    /// 楽曲データを登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterMusic(STMusic music, bool isOverride)
    {
        return Register(_dataMap, music.id, music, isOverride);
    }

    /// <summary>
    /// 通常楽曲データを登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterScore(STRegularScore score)
    {
        // 紐づく楽曲IDが、楽曲マスタに登録されているか否か
        if ( !_dataMap.ContainsKey( score.music ) )
        { 
            // Nothing is stored when the music is absent, so scores must be registered after
            // RegisterMusic has run for their music id.
            return false;
        }
        // 楽曲IDに紐づく楽曲情報を取得する
        STMusic se = _dataMap[score.music] as STMusic;
        se.RegisterScore(score);
        // The score map write always uses override true, and its result is ignored, so the method
        // returns true whatever Register reports.
        Register(_scoreMap, score.id, score, true);
        return true;
    }

    /// <summary>
    /// 限定楽曲データを登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterEventScore(STEventScore score)
    {
        // 紐づく楽曲IDが、楽曲マスタに登録されているか否か
        if ( !_dataMap.ContainsKey( score.music ) )
        { 
            return false;
        }
        // 楽曲IDに紐づく楽曲情報を取得する
        STMusic se = _dataMap[score.music] as STMusic;
        se.RegisterEventScore(score);
        Register(_scoreMap, score.id, score, true);
        return true;
    }

    /// <summary>
    /// IDによる楽曲情報取得
    /// </summary>
    /// <param name="musicId">楽曲情報ID</param>
    /// <returns></returns>
    public STMusic FindMusicById(int musicId)
    {
        return FindByKey (_dataMap, musicId);
    }

    public string GetMusicNameById(int musicId)
    {
        STMusic	document = FindByKey (_dataMap, musicId);
        if (document == null) {
            return "Unknown";
        }
        return document.name;
    }

    /// <summary>
    /// スコアIDによる楽曲情報取得
    /// </summary>
    /// <param name="scoreId">スコアID</param>
    /// <returns></returns>
    public STMusic FindMusicByScoreId(int scoreId)
    {
        // Scans every score comparing id, then resolves the music by score.music. Null comes back
        // when no score matches or when that music id is not in the music map.
        foreach (STScore score in _scoreMap.Values)
        {
            if (score.id == scoreId)
            {
                return FindMusicById(score.music);
            }
        }

        return null;
    }

    /// <summary>
    /// スコアIDによる楽曲名取得
    /// </summary>
    /// <param name="scoreId">スコアID</param>
    /// <returns></returns>
    public string GetMusicNameByScoreId(int scoreId)
    {
        STMusic music = FindMusicByScoreId(scoreId);

        if (music == null)
        {
            return "Unknown";
        }

        return music.name;
    }

    /// <summary>
    /// 譜面の難易度に応じた楽曲データを返す
    /// </summary>
    /// <param name="difficulty">譜面の難易度</param>        
    /// <returns>譜面の難易度に応じた楽曲データ、見つからなかったら空のリスト</returns>
    public List<STMusic> GetMusicListByDifficulty(Difficulty difficulty)
    {
        List<STMusic> retList = new List<STMusic>();

        foreach (var document in _dataMap.Values)
        {
            if (document.GetScoreData(difficulty) == null)
            {
                continue;
            }
            retList.Add(document);
        }

        return retList;
    }

    /// <summary>
    /// 楽曲データが譜面の難易度情報をもっているか
    /// </summary>
    /// <param name="difficulty">譜面の難易度</param>     
    /// <param name="musicData">楽曲データ</param>               
    public bool IsContainDifficultyMusic(Difficulty difficulty, STMusic musicData)
    {
        // musicData must not be null, since GetScoreData is called on it directly.
        if (musicData.GetScoreData(difficulty) != null)
        {
            return true;
        }

        return false;
    }

    public STMusic GetMusicAtRandom()
    {
        // The guard is needed because Random.Range(0, 0) returns 0 and ElementAt(0) on an empty
        // map throws.
        if (_dataMap.Count == 0)
        {
            return null;
        }

        // The int overload of Random.Range excludes its maximum, so with 3 entries the index is 0,
        // 1 or 2 and each music can be picked.
        return _dataMap.ElementAt(UnityEngine.Random.Range(0, _dataMap.Count)).Value;
    }

    /// <summary>
    /// スコアデータIDによるスコアデータ取得
    /// </summary>
    /// <param name="scoreId">スコアデータID</param>
    /// <returns></returns>
    public STScore FindScoreById (int scoreId) {
        return FindByKey(_scoreMap, scoreId);
    }

    /// <summary>
    /// 通常スコアデータ数を取得
    /// </summary>
    /// <returns>通常スコアデータ数</returns>
    public int CalcRegularScoreCount()
    {
        int size = 0;

        foreach(var document in _dataMap.Values)
        {
            // Sums each music's own scoreList, not _scoreMap; for two musics with 3 and 4 scores
            // this returns 7.
            size += document.scoreList.Count;
        }

        return size;
    }

    /// <summary>
    /// ファイル名からカバー画像を取得する
    /// </summary>
    /// <param name="fileName"></param>
    public Sprite GetCoverImage(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            // A null or empty name falls back to the default cover name, which is then used both
            // as the cache key and as the asset name.
            fileName = ResourceNameConstants.RESOURCES_LIST_COVER_DEFAULT;
        }

        Sprite sprite = FindByKey(_coverImageMap, fileName);
        if (sprite == null)
        {
            // The loaded sprite is cached even when it is null; because the check above tests for
            // null, such a name is looked up in the bundle again on every call.
            sprite = CLAssetBundleManager.instance.LoadAsset<Sprite>(AssetBundleId.COVER_IMAGE, fileName);
            _coverImageMap[fileName] = sprite;
        }

        return sprite;
    }
} 
