/*
 * Read-only view of a daily challenge record, filled by Unity's JsonUtility from private
 * serialised fields; ToJson writes it back, and ToString returns the same text.
 */
using System;
using UnityEngine;

public class DailyChallengeModel
{
	[SerializeField]
	private bool is_played;

	[SerializeField]
	private int daily_mission_id;

	[SerializeField]
	private int common_score_id;

	[SerializeField]
	private string datetime;

	public static DailyChallengeModel Deserialize(string json)
	{
		return JsonUtility.FromJson<DailyChallengeModel>(json);
	}

	public string ToJson()
	{
		return JsonUtility.ToJson(this);
	}

	public override string ToString()
	{
		return ToJson();
	}

	public bool isPlayed
	{
		get {
			return is_played;
		}
	}

	public int dailyMissionID
	{
		get {
			return daily_mission_id;
		}
	}

	public int commonScoreID
	{
		get {
			return common_score_id;
		}
	}

	public DateTime dateTime
	{
		get {
			// Parses the stored string on every access with DateTime.Parse under the current
			// culture; a null or unparseable string throws.
			return DateTime.Parse(datetime);
		}
	}
}
