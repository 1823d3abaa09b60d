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

	public DailyChallengeResultModel()
	{
	}

	public DailyChallengeResultModel(DailyChallengeModel data)
	{
		commonScoreID = data.commonScoreID;
		dateTime = data.dateTime;
	}

	public int userScore
	{
		get {
			return score;
		}
	}

	public int userRanking
	{
		get {
			return ranking;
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
