/*
 * Opens a UniWebView with its toolbar shown, loading either a StreamingAssets file named by
 * fileName or the raw htmlText string, and shows it with no transition edge and a 0.4 duration.
 */
using UnityEngine;

#pragma warning disable 0618

public class LocalHTMLSceneManager : MonoBehaviour {

	public string fileName;

	public string htmlText;

	public void LoadFromFile(){
		UniWebView webView = CreateWebView();
		
		webView.url = UniWebViewHelper.streamingAssetURLForPath(fileName);
		webView.Load();
		webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
	}
	
	public void LoadFromText(){
		UniWebView webView = CreateWebView();
		
		webView.LoadHTMLString(htmlText, null);
		webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
	}

	/// <summary>
	/// A GameObject named WebView is reused if one exists, but a new UniWebView component is added
	/// on each call.
	/// </summary>
	private UniWebView CreateWebView() {
		GameObject webObject = GameObject.Find ("WebView");
		if (webObject == null)
		{
			webObject = new GameObject ("WebView");
		}
		UniWebView webView = webObject.AddComponent<UniWebView> ();
		webView.toolBarShow = true;
		return webView;
	}
}
