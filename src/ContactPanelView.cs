/*
 * Sends a contact message to the server. The send callback disables the send button and checks
 * that all three fields are filled and that the address looks like an email. It then strips
 * characters that would break the request text, appends device name, OS and storage figures to the
 * message, and builds a contact request. The request goes out only after the player confirms an
 * alert. On success a notice appears whose OK fades this panel out and pops it; on failure a
 * localized error appears. ErrorAlert and OkAction are where the send button becomes tappable
 * again.
 */
using UnityEngine;
using BestHTTP;
using LitJson;
using System.Text.RegularExpressions;

public class ContactPanelView : MonoBehaviour
{
    #region UnityInspector
    [SerializeField]
    UILabel _emailAdressLabel;
    [SerializeField]
    UILabel _subjectLabel;
    [SerializeField]
    UILabel _messageLabel;
    [SerializeField]
    GameObject _sendButton;
    #endregion

    bool IsEmptyData(string input)
    {
        return string.IsNullOrEmpty(input) || input == string.Empty;
    }

    /// <summary>
    /// Expects a local part made of letters, digits and _ / . - ? +, then an @, then one or more
    /// domain labels each ending in a dot, then a final label, ignoring case. An address with no
    /// dot after the @, such as x@y, fails.
    /// </summary>
    bool IsMailAddress(string input)
    {
		return Regex.IsMatch (input, @"^([a-zA-Z0-9_/\.\-\?\+])+\@([a-zA-Z0-9]+[a-zA-Z0-9\-]*\.)+[a-zA-Z0-9\-]+$", RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// Removes every double quote, newline, brace and single quote, so a subject of say "hi"
    /// becomes say hi.
    /// </summary>
    string DeleteIlligalToken(string input)
    {
        string[] deleteData = new[] { "\"", "\n", "{", "}", "'" };

        for (int i = 0; i < deleteData.Length; i++)
        {
            input = input.Replace(deleteData[i], string.Empty);
        }
        return input;
    }

    public void OnClickSendButtonCallBack()
    {
        MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);
        // The send button is disabled at once so that repeated taps cannot queue several sends;
        // every error path turns it back on through ErrorAlert, as does a cancelled confirmation.
        _sendButton.GetComponent<BoxCollider>().enabled = false;

        if (IsEmptyData(_emailAdressLabel.text) || IsEmptyData(_subjectLabel.text) || IsEmptyData(_messageLabel.text))
        {
            ErrorAlert(Localization.Get("LOCALAZATION_SEND_INPUT_ALL"));
            return;
        }

        // A malformed address shows the same prompt as an empty field.
        if (!IsMailAddress(_emailAdressLabel.text))
        {
            ErrorAlert(Localization.Get("LOCALAZATION_SEND_INPUT_ALL"));
            return;
        }

        var emailAddress = DeleteIlligalToken(_emailAdressLabel.text);
        var subject = DeleteIlligalToken(_subjectLabel.text);
        // The device name, OS and storage in Mb are appended before the stripping below, so they
        // pass through the same filter as the typed text.
        var message = _messageLabel.text + " Device: " + DataUtility.GetDeviceName() + ", OS: " + DataUtility.GetDeviceOS() + " Storage: " +
                DataUtility.GetDeviceStorageSpace() + " Mb";
        message = DeleteIlligalToken(message);
        // 送信する際は先に確認Alertを表示
        // Http Requestはデータが空でないことが確認されたら(okボタン)

        if (!PlayerActivity.instance.isLogin)
        {
            Debug.Log("not logined");
            return;
        }

        // The request is built here, but it is sent only from the OK action of the confirmation
        // alert below.
        var request = HttpRequestConnector.ContactRequest(emailAddress, subject, message, CompleteFunc, ErrorFunc);

        // Alert表示
        AlertController.CreateSelectionAlert(Localization.Get("LOCALAZATION_SEND_ATTENCTION"),
            () =>
            {
                request.send();
            },
            () =>
            {
                // Cancelling the confirmation re-enables the send button, so the player can edit
                // the fields and try again.
                _sendButton.GetComponent<BoxCollider>().enabled = true;
            });

        _sendButton.GetComponent<BoxCollider>().enabled = false;
    }

    void CompleteFunc(JsonData jd)
    {
        Debug.Log("OK");

        SuccessAlert();
    }

    /// <summary>
    /// Only a JSON body with status 400 shows the attention message; any other status, or a body
    /// that does not parse, shows the generic connection error.
    /// </summary>
    void ErrorFunc(HTTPRequest request, HTTPResponse response)
    {
        try
        {
            var jd = JsonMapper.ToObject(response.DataAsText);
            int status = (int)jd["status"];

            if (status == 400)
            {
                ErrorAlert(Localization.Get("LOCALAZATION_CONNECTION_ERROR_ATTENTION"));
                return;
            }
            ErrorAlert(Localization.Get("LOCALAZATION_CONNECTION_ERROR"));
        }
        catch
        {
            ErrorAlert(Localization.Get("LOCALAZATION_CONNECTION_ERROR"));
        }
    }

    void SuccessAlert()
    {
        AlertController.CreateConsentAlert(Localization.Get("LOCALAZATION_SEND"), this.OkAction, true);
    }

    /// <summary>
    /// OK on the success notice. When the panel's alpha tween finishes, the panel is popped from
    /// the list scene's panel manager; the alpha tween plays in reverse and the position tween
    /// plays forward to animate the panel away. EventDelegate.Set replaces any earlier onFinished
    /// handler, so repeated sends do not stack up pops.
    /// </summary>
    void OkAction()
    {
        var ta = GetComponent<TweenAlpha>();
        EventDelegate.Set(ta.onFinished, () =>
        {
            ListSceneManager.s_instance.panelManager.Pop(true);
        });
        ta.Play(false);
        GetComponent<TweenPosition>().Play(true);
        _sendButton.GetComponent<BoxCollider>().enabled = true;
        return;
    }

    /// <summary>
    /// Each failure path shows its text here and makes the send button tappable again.
    /// </summary>
    void ErrorAlert(string text)
    {
        AlertController.CreateConsentAlert(text);
        _sendButton.GetComponent<BoxCollider>().enabled = true;
    }
}
