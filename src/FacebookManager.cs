/*
 * Facebook SDK integration: Awake initialises the SDK, and the init callback activates the app,
 * retrying initialisation once if the SDK is still not ready. ShareFacebook builds a post from the
 * current play's score, song and difficulty and sends it through FB.FeedShare, and ShareCallback
 * turns the outcome into a localized alert. The login and logout calls and the two HTTP response
 * handlers only issue requests or log what comes back; none of them stores state.
 */
using UnityEngine;
using System;
using Facebook.Unity;
using System.Collections.Generic;
using LitJson;
using System.Text;
using BestHTTP;

public class FacebookManager : MonoBehaviour {

    public static FacebookManager s_instance;

    public delegate void OnLoginDelegate();

    public FacebookManager() {

    }

    // ------------------------ Game Context data ------------------------ 
    private static readonly string m_gameTitle = "STELLIGHTS";
    private static readonly string m_companyLink = "http://www.rhythmgame.example/";
    // URL of the game in Google Play
    private static readonly string m_googlePlayLink = string.Empty;
    // Link of the game in Apple Store
    private static readonly string m_appStoreLink = "https://itunes.apple.com/us/app/stellight/id1099554407?l=ja&ls=1&mt=8";
    // Icon URL
    private static readonly string m_iconLink = "https://pbs.twimg.com/profile_images/786891320006619136/9pkNvYyp.jpg";

    void Awake() {
        // Both callbacks are handed to the SDK here: OnInitComplete runs when initialisation ends,
        // and OnHideUnity runs whenever the SDK's UI shows or hides the game.
        FB.Init(OnInitComplete, OnHideUnity);
        Debug.Log("FB.Init() called with " + FB.AppId);
    }

    private void OnInitComplete() {
        if (FB.IsInitialized) {
            Debug.Log("On Init Complete.");
            FB.ActivateApp();
        } else {
            // A single second attempt; its callback activates the app without checking
            // IsInitialized again, and no further retry follows.
            FB.Init(() => {
                FB.ActivateApp();
            });
        }
    }

    private void OnHideUnity(bool isGameShown) {
        Debug.Log("Is game shown: " + isGameShown);
    }

    private void AuthCallback(ILoginResult result) {
        // Login success is read from FB.IsLoggedIn rather than from result, and then the user id
        // and each granted permission are logged.
        if (FB.IsLoggedIn) {
            var aToken = AccessToken.CurrentAccessToken;
            Debug.Log(aToken.UserId);

            foreach (string perm in aToken.Permissions) {
                Debug.Log(perm);
            }

        } else {
            Debug.Log("User cancelled login");
        }
    }

    public static void ShareFacebook() {
        // Reads the play held by DataManager, so a play must have been recorded before sharing.
        PlayData currentPlayData = DataManager.GetInstance().playData;

        StringBuilder builder = new StringBuilder();
        builder.Append(ResultSceneController.GetSNSShareText(currentPlayData.playScore));
        builder.Append("\r\n");
        builder.Append("\r\n");
        builder.Append(currentPlayData.music.name);
        builder.Append(" - ");
        builder.Append(Score.GetDifficulty(currentPlayData.score.difficulty));
        builder.Append(" ");
        // D7 pads to seven digits, e.g. 123456 becomes "0123456"; lines are joined with CRLF, and
        // a blank line follows the share text.
        builder.Append(currentPlayData.playScore.ToString("D7"));
        builder.Append("\r\n");
        builder.Append("http://rhythmgame-official.example");
        builder.Append("\r\n");
        builder.Append("#STELLIGHTS");

        string shareText = builder.ToString();
        // Positional arguments: an empty picture link, the shared page, the title, an empty
        // caption, the built text, the icon, an empty media source, then the callback.
        FB.FeedShare(
            // フィードに表示される写真や動画へのリンク
            string.Empty,
            // シェアされるページのURL
            new Uri(m_companyLink),

            // コンテンツのタイトル。Facebookにてページのタイトルが表示される。
            m_gameTitle,
            // シェアされるページ内で表示する説明文。
            string.Empty,
            // 共有したいテキスト。
            shareText,
            // タイトルの左側に表示するアイコン画像（URL）
            new Uri(m_iconLink),
            // Deprecatedだそうですよ。
            string.Empty,
            ShareCallback);
    }

    private static void ShareCallback(IShareResult result) {
        // Cancellation counts as failure alongside any error text; success shows the same alert
        // whether or not the SDK returned a post id.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error)) {
            Debug.Log("ShareLink Error: " + result.Error);
            AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_CONNECTION_ERROR_ATTENTION"));
        } else if (!String.IsNullOrEmpty(result.PostId)) {
            // Print post identifier of the shared content
            AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_SEND"));
            Debug.Log(result.PostId);
        } else {
            // Share succeeded without postID
            Debug.Log("ShareLink success!");
            AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_SEND"));
        }
    }

    private static void CallFBLogin(FacebookDelegate<ILoginResult> complete) {
        FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, complete);
    }

    private void CallFBLogout() {
        FB.LogOut();
    }

    private static void AssociateAccountComplete(HTTPRequest originalRequest, HTTPResponse response) {
        Debug.Log(response.DataAsText);

        JsonData jd = JsonMapper.ToObject(response.DataAsText);

        // The && chain reads status_message only when status is present and equals 400; LitJson's
        // explicit casts throw if these values hold other JSON types, and a body that is not JSON
        // makes ToObject throw.
        if (jd.Keys.Contains("status") && (int)jd["status"] == 400 && (string)jd["status_message"] == "AuthAlreadyAssociated") {
            Debug.Log("AuthAlreadyAssociated");
        }

        if (!jd.Keys.Contains("success")) {
            return;
        }
        if ((bool)jd["success"]) {
            Debug.Log("success!");
        }
    }

    private static void AuthAccountComplete(HTTPRequest originalRequest, HTTPResponse response) {

        JsonData jd = JsonMapper.ToObject(response.DataAsText);
        // A response without "id" is ignored; otherwise id and username are cast and only logged.
        if (!jd.Keys.Contains("id")) {
            return;
        }
        int resultUserId = (int)jd["id"];
        string resultUserName = (string)jd["username"];
        Debug.Log("id:" + resultUserId + " username:" + resultUserName);

    }
}
