/*
 * Holds a calendar array of daily challenge results, deserialised by JsonUtility, and finds the
 * entry for a given day.
 */
using System;
using UnityEngine;

public class DailyChallengeResultListModel
{
	[SerializeField]
	private DailyChallengeResultModel[] calendar_list;

	public DailyChallengeResultModel[] calendarList
	{
		get {
			return calendar_list;
		}
	}

	public DailyChallengeResultModel GetDayRankingModel(DateTime date)
	{
		if (calendarList == null) {
			throw new NullReferenceException("calenderListがnullです");
		}
		for (int i = 0; i < calendarList.Length; i++) {
			if (date.Month == calendarList[i].dateTime.Month) {
				if (date.Day == calendarList[i].dateTime.Day) {
					return calendarList[i];
				}
			}
		}
		return null;
	}

	public static DailyChallengeResultListModel Deserialize(string json)
	{
		return JsonUtility.FromJson<DailyChallengeResultListModel>(json);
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
