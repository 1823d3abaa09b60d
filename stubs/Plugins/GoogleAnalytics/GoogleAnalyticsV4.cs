// Stand-in for Google Analytics for Unity (GoogleAnalyticsV4): the instance is the one in the scene; nothing is sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	private static GoogleAnalyticsV4 _instance;

	public static GoogleAnalyticsV4 getInstance() { return _instance; }

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) { }

	private void Awake() { if (_instance == null) _instance = this; }
	private void OnDestroy() { if (_instance == this) _instance = null; }
}
