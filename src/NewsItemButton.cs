/*
 * Fills a news list row from a NewsModel and, on click, opens its detail view. The title gets a
 * localized prefix chosen by the type code.
 */
using UnityEngine;

public class NewsItemButton : MonoBehaviour
{
    [SerializeField]UILabel _titleLabel;
    [SerializeField]public UILabel _dateLabel;
    private NewsModel _newsModel;

    private string UPDATE = "【更新】";
    private string BUG = "【不具合】";
    private string INFO = "【お知らせ】";


    public void SetUp(NewsModel data){
        _newsModel = data;
        _titleLabel.text = GetNewsType(data.type) + data.title;
        _dateLabel.text = data.date_time;
    }

    public void OnClickNewsItemButtonCallBack(){
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        // The NewsPanelView is found among this row's parents, so the row must sit under one. It
        // receives the same prefixed title shown in the list, along with the body.
        NGUITools.FindInParents<NewsPanelView> (gameObject).OnClickNewsItemButtonCallBack (GetNewsType (_newsModel.type) + _newsModel.title, _newsModel.body);
    }

    private string GetNewsType(string type){
        switch (type) {
            case "U":
                return Localization.Get ("LOCALAZATION_NEWS_UPDATE");
            case "B":
                return Localization.Get ("LOCALAZATION_NEWS_BUG");
            case "I":
                return Localization.Get ("LOCALAZATION_NEWS_INFO");
            default:
                return string.Empty;
        }
    }
}
