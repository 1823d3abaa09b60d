/*
 * Keeps a static id-keyed cache of event music entries, each wrapping one LitJson object.
 * ParseData or SetData rebuild the cache from a JSON array, and the lookup methods read from it.
 * Score data is not stored here but taken from the Music entry named by the music field.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class EventMusicModel : EventModel
{
	public EventMusicModel (JsonData jd)
	{
		_jsonData = jd;
	}

	public EventMusicModel ()
	{
		_jsonData = new JsonData ();
	}

	private static Dictionary<int, EventMusicModel> _dataList = null;

	public static void ParseData (JsonData jd)
	{
		JsonData data = jd ["event_music_list"];
		SetData (data);
	}

	/// <summary>
	/// Replaces the whole cache; Dictionary.Add throws on a repeated id, leaving the new cache
	/// partly filled.
	/// </summary>
	public static void SetData (JsonData data)
	{
		_dataList = new Dictionary<int, EventMusicModel> ();
		for (int i = 0; i < data.Count; i++) {
			EventMusicModel newData = new EventMusicModel (data [i]);
			_dataList.Add (newData.id, newData);
		}
	}

	/// <summary>
	/// Before any SetData call this returns an empty collection rather than null.
	/// </summary>
	public static Dictionary<int, EventMusicModel>.ValueCollection GetDataList ()
	{
		if (_dataList == null) {
			_dataList = new Dictionary<int, EventMusicModel> ();
		}
		return _dataList.Values;
	}

	public static List<EventMusicModel> GetAvailableList ()
	{
		List<EventMusicModel> availableList = new List<EventMusicModel> ();
		foreach (EventMusicModel elem in GetDataList ()) {
			if (elem.isAvailable ()) {
				availableList.Add (elem);
			}
		}
		return availableList;
	}

	public static EventMusicModel GetDataWithId (int id)
	{
		GetDataList ();
		if (_dataList.ContainsKey (id)) {
			return _dataList [id];
		}
		return null;
	}

	public Dictionary<string, Score> scoreDict {
		get { 
			// Reads and writes the dictionary of the Music entry with this musicID, so any change
			// is shared with that entry.
			return Music.GetDataWithId (musicID).scoreDict;
		}
		set { 
			Music.GetDataWithId (musicID).scoreDict = value;
		}

	}

	public Score GetScoreData (string diff)
	{
		if (scoreDict.ContainsKey (diff)) {
			return scoreDict [diff];
		}
		// A missing difficulty key falls back to EventScore entry 1 instead of null.
		return EventScore.GetDataWithId (1);
	}

	public int musicID {
		get { 
			return GetInt ("music");
		}
	}

	public int order {
		get { 
			return GetInt ("order");
		}
	}

	public string description {
		get { 
			return GetString ("description");
		}
	}

	public string eventName {
		get { 
			return GetString ("event_name");
		}
	}

}
