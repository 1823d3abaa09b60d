using UnityEngine;

/**
 * イベントの具体的な種類(※ 妖精来店などの種類ではなく 累計更新型 とかの種類のこと)
 */
public class STEventContent
{
	/**
	 *  ステータスの種類
	 *  以下順番に推移する
	 *  開催中
	 *  集計中
	 *  結果表示日まで余裕がある
	 */
	public enum STEventStatus
	{
		/// <summary>
		/// The values follow one another in this order, so code that compares status values relies
		/// on the order of declaration.
		/// </summary>
		kEventStatus_InSession, // 開催中
		kEventStatus_InAggregate, // 集計中
		kEventStatus_InDisplayResult, // 結果表示日まで余裕がある

		/// <summary>
		/// Marks the count of statuses and is not itself a real status.
		/// </summary>
		kEventStatus_MaxCount
	}
}
