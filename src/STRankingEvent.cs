/*
 * Ranking event that extends the base event with a result-hide date and a status. The status can
 * be replaced later through UpdateEventStatus, and no order between status values is enforced
 * here.
 */
using UnityEngine;

/**
 * ランキング型のイベント情報
 */
public class STRankingEvent : STBaseEvent
{
	private System.DateTime _resultHideDate; // 結果発表日
	private STEventContent.STEventStatus _status; // ステータスの種類 

	/**
	 * コンストラクタ
	 * @param id : マスタデータID
	 */
	public STRankingEvent(
		int id,
		string title,
		System.DateTime startDate,
		System.DateTime finishDate,
		string buttonImageName,
		System.DateTime resultHideDate,
		STEventContent.STEventStatus status) : base(id, title, startDate, finishDate, buttonImageName)
	{
		_resultHideDate = resultHideDate;
		_status = status;
	}

	public System.DateTime resultHideDate
	{
		get { return _resultHideDate; }
	}

	public STEventContent.STEventStatus status
	{
		get { return _status; }
	}

	/// <summary>
	/// Any status value is accepted, including a move backwards.
	/// </summary>
	public void UpdateEventStatus(STEventContent.STEventStatus status)
	{
		_status = status;
	}
}
