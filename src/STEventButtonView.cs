/*
 * Button that opens an event page. Setup stores the ranking event and an optional listener and
 * shows the event's button sprite, and OnClickButton passes the event's id to that listener.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// イベントページに行くためのボタンクラス.
/// </summary>
public class STEventButtonView : MonoBehaviour {

    [SerializeField] private Image _buttonImage;

    private STRankingEvent _event;
    private UnityAction<int> _onClickButtonAction;

    void Start () {
    }

    /// <summary>
    /// イベント情報のセット.
    /// </summary>
    /// <param name="eventModel">イベント models/STModel.cs で管理.</param>
    public void Setup(STRankingEvent eventModel, UnityAction<int> listener = null ) {
        _event = eventModel;
        _onClickButtonAction = listener;
        if( _buttonImage != null ) {
            // eventModel is dereferenced here whenever a button image is assigned, so Setup needs
            // a non-null event.
            _buttonImage.sprite = _event.GetEventButtonSprite();
        }
    }

    /// <summary>
    /// ボタンクリック時の処理.
    /// </summary>
    public void OnClickButton() {
        if( _event == null || _onClickButtonAction == null ){
            return;
        }
        _onClickButtonAction( _event.id );
    }

}
