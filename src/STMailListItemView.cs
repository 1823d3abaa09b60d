/*
 * Fills one mail row with its title, attached item and receive deadline. A click on the receive
 * button forwards the mail id to the owner's listener. Already received mails hide the button and
 * the deadline instead of wiring the click.
 */
using CLViews;
using UnityEngine;
using UnityEngine.Events;

public class STMailListItemView : MonoBehaviour
{
    [SerializeField]
    private STItemView _itemView;

    [SerializeField]
    private CLTextView _titleText;

    [SerializeField]
    private CLTextView _limitTimeText;

    [SerializeField]
    private CLButtonView _receiveButton;

    private int _mailId = -1;

    private UnityAction<int> _onReceiveListener;


    public void Setup(STMail mail, UnityAction<int> listener, bool isReceived = false)
    {
        _mailId = mail.id;

        _titleText.SetText(mail.title);
        _itemView.Setup(mail.itemKind, mail.itemId);
        _limitTimeText.SetText("LOCALIZATION_MAIL_RECEIVE_LIMIT_AT", STTimeHelper.GetLimitDateTimeString(mail.limitTime));

        _onReceiveListener = listener;

        if (!isReceived)
        {
            _receiveButton.AddOnClickListener(OnReceiveMail);
        }
        else
        {
            _receiveButton.gameObject.SetActive(false);
            _limitTimeText.gameObject.SetActive(false);
        }


    }

    public void OnReceiveMail()
    {
        // A row that was never set up keeps _mailId at -1 and ignores clicks.
        if (_mailId < 0) { return; }
        if (_onReceiveListener == null) { return; }

        _onReceiveListener.Invoke(_mailId);
    }
}
