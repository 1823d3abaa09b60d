/*
 * Shows a single news item by filling the title and body, activating this object and fading it in.
 * Closing fades it out and deactivates the object once the fade ends. SetUp must run before the
 * close callback, because the TweenAlpha is cached there.
 */
using UnityEngine;

public class NewsDetailView : MonoBehaviour
{
    [SerializeField]UIScrollView _scrollView;
    [SerializeField]UILabel _titleLabel;
    [SerializeField]UILabel _bodyLabel;

    private TweenAlpha _tweenAlpha;

    public void SetUp(string title,string body){
        _titleLabel.text = title;
        _bodyLabel.text = body;

        if (_tweenAlpha == null) {
            _tweenAlpha = gameObject.GetComponent<TweenAlpha> ();
        }

        // The object is activated before the tween plays, and the scroll view is reset so each
        // article opens at its start.
        gameObject.SetActive (true);

        _tweenAlpha.Play(true);
        _scrollView.ResetPosition();
    }

    public void OnCkickCloseNewsDetailViewButtonCallBack(){
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBACKBUTTON);

        // The one-shot callback deactivates the object only after the reverse fade completes.
        EventDelegate.Add(_tweenAlpha.onFinished,delegate {
            gameObject.SetActive(false);
        },true);

        _tweenAlpha.Play(false);
    }
}
