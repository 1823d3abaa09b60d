// Stand-in for the VAMP rewarded-video SDK: nothing is fetched or shown; a load makes an ad ready and a shown ad completes, each callback sent by name to the listener object one frame later.
using System.Collections.Generic;
using UnityEngine;

public static class VAMPUnitySDK
{
	private static GameObject _listener;
	private static bool _ready;

	public static void initVAMP(GameObject obj, string placementId) { _listener = obj; }

	public static bool isReady() { return _ready; }

	public static void load()
	{
		if (_listener == null) return;
		_ready = true;
		Relay().Queue("VAMPDidReceive");
	}

	public static void show()
	{
		if (_listener == null || !_ready) return;
		_ready = false;
		Relay().Queue("VAMPDidComplete");
		Relay().Queue("VAMPDidClose");
	}

	private static VAMPCallbackRelay Relay()
	{
		VAMPCallbackRelay relay = _listener.GetComponent<VAMPCallbackRelay>();
		return relay != null ? relay : _listener.AddComponent<VAMPCallbackRelay>();
	}
}

/// <summary>Sends the queued callbacks to its object, one a frame, as the SDK's native side would.</summary>
public class VAMPCallbackRelay : MonoBehaviour
{
	private readonly Queue<string> _pending = new Queue<string>();

	internal void Queue(string method) { _pending.Enqueue(method); }

	private void Update()
	{
		if (_pending.Count > 0) gameObject.SendMessage(_pending.Dequeue(), "", SendMessageOptions.DontRequireReceiver);
	}
}
