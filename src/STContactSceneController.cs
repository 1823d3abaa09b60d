/*
 * Drives the contact form. Start hides the main menu, shows the back button and sets up the three
 * input fields. OnSubmitClick validates the fields, strips braces and single quotes, appends
 * device details to the body, and sends a contact request once the user confirms a dialog. The
 * submit button is disabled during a submission and is enabled again when validation fails, when
 * the dialog is cancelled, or when the request finishes either way. CompleteFunc and ErrorFunc are
 * the request callbacks, and only success clears the fields.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class STContactSceneController : STSceneController<STContactSceneController>
{	
    [SerializeField] private CLViews.CLInputFieldView _mailAdressInput;
    [SerializeField] private CLViews.CLInputFieldView _titleInput;
    [SerializeField] private CLViews.CLInputFieldView _bodyInput;
    
    [SerializeField] private CLViews.CLButtonView _submitButton;

    /// <summary>
    /// Keeps only the registered singleton instance. A duplicate destroys this component (not its
    /// GameObject) and returns before base.Awake runs.
    /// </summary>
    public override void Awake()
    {
        if(this != SingletonMonoBehaviour<STContactSceneController>.Instance)
        {
            Destroy(this);
            return;
        }

        base.Awake();
    }

    void Start ()
    {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(false);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);

        _mailAdressInput.SetContentType(InputField.ContentType.EmailAddress);
        _mailAdressInput.SetLineType(InputField.LineType.SingleLine);

        _titleInput.SetLineType(InputField.LineType.SingleLine);
        _titleInput.SetContentType(InputField.ContentType.Standard);
        _bodyInput.SetLineType(InputField.LineType.MultiLineNewline);
    }

    /// <summary>
    /// Treats null and "" as empty. Whitespace-only text such as " " counts as filled in.
    /// </summary>
    bool IsEmptyData(string input)
    {
        return ((string.IsNullOrEmpty(input) == true) || (input == string.Empty));
    }
    bool IsMailAddress(string input)
    {   
        Regex regex = new Regex (@"^([a-zA-Z0-9_/\.\-\?\+])+\@([a-zA-Z0-9]+[a-zA-Z0-9\-]*\.)+[a-zA-Z0-9\-]+$",
                                 RegexOptions.IgnoreCase);
        return regex.IsMatch (input);
    }

    /// <summary>
    /// Removes every occurrence of {, } and the single quote. For example, "it's {ok}" becomes "its
    /// ok"; all other characters, including double quotes, pass through.
    /// </summary>
    string DeleteIlligalToken(string input)
    {
        string[] illegalTokenArray = {"{", "}", @"'"};
        for(int i = 0; i < illegalTokenArray.Length; i++)
        {
            input = input.Replace(illegalTokenArray[i], string.Empty);
        }
        return input;
    }

    public void OnSubmitClick ()
    {                
        // Guests are refused before the button is disabled, and ErrorAlert still ends by enabling
        // it.
        STMusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBUTTON);

        if(STPlayer.instance.isGuestUser)
        {
            ErrorAlert("LOCALAZATION_CONNECTION_ERROR_ATTENTION");
            return;
        }
        // Disabling here blocks a second submission. Each later return either goes through
        // ErrorAlert or leaves re-enabling to the dialog's cancel handler or the request
        // callbacks.
        _submitButton.SetEnable(false);

        if(IsEmptyData(_mailAdressInput.GetText()) || IsEmptyData(_titleInput.GetText()) || IsEmptyData(_bodyInput.GetText()))
        {
            ErrorAlert("LOCALAZATION_SEND_INPUT_ALL");
            return;
        }
        // Validation runs on the raw text, before stripping. A malformed address shows the same
        // fill-in-all message as an empty field.
        if(!IsMailAddress(_mailAdressInput.GetText()))
        {
            ErrorAlert("LOCALAZATION_SEND_INPUT_ALL");
            return;
        }
        string mailAdress   = DeleteIlligalToken(_mailAdressInput.GetText());
        string title        = DeleteIlligalToken(_titleInput.GetText());
        string body = _bodyInput.GetText();

        // Device name, OS and free storage are appended before sanitizing, so those values are
        // stripped too. A body "Hi" becomes "Hi \nDevice: <name>, OS: <os> \nStorage: <n> Mb".
        body += " " + "\n" + "Device: " + DataUtility.GetDeviceName() + ", "
                                                 + "OS: "     + DataUtility.GetDeviceOS();
        body += " " + "\n" + "Storage: " + DataUtility.GetDeviceStorageSpace() + " Mb";
        body = DeleteIlligalToken(body);
        
        // The request is built here but only sent from the dialog's OK handler. CompleteFunc or
        // ErrorFunc runs when it finishes.
        CLHttpRequest request = HttpRequestCreator.ContactRequest(mailAdress,
                                                                  title,
                                                                  body,
                                                                  this.CompleteFunc,
                                                                  this.ErrorFunc);
        // Cancel enables the button again because no request goes out. Closing the dialog by an
        // outside tap is turned off.
        GameObject confirmDialog = CLDialogController.Instance.ShowOkCancelDialog(" ",
                                                                                  "LOCALAZATION_SEND_ATTENCTION",(UnityEngine.Events.UnityAction)delegate()
                                                                                                                     {                                                                                                                         
                                                                                                                         request.send();
                                                                                                                     },(UnityEngine.Events.UnityAction)delegate()
                                                                                                                     {
                                                                                                                         this._submitButton.SetEnable(true);
                                                                                                                     });
        confirmDialog.GetComponent<CLDialogView>().SetCloseByOutsideTapEnable(false);
    }

    /// <summary>
    /// The response data is not read; reaching this callback alone triggers the success path.
    /// </summary>
    void CompleteFunc (LitJson.JsonData jd)
    {
        SuccessAlert();
    }

    /// <summary>
    /// Only enables the button again. No dialog is shown, and the typed text stays in the fields.
    /// </summary>
    void ErrorFunc (BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
    {
        _submitButton.SetEnable(true);
    }

    /// <summary>
    /// Clears all three fields, then shows the localized sent message in an OK dialog that cannot
    /// be closed by an outside tap.
    /// </summary>
    void SuccessAlert ()
    {
        _submitButton.SetButtonActive(true);
        _mailAdressInput.SetText((string.Empty));
        _titleInput.SetText(string.Empty);
        _bodyInput.SetText(string.Empty);
        GameObject cDialog = CLDialogController.Instance.ShowOkDialog(" ", "LOCALAZATION_SEND");
        cDialog.GetComponent<CLDialogView>().SetCloseByOutsideTapEnable(false);
        _submitButton.SetEnable(true);
    }

    /// <summary>
    /// Shows the given localization key in an OK dialog and enables submit. It is used for the
    /// guest refusal and both validation failures.
    /// </summary>
    void ErrorAlert (string text)
    {
        _submitButton.SetButtonActive(true);
        GameObject cDialog = CLDialogController.Instance.ShowOkDialog(" ", text);
        cDialog.GetComponent<CLDialogView>().SetCloseByOutsideTapEnable(false);
        _submitButton.SetEnable(true);
    }
}
