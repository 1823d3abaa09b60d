/*
 * Requests the news list from the server on Start and hands the result to the scroll view. On
 * error it logs and shows a localized connection alert. Clicks on news rows come back through
 * OnClickNewsItemButtonCallBack and open the detail view.
 */
using UnityEngine;

public class NewsPanelView : MonoBehaviour
{
    [SerializeField]
    NewsScrollView _newsScrollView;
    [SerializeField] 
    NewsDetailView _newsDetailView;

    private string _languageType = "ENGLISH";

    void Start(){
        SetUp ();
    }

    private void SetUp(){
        var handler = HttpRequestConnector.InformationRequest (CompleteFunc,ErrorFunc);
        handler.send();
    }

    private void CompleteFunc(LitJson.JsonData jd){
        // The JsonData is serialized back to text and mapped onto NewsListModel, so the response
        // fields must match that model's members.
        var data = LitJson.JsonMapper.ToObject<NewsListModel>(LitJson.JsonMapper.ToJson(jd));
        _newsScrollView.SetUp(data);
    }

    private void ErrorFunc(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response){
        Debug.Log("server error");
        ErrorAlert();
    }

    public void OnClickNewsItemButtonCallBack(string title,string body){
        _newsDetailView.SetUp(title,body);
    }

    private void ErrorAlert(){
        string content = Localization.Get ("LOCALAZATION_CONNECTION_ERROR");
        AlertController.CreateConsentAlert (content);
    }
}
