/*
 * Event song score record built on the shared score base. It overrides the JSON file name as the
 * music value, the difficulty string and "Score.json" joined together.
 */
using UnityEngine;

/**
 * イベント楽曲スコアのデータクラス
 */
[System.Serializable]
public class STEventScore : STScore
{
	// オフラインSTLoadListJSONManageのTextAssetsListにこのテーブル名を記載すると、
	// 内部で展開してくれる
	public static readonly string TABLE_NAME = "event_score_table";

	public STEventScore(int id, int music, string difficulty, int level, int recommendPower)
		: base(id, music, difficulty, level, recommendPower)
	{
	}

	/**
	 * 楽曲スコアが存在しているファイル名を取得
	 */
	public override string GetScoreJsonFileName()
	{
		return music + GetDifficultyString() + "Score.json";
	}
}
