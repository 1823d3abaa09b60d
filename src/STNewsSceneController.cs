/*
 * News screen that loads a remote page into an embedded web view created at start under a parent
 * object. The load-complete callback either marks the page loaded and shows it, or opens an error
 * dialog whose OK closes the screen. Closing hides the view if loading finished, otherwise stops
 * the pending load, and then goes back to the previous scene through the scene loader. A static
 * helper can set web view insets from a RectTransform's screen corners.
 */
using UnityEngine;
using CLViews;

public class STNewsSceneController : STSceneController<STNewsSceneController> {

	/// <summary>
	/// The host comes from settings with a fixed fallback, and the news path is appended to it.
	/// </summary>
	private static readonly string _targetUrl = NetworkConstants.HostFromSetting("http://203.0.113.10/") + "cms/get_news_top/";
	UniWebView _webView;
	bool _isCompletedLoad = false;

	[SerializeField] CLButtonView _closeButton;
	[SerializeField] GameObject _webViewParent;

	public override void Awake()
	{
		STNewsSceneController stNewsSceneController = SingletonMonoBehaviour<STNewsSceneController>.Instance;
		// Only the registered singleton runs base initialization. Any other instance destroys this
		// component, not its GameObject.
		if (this != stNewsSceneController)
		{
			UnityEngine.Object.Destroy (this);
		}
		else
		{
			base.Awake();
		}
	}

	void Start()
	{
		_webView = CreateWebView();
		_webView.Load(_targetUrl);

		_closeButton.SetEnable(true);
	}

	private UniWebView CreateWebView()
	{
		GameObject newWebObj = new GameObject ("WebView");
		newWebObj.transform.SetParent (_webViewParent.transform);

		UniWebView targetWebView = newWebObj.AddComponent<UniWebView> ();

		SetWebViewEdgeInserts(targetWebView);

		targetWebView.OnLoadComplete += (view, success, errorMessage) =>
		{
			if(success)
			{
				// Website loaded. Now you can display it.
				_isCompletedLoad = true;
				// _isCompletedLoad set here decides later whether HideNews hides the view or stops
				// the load.
				ShowNews();
			}
			else
			{
				Debug.Log("Loading failed: " + errorMessage);
				GameObject obj = CLDialogController.Instance.ShowOkDialog("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR_ATTENTION", () =>
				{
					OnClickedCloseButton();
				});

				CLDialogView det = obj.GetComponent<CLDialogView>();
				// Outside taps cannot close the dialog, so OK is the only way out, and OK goes
				// back a scene.
				det.SetCloseByOutsideTapEnable(false);
			}
		};

		return targetWebView;
	}

	private void SetWebViewEdgeInserts(UniWebView targetWebView)
	{
		Debug.Log("check Screen (" + Screen.width + "," + Screen.height + ")");
		Debug.Log("check Screen.currentResolution (" + Screen.currentResolution.width + "," + Screen.currentResolution.height + ")");
		Debug.Log("check screen is =" + Screen.currentResolution.height * 0.1);
		Debug.Log("check screen is = " + Screen.height * 0.1f);
		// The top inset is 10% of the display resolution height, truncated. For example, a height
		// of 2436 gives 243. The other edges are zero.
		targetWebView.insets = new UniWebViewEdgeInsets((int)(Screen.currentResolution.height * 0.1), 0, 0, 0);
	}

	static public void UniViewInsetsForIOS(UniWebView webView, UniWebViewOrientation orientation, RectTransform rect, Camera camera) {

		Vector3[] corners = new Vector3[4];

		// Unity fills these corners as bottom-left, top-left, top-right, bottom-right, so index 1
		// is top-left and index 3 is bottom-right.
		rect.GetWorldCorners(corners);

		float scale0 = 1;
		// Portrait multiplies screen points by the helper's screen scale and landscape divides by
		// it. Any other orientation keeps a scale of 1.
		if (orientation == UniWebViewOrientation.Potrait) {
			scale0 = UniWebViewHelper.screenScale;
		} else if (orientation == UniWebViewOrientation.LandScape) {
			scale0 = 1/UniWebViewHelper.screenScale;
		}
		float edg0;
		var scrPoint03 = camera.WorldToScreenPoint(corners [1]);
		edg0 = scrPoint03.y * scale0;
		// The top inset is the screen height minus the scaled y of the top-left corner, counted
		// down from the top edge.
		int top0 = UniWebViewHelper.screenHeight - (int)(edg0);

		float edg1;
		var scrPoint01 = camera.WorldToScreenPoint(corners [3]);
		edg1 = scrPoint01.y * scale0;
		int bottom0 = (int)(edg1);

		float edg2;
		var scrPoint02 = camera.WorldToScreenPoint(corners [1]);
		edg2 = scrPoint02.x * scale0;
		int left0 = (int)(edg2);

		float edg3 = camera.WorldToScreenPoint(corners [3]).x * scale0;
		// The right inset is the screen width minus the scaled x of the bottom-right corner.
		int right0 = UniWebViewHelper.screenWidth - (int)(edg3);

		webView.insets = new UniWebViewEdgeInsets(top0, left0, bottom0, right0);
	}


	private void ShowNews()
	{
		_webView.Show();
	}

	private void HideNews()
	{
		if (_isCompletedLoad) {
			_webView.Hide ();
		} else {
			_webView.Stop ();
		}
	}

	public void OnClickedCloseButton()
	{
		HideNews ();
		SingletonMonoBehaviour<STSceneLoader>.Instance.BackScene();

	}
}
