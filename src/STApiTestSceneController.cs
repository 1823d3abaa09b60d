/*
 * Drives a screen for trying API calls by hand. Start sets the URL to the mail-list endpoint and
 * the method to GET, and AddData stores key/value pairs and adds a row for each to a vertical
 * list. The send button builds a request from the URL, the method flag and the pairs through
 * HttpRequestCreator. The reply JSON, or the error response text, is written to the response
 * label.
 */
using System;
using LitJson;
using BestHTTP;

public class STApiTestSceneController : UnityEngine.MonoBehaviour {
    [UnityEngine.SerializeField]
    private CLViews.CLTextView _urlText;
    [UnityEngine.SerializeField]
    private CLViews.CLTextView _responceText;
    [UnityEngine.SerializeField]
    private CLViews.CLTextView _isPostText;
    [UnityEngine.SerializeField]
    private CLViews.CLVerticalListView _sendDataLayout;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject _sendDataPrefabs;

    /// <summary>
    /// Empty until Start; OnSendButtonClicked refuses to send while it is empty.
    /// </summary>
    private string _url = string.Empty;

    private bool _isPost = true;

    private System.Collections.Generic.Dictionary<string,string> _sendData = 
        new System.Collections.Generic.Dictionary<string, string>();
    private void Start () {
        this.SetUrl(NetworkConstants.GET_MAIL_LIST);
        this.SetIsPost(false);
    }

    void SetIsPost(bool isPost) {
        this._isPost = isPost;
        // The label shows POST for true and GET for false.
        this._isPostText.SetText(!this._isPost ? "GET" : "POST");
    }

    void SetUrl(string url) {
        this._url = url;
        this._urlText.SetText(url);
    }

    void AddData(string key, string value) {
        // Dictionary.Add throws on a key that was already added, so each key can be added once,
        // and the row is only built after the add succeeds.
        this._sendData.Add(key, value);
        var parts = UnityEngine.Object.Instantiate(this._sendDataPrefabs);
        var keyValue = parts.GetComponent<CLViews.CLKeyValueLabelView>();
        keyValue.SetKeyText(key);
        keyValue.SetValueText(value);
        this._sendDataLayout.AddChild(parts, false);
    }

    private void OnSuccess(JsonData jd) {
        this._responceText.SetText(jd.ToJson());
    }

    private void OnError (HTTPRequest request, HTTPResponse response) {
        this._responceText.SetText("Connection Erro : " + response.DataAsText);
    }

    /// <summary>
    /// 送信ボタンが押された時の処理
    /// </summary>
    public void OnSendButtonClicked() {
        if (string.IsNullOrEmpty(this._url)) {
            CLDialogController.Instance.ShowOkDialog("Error", "URLが設定されていません。");
            return;
        }

        CLHttpRequest req = HttpRequestCreator.CreateRequestApiTest(this._isPost, this._url, this._sendData, this.OnSuccess, this.OnError);

        req.send();
    }

    /// <summary>
    /// 閉じるボタン押下時
    /// </summary>
    public void OnCloseButtonClicked() {
        SingletonMonoBehaviour<STSceneLoader>.Instance.BackScene();
    }
}
