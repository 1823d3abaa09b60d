using UnityEngine;

/// <summary>
/// 楽曲プレイデータ
/// </summary>
public class STPlayerActivity
{
	// 楽曲ID
	public int id;

	// 平均スコア
	public float averageScore;

    // ブーストするキャラクターの配置Id
    public int boostMagnificationId = -1;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="id">楽曲ID</param>
	/// <param name="averageScore">平均スコア</param>
	/// <param name="boostMagnificationId">ブーストするキャラクターの配置Id</param>
	public STPlayerActivity(int id, float averageScore, int boostMagnificationId = -1)
    {
        this.id = id;
        this.averageScore = averageScore;
        this.boostMagnificationId = boostMagnificationId;
    }
}
