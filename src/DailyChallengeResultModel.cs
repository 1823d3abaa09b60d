/*
 * Serialisable result of one daily challenge, converted to JSON by JsonUtility; the numeric fields
 * start at -1 until set, and the date is kept as a string.
 */
using System;
using UnityEngine;

[Serializable]
public class DailyChallengeResultModel
{
	[SerializeField]
	private int score = -1;

	[SerializeField]
	private int ranking = -1;

	[SerializeField]
	private int common_score_id = -1;

	[SerializeField]
	private string datetime = "2017/02/06";

	// 結果のID (デイリーミッションID)
	[SerializeField]
	private int daily_mission_id = -1;

	public DailyChallengeResultModel()
	{
	}

	/// <summary>
	/// Copies only the common score id and the date; id, score and ranking keep -1.
	/// </summary>
	public DailyChallengeResultModel(DailyChallengeModel data)
	{
		commonScoreID = data.commonScoreID;
		dateTime = data.dateTime;
	}

	public int id
	{
		get {
			return daily_mission_id;
		}
		set {
			daily_mission_id = value;
		}
	}

	public int userScore
	{
		get {
			return score;
		}
		set {
			score = value;
		}
	}

	public int userRanking
	{
		get {
			return ranking;
		}
		set {
			ranking = value;
		}
	}

	public int commonScoreID
	{
		get {
			return common_score_id;
		}
		set {
			common_score_id = value;
		}
	}

	public DateTime dateTime {
		get {
			return DateTime.Parse(datetime);
		}
		set {
			// Stores the current culture's short date pattern, which drops the time of day; the
			// getter parses it back with DateTime.Parse, so both sides need the same culture to
			// round-trip.
			datetime = value.ToString("d");
		}
	}

	public string ToJson()
	{
		return JsonUtility.ToJson(this);
	}

	public override string ToString()
	{
		return ToJson();
	}
}
