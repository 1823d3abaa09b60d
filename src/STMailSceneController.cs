/*
 * Loads the player's mail from the server and shows it in two lists, unclaimed and claimed. Start
 * requests the mail list, and on a successful parse the empty messages are set and Setup builds
 * one row per mail from the mail manager. Tapping an unclaimed row calls RequestReceiveMail, and
 * the reply is judged by its status code. On success, ReceiveMail moves the mail in the manager,
 * grants the item by kind, moves the row into the received list and lowers the mail badge by one.
 * _receivingMailId carries the claimed id into the reply handling.
 */
using BestHTTP;
using CLViews;
using LitJson;
using UnityEngine;
using UnityEngine.Events;

public class STMailSceneController : STSceneController<STMailSceneController> {
    [SerializeField]
    private GameObject _listItemPrefab;

    [SerializeField]
    private CLVerticalListView _notReceiveList;

    [SerializeField]
    private CLVerticalListView _receivedList;

    [SerializeField]
    private CLTextView _messageText;

    [SerializeField]
    private CLTextView _messageTextReceived;

    [SerializeField]
    private SimpleAnimation _mailListAnimator;

    [SerializeField]
    private SimpleAnimation _receivedMailListAnimator;

    private string MAIL_INSTANCE_NAME          = "MailItem_";
    private string RECEIVED_MAIL_INSTANCE_NAME = "ReceivedMailItem_";
    /// <summary>
    /// -1 means no claim is being handled. OnReceiveRequestSuccess treats any negative id as a
    /// failed claim.
    /// </summary>
    private int    _receivingMailId            = -1;

    public override void Awake ()
    {
        // Only the singleton instance survives. A duplicate removes this component, not its
        // GameObject, and skips the base Awake.
        if (this != Instance)
        {
            Destroy(this);
            return;
        }

        base.Awake ();
    }

    public override string GetSceneName ()
    {
        return STSceneNameConstants.STMAIL_SCENE;
    }

    protected override void OnSceneEnable ()
    {
        STRootSceneManager.Instance.SetMainMenuVisible(true);
        STRootSceneManager.Instance.ChangeActiveBackButton(true);
    }

    private void Start ()
    {
        STSystemGuideManager.instance.ShowGuideIfNotShown (STSystemGuideConstants.SYSTEM_GUIDE_SCRIPT_PATH_MAIL);
        RequestGetMail ();
    }

    private void Setup ()
    {
        STMailManager manager = STModelManager<STMailManager>.instance;

        // Unclaimed rows go in through InstantiateMailItem, which puts each one at the top, so
        // they appear in the reverse of the manager's order.
        foreach (STMail mail in manager.mailList.Values)
        {
            Debug.Log ("[Test mail] id = " + mail.id + mail.title + "  " + mail.itemId);
            InstantiateMailItem (mail);
        }

        foreach (STMail mail in manager.receivedMailList.Values)
        {
            Debug.Log ("[Test mail] received id = " + mail.id + mail.title + "  " + mail.itemId);
            InstantiateReceivedMailItem (mail);
        }
    }

    private void InstantiateMailItem (STMail mail)
    {
        // Adding any row to a list hides that list's empty message.
        _messageText.gameObject.SetActive (false);

        GameObject instance     = Instantiate (_listItemPrefab);
        STMailListItemView view = instance.GetComponent <STMailListItemView> ();

        // Unclaimed rows get RequestReceiveMail as their claim callback; received rows get null
        // instead.
        view.Setup (mail, RequestReceiveMail, false);
        // ReceiveMail searches for this name, MailItem_ plus the mail id, with GameObject.Find to
        // remove the row.
        instance.name = MAIL_INSTANCE_NAME + mail.id;

        _notReceiveList.AddChild (instance);

        instance.transform.SetSiblingIndex (0);
    }

    private void InstantiateReceivedMailItem (STMail mail, bool toTop = false)
    {
        _messageTextReceived.gameObject.SetActive (false);

        GameObject instance  = Instantiate (_listItemPrefab);
        STItem item          = STModelManager<STItemMaster>.instance.FindItemById (mail.itemId);
        STMailListItemView v = instance.GetComponent <STMailListItemView> ();

        v.Setup (mail, null, true);
        instance.name = RECEIVED_MAIL_INSTANCE_NAME + mail.id;
        _receivedList.AddChild (instance);

        // Rows built during the initial load are appended, while a freshly claimed one is placed
        // at the top.
        if (toTop)
        {
            instance.transform.SetSiblingIndex (0);
        }
    }

