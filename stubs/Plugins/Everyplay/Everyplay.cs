// Stand-in for the Everyplay SDK: it never records, so there is nothing to stop, tag or replay.
using UnityEngine;

public class Everyplay : MonoBehaviour
{
	public delegate void WasClosedDelegate();
	public static event WasClosedDelegate WasClosed;

	public static bool IsRecording() { return false; }
	public static void StartRecording() { }
	public static void StopRecording() { }
	public static void SetMetadata(string key, object val) { }
	public static void PlayLastRecording() { }
}
