/*
 * Shares text and an optional image on Android by building an ACTION_SEND intent through Unity's
 * Java bridge and starting it from the current Unity activity inside a chooser. _PostMessage fixes
 * the target package and hands off to ActionSend. ActionSend sets the action, a PNG MIME type, the
 * package restriction and the stream and text extras, in that order, before wrapping the intent in
 * the chooser.
 */
using UnityEngine;
using System;

public class ClNativeCodeAndroid : MonoBehaviour
{
	public static void _PostMessage(string shareText, string imagePath)
	{
		string packageName = string.Empty;
		// Naming a package limits the intent to that single app instead of every app that accepts
		// a send.
		packageName = "com.twitter.android";
		ActionSend(shareText ,imagePath, packageName);
	}
	public static void ActionSend(string text, string imagePath, string packageName)
	{
		// Unity側のActivityインスタンスを取得する
		using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			// Intent のインスタンスを生成する
			using (AndroidJavaObject sendIntent = new AndroidJavaObject("android.content.Intent")) {
			
				// Intent のアクションを設定する
				sendIntent.Call<AndroidJavaObject>("setAction", "android.intent.action.SEND");
			
				// Intent にMIMEタイプを設定する
				sendIntent.Call<AndroidJavaObject>("setType", "image/png");

                // A null or empty package leaves the intent unrestricted, so any app handling the
                // send action may be offered.
                if (!string.IsNullOrEmpty(packageName)) {
					sendIntent.Call<AndroidJavaObject>("setPackage", packageName);
				}

				// Intent にエクストラデータを設定する
				if (!string.IsNullOrEmpty(imagePath)) {
					AndroidJavaClass cls_Uri = new AndroidJavaClass("android.net.Uri");
				
					// ローカル画像のURI
					AndroidJavaObject imageFile = new AndroidJavaObject("java.io.File", imagePath);
					// The path is wrapped in a file-scheme Uri, so the receiving app reads the
					// image directly from that path.
					sendIntent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.STREAM", cls_Uri.CallStatic<AndroidJavaObject>("fromFile", imageFile));
				}
			
				// Intent にエクストラデータを設定する
				if (!string.IsNullOrEmpty(text)) {
					// Text is attached only when non-empty, so an image-only share carries no text
					// extra.
					sendIntent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", text);
				}
                // Intent の表示を作成する
                using (AndroidJavaObject chooser = sendIntent.CallStatic<AndroidJavaObject>("createChooser", sendIntent, string.Empty))
				{
					chooser.Call<AndroidJavaObject>("putExtra", "android.intent.extra.EXTRA_INITIAL_INTENTS", sendIntent);

					// Intent を開始し、シェア画面に進む
					activity.Call("startActivity", chooser);
				}
			}
		}
	}
}
