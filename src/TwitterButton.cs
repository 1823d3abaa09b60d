/*
 * Shares the result on Twitter from Android. A tap checks through JNI whether the Twitter app is
 * installed and opens its store page if not. Otherwise a coroutine grabs the screen at the end of
 * the frame and writes it as PNG bytes to a file. It then hands that path and the play's share
 * text to SocialWorker. OnFinshedTweet receives the post result as a string and shows an alert
 * whose OK halves the button's alpha and disables its collider.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWorker;

public class TwitterButton : MonoBehaviour
{
    private int _intWidth = 0;
    private int _intHeight = 0;
    private readonly string _thisButtonName = "TwitterButton";
    private readonly string imageName = "/image.png";

    private string _strPath = string.Empty;

    /**
     * Twitterボタンを押したときのコールバック
     **/
    public void OnClickTwitterButtonCallBack()
    {
        gameObject.name = _thisButtonName;
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);

        PlayData data = DataManager.GetInstance().playData;
        if (!CheckInstalledPackage("com.twitter.android"))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.twitter.android&hl=ja");
            return;
        }
        StartCoroutine("Capture", data.GetSNSShareText());

    }
    
    /**
     * スクリーンキャプチャ後
     * Twitterポストのコールバック
     * - isPostはネットワーク未接続などで送信に失敗したら"false"
     * 成功したら "true" が入ってる
     **/
    private void OnFinshedTweet(string isPost)
    {
        // Only the exact string "true" counts as success, and only then is the event logged; both
        // alerts end in OkAction.
        if(isPost == "true")
        {
			DataUtility.GoogleAnalyticsLogEvent(SceneNameConstants.RESULT_SCENE, "OnClickButton", "Twitter", 1);
			AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_SEND"), OkAction, true);
            
        }
        else
        {
            AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_CONNECTION_ERROR"), OkAction, true);
        }
    }

    private void OkAction()
    {
        TweenAlpha tweenAlpha = GetComponent<TweenAlpha>();
        float alpha = GetComponent<UI2DSprite>().color.a;
        
        tweenAlpha.from = alpha;
        // Each OK halves the alpha from its current value, so 1.0 goes to 0.5, and the disabled
        // collider blocks further taps.
        tweenAlpha.to = alpha / 2;
        tweenAlpha.ResetToBeginning();
        tweenAlpha.enabled = true;
        GetComponent<BoxCollider>().enabled = false;
    }


    /**
     * インスタンス終了する前に、スクリーン画像をアプリケーションの一時フォルダに保存しておく
     **/
    private IEnumerator Capture(string shareText)
    {
        _intWidth = Screen.width;
        _intHeight = Screen.height;

        // ReadPixels needs the frame to finish rendering, so this waits for end of frame; the size
        // was taken earlier, in the tap's frame.
        yield return new WaitForEndOfFrame();

        Texture2D txtScreenshot = new Texture2D(_intWidth, _intHeight, TextureFormat.RGB24, false);
        // Reads the whole screen into the RGB24 texture; Compress runs after encoding, so it does
        // not change the saved PNG.
        txtScreenshot.ReadPixels(new Rect(0f, 0f, _intWidth, _intHeight), 0, 0, true);
        byte[] imagebytes = txtScreenshot.EncodeToPNG();
        txtScreenshot.Compress(false);
        // The file is written without an extension at persistentDataPath/image and overwritten on
        // each share.
        _strPath = Application.persistentDataPath + "/image";
        File.WriteAllBytes(_strPath, imagebytes);

		SocialWorker.PostTwitter(shareText, "", _strPath, null);

    }

    private bool CheckInstalledPackage(string packageName)
    {
        bool isInstalled = false;

        AndroidJNI.AttachCurrentThread();
        // The local JNI frame lets PopLocalFrame in finally free the Java references made during
        // the scan, even after an exception.
        AndroidJNI.PushLocalFrame(0);
        try
        {
            using (AndroidJavaClass jUnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject joActivity = jUnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            using (AndroidJavaObject joPackageManager = joActivity.Call<AndroidJavaObject>("getPackageManager"))
            using (AndroidJavaObject joApplicationInfoList = joPackageManager.Call<AndroidJavaObject>("getInstalledApplications", 0))
            {
                // Scans the installed applications one by one and stops at the first exact
                // package-name match; any exception is logged, and the app then counts as not
                // installed.
                int applicationCount = joApplicationInfoList.Call<int>("size");

                for (int index = 0; index < applicationCount; index++)
                {
                    string stringPackageName = GetPackageName(joApplicationInfoList, index);
                    if (!string.IsNullOrEmpty(stringPackageName))
                    {
                        if (packageName.Equals(stringPackageName))
                        {
                            isInstalled = true;
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        finally
        {
            AndroidJNI.PopLocalFrame(IntPtr.Zero);
        }
        return isInstalled;
    }

    private string GetPackageName(AndroidJavaObject joApplicationInfoList, int index)
    {
        string packageName = string.Empty;
        
        AndroidJNI.AttachCurrentThread();
        // Each lookup gets its own local frame, so references don't pile up across a long
        // application list; a failing item returns empty and the caller skips it.
        AndroidJNI.PushLocalFrame(0);
        try
        {
            using (AndroidJavaObject joApplicationInfo = joApplicationInfoList.Call<AndroidJavaObject>("get", index))
            {
                packageName = joApplicationInfo.Get<string>("packageName");
            }
        }
        catch (Exception)
        {
            return string.Empty;
        }
        finally
        {
            AndroidJNI.PopLocalFrame(IntPtr.Zero);
        }
        return packageName;
    }
}
