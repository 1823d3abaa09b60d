// Stand-in for UniWebView: nothing is fetched or shown; a load reports success on the next frame and the view keeps its url and insets.
using System;
using UnityEngine;

public enum UniWebViewTransitionEdge { None, Top, Left, Bottom, Right }

public enum UniWebViewOrientation { Potrait, LandScape }

public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
	{
		top = aTop; left = aLeft; bottom = aBottom; right = aRight;
	}
}

public static class UniWebViewHelper
{
	public static int screenWidth { get { return Screen.width; } }
	public static int screenHeight { get { return Screen.height; } }
	public static int screenScale { get { return 1; } }

	public static string streamingAssetURLForPath(string path)
	{
		return "file://" + Application.streamingAssetsPath + "/" + path;
	}
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public event LoadCompleteDelegate OnLoadComplete;

	public string url;
	public bool toolBarShow;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	private bool _loadPending;

	public void Load() { _loadPending = true; }
	public void Load(string aUrl) { url = aUrl; _loadPending = true; }
	public void LoadHTMLString(string htmlString, string baseUrl) { _loadPending = true; }

	public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
	{
		// No transition is played, and finishAction runs at once.
		if (finishAction != null) finishAction();
	}

	public void Hide(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
	{
		if (finishAction != null) finishAction();
	}

	public void Stop() { _loadPending = false; }

	private void Update()
	{
		if (!_loadPending) return;
		_loadPending = false;
		// Every load succeeds here without any page being fetched. The real view can report a
		// failure with an error message.
		if (OnLoadComplete != null) OnLoadComplete(this, true, null);
	}
}