    private void RequestGetMail ()
    {
        CLHttpRequest hr = HttpRequestCreator.GetMailListRequest (OnGetMailRequestSuccess, OnGetMailRequestFailed);
        hr.SetErrorDialogMessage ("LOCALIZATION_MAIL_NETWORK_ERROR");
        hr.send ();
    }

    private void OnGetMailRequestSuccess (JsonData json)
    {
        // A failed parse goes through OnFailed, which shows the network error in both lists and in
        // a dialog.
        bool flag = NetworkDataParser.ParseMailList (json);

        if (flag == false)
        {
            OnFailed ();
            return;
        }

        STMailManager manager = STModelManager<STMailManager>.instance;

        // Both empty messages are reset, then shown again only for a list that has no mail.
        _messageText.gameObject.SetActive (false);
        _messageTextReceived.gameObject.SetActive (false);

        if (manager.mailList.Count == 0)
        {
            _messageText.gameObject.SetActive (true);
            _messageText.SetText ("LOCALIZATION_MAIL_EMPTY");
        }

        if (manager.receivedMailList.Count == 0)
        {
            _messageTextReceived.gameObject.SetActive (true);
            _messageTextReceived.SetText ("LOCALIZATION_RECEIVED_MAIL_EMPTY");
        }

        Setup ();
    }

    private void OnFailed ()
    {
        _messageText.gameObject.SetActive (true);
        _messageTextReceived.gameObject.SetActive (true);

        _messageText.SetText ("LOCALIZATION_MAIL_NETWORK_ERROR");
        _messageTextReceived.SetText ("LOCALIZATION_MAIL_NETWORK_ERROR");

        CLDialogController.Instance.ShowOkDialog ("LOCALIZATION_ERROR", "LOCALIZATION_MAIL_NETWORK_ERROR", null);
    }

    private void OnGetMailRequestFailed (HTTPRequest request, HTTPResponse response)
    {
    }

    private void RequestReceiveMail (int mailId)
    {
        STMail mail = STModelManager<STMailManager>.instance.FindMail (mailId);

        // Expired mail is refused locally with a dialog, and no request is sent.
        if (STTimeHelper.IsPast (mail.limitTime))
        {
            CLDialogController.Instance.ShowOkDialog ("LOCALIZATION_ERROR", "LOCALIZATION_MAIL_EXPIRED", null);
            return;
        }

        // Each request restores its own claim id when its reply arrives, so overlapping claims
        // keep their ids apart.
        _receivingMailId = mailId;
        CLHttpRequest hr = HttpRequestCreator.ReceiveMailItemRequest (mailId, jd => { _receivingMailId = mailId; OnReceiveRequestSuccess (jd); }, OnReceiveRequestFailed);
        hr.send ();
    }

    private void OnReceiveRequestSuccess (JsonData jd)
    {
        string status = STJsonHelper.getString (jd, "receive_mail_item_status", string.Empty);

        switch (status)
        {
        // UM200 is the success code. Any other status, listed or not, shows the connection error
        // dialog.
        case "UM200":
            {
                // A negative id means there is no claim to apply, so a success reply is reported
                // as a failure.
                if (_receivingMailId < 0)
                {
                    OnReceiveRequestFailed ();
                }
                else
                {
                    ReceiveMail (_receivingMailId);
                }

                break;
            }

        case "UM400":
        case "UM401":
            {
                OnReceiveRequestFailed ();
                break;
            }

        default:
            {
                OnReceiveRequestFailed ();
                break;
            }
        }

        // The id is cleared after every reply, success or not.
        _receivingMailId = -1;
    }

