/*
 * When the object starts, requests a test event list, loads it into EventTestModel and logs each
 * entry's name together with its availability; no error handler is passed.
 */
using UnityEngine;

public class EventTestController : MonoBehaviour {

	void Start ()
	{
		CLHttpRequest http = CLHttpRequest.GET (NetworkConstants.HOST_NAME + "api/test", (jd) =>
			{
				EventTestModel.ParseAllData (jd);
				foreach (var ev in EventTestModel.GetDataList ())
				{
					Debug.Log (ev.name + ev.isAvailable ());
				}
			}, null, null, false, null);
		http.send ();
	}
}
