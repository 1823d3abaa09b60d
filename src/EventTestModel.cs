/*
 * Concrete EventModel whose instances live in a shared static list, rebuilt from the
 * event_test_list array of a response.
 */
using LitJson;
using System.Collections.Generic;

public class EventTestModel : EventModel
{
	public EventTestModel(JsonData jd)
	{
		_jsonData = jd;
	}

	public EventTestModel() : base()
	{
		_jsonData = new JsonData();
	}

	static List<EventTestModel> _dataList = new List<EventTestModel> ();

	public static void ParseAllData (JsonData jd)
	{
		JsonData list = jd ["event_test_list"];
		SetData(list);
	}

	public static void SetData(JsonData data)
	{
		// The list is cleared first, so each parse replaces its contents; callers that kept the
		// list from GetDataList see the new contents, since it is the same list object.
		_dataList.Clear();
		for(int i = 0; i < data.Count; i ++)
		{
			EventTestModel etm = new EventTestModel (data [i]);
			_dataList.Add (etm);
		}
	}
	
	public static List<EventTestModel> GetDataList()
	{
		return _dataList;
	}

	public string name
	{
		get { return GetString("name"); }
	}
}