    private void ReceiveMail (int id)
    {
        // The manager hands back the claimed mail, and its item kind decides how the item is
        // granted.
        STMail mail = STModelManager<STMailManager>.instance.ReceiveMail (id);

        STItemKind kind = mail.itemKind;

        switch (kind)
        {
        case STItemKind.CONSUMPTION_ITEMS:
            {
                // For consumables, the mail's itemId is an item-count id, which is resolved to an
                // item id and an amount before adding.
                STConsumptionItemCount count = STModelManager<STItemMaster>.instance.FindConsumptionItemCountById (mail.itemId);

                if (count != null)
                {
                    STModelManager<STItemManager>.instance.AddItemCount (count.itemId, count.itemCount, true);
                }
                else
                {
                    CLDialogController.Instance.ShowOkDialog ("LOCALIZATION_ERROR", "LOCALIZATION_UNEXPECTED_ERROR_MESSAGE");
                }

                break;
            }

        case STItemKind.ICONS:
            {
                STIcon icon = STModelManager<STIconMaster>.instance.FindIconById (mail.itemId);

                if (icon != null)
                {
                    // Icons, titles and skins are each registered by id and announced with a toast
                    // that names the item with a count of one.
                    STPlayer.instance.RegisterUserIcon (icon.id);
                    string name = string.Format (CLLanguageManager.Instance.GetLocalizedText ("LOCALIZATION_ICON_NAME"), icon.name);
                    CLToastController.instance.ShowToast("LOCALIZATION_GET_MULTIPLE_ITEM", new object[]{name, 1});
                }
                else
                {
                    CLDialogController.Instance.ShowOkDialog ("LOCALIZATION_ERROR", "LOCALIZATION_UNEXPECTED_ERROR_MESSAGE");
                }

                break;
            }

        case STItemKind.HONORARY_TITLES:
            {
                STHonorary honorary = STModelManager<STHonoraryMaster>.instance.FindHonoraryById (mail.itemId);

                if (honorary != null)
                {
                    STPlayer.instance.RegisterUserHonorary (honorary.id);
                    string name = string.Format (CLLanguageManager.Instance.GetLocalizedText ("LOCALIZATION_HONORARY_TITLE_NAME"), honorary.name);
                    CLToastController.instance.ShowToast("LOCALIZATION_GET_MULTIPLE_ITEM", new object[]{name, 1});
                }
                else
                {
                    CLDialogController.Instance.ShowOkDialog ("LOCALIZATION_ERROR", "LOCALIZATION_UNEXPECTED_ERROR_MESSAGE");
                }

                break;
            }

        case STItemKind.SKIN:
            {
                STCharacterSkin skin = STModelManager<STSkinMaster>.instance.FindCharacterSkinById (mail.itemId);

                if (skin != null)
                {
                    STModelManager<STUserSkinManager>.instance.AddUserCharacterSkin (skin.id);
                    string name = string.Format (CLLanguageManager.Instance.GetLocalizedText ("LOCALIZATION_CHARACTER_SKIN_NAME"), skin.name);
                    CLToastController.instance.ShowToast("LOCALIZATION_GET_MULTIPLE_ITEM", new object[]{name, 1});
                }
                else
                {
                    CLDialogController.Instance.ShowOkDialog ("LOCALIZATION_ERROR", "LOCALIZATION_UNEXPECTED_ERROR_MESSAGE");
                }

                break;
            }

        // SUPER grants nothing here, but the row is still moved and the badge still lowered.
        case STItemKind.SUPER:
            {
                break;
            }
        }

        // GameObject.Find only finds active objects, so an inactive row with this name is left in
        // place.
        GameObject target = GameObject.Find (MAIL_INSTANCE_NAME + id);

        if (target)
        {
            Destroy (target);
        }

        InstantiateReceivedMailItem (mail, true);

        // Each successful claim lowers the mail badge by exactly one.
        STHomeSceneManager.Instance.badgeController.AddMailBadgeCount (-1);
    }

    private void OnReceiveRequestFailed (HTTPRequest request, HTTPResponse response)
    {
    }

    private void OnReceiveRequestFailed ()
    {
        CLDialogController.Instance.ShowOkDialog ("LOCALAZATION_CONNECTION_ERROR", "LOCALAZATION_CONNECTION_ERROR_ATTENTION", null);
    }

    public void OnListVisible (bool isReceived)
    {
        // Only the animator of the list being shown is enabled, and OnListHidden disables that
        // same one.
        if (isReceived)
        {
            _receivedMailListAnimator.enabled = true;
        }
        else
        {
            _mailListAnimator.enabled = true;
        }
    }

    public void OnListHidden (bool isReceived)
    {
        if (isReceived)
        {
            _receivedMailListAnimator.enabled = false;
        }
        else
        {
            _mailListAnimator.enabled = false;
        }
    }
}
