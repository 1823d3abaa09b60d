/// <summary>
/// ミッション情報の定数クラス
/// data_id,type,name,cond_1_num,cond_1_exp,cond_1_point,payout_value,icon,payout_type,description
/// </summary>
public class STMissionDataContents
{
	/// <summary>
	/// 達成条件条件値の定数
	/// </summary>
	public enum ConditionPoints
	{
		/// <summary>
		/// The order sets the integer values, which must match the condition values in mission
		/// data; append only.
		/// </summary>
		Music_score,		// 0.楽曲ごとのスコア = 0
		Notes,				// 1.ノートヒット数 = 1
		Combo,				// 2.楽曲ごとの最大コンボ比 = 2
		Fever,				// 3.フィーバー発動回数 = 3
		Score,				// 4.スコア = 4
		Item,				// 5.アイテム使用 = 5
		Character,			// 6.キャラ強化 = 6
		VideoReward,		// 7.動画広告 = 7
		Rune,	                // 8.ルーン連結 = 8
	}
}
