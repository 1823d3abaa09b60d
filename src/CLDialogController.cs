/*
 * Singleton that queues and shows modal dialogs. Every public Show variant builds a button list or
 * dictionary and funnels into Show, which instantiates a dialog under the dialogs node and then
 * either displays it or, while another dialog is current, parks it inactive. Text dialogs and
 * body-prefab dialogs both start from the shared dialog prefab via ShowDialogMain, and body-prefab
 * dialogs swap in a custom body next to the default text body. Each view reports back through
 * OnCloseDialog after its close animation. That callback promotes the next queued child, or hides
 * the background screen once none remain, so only one dialog is current at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

///////////////////////////////////////////////////////////
//
// A dialog controller script.
//
///////////////////////////////////////////////////////////
public class CLDialogController : MonoBehaviour
{
    /// Reference to GameObject name.
    public static string OBJECT_NAME = "dialogController";

    /// singleton instance
    private static CLDialogController _instance;

    /// Getter for __instance.
    public static CLDialogController Instance { get { return _instance; } }

    /// dialog prefabs. 
    [SerializeField]
    private GameObject _dialogPrefabs;

    /// Background screen shown behind dialogs.
    [SerializeField]
    private CLDialogBgScreenView _bgScreen;

    /// dialogs node.
    [SerializeField]
    private GameObject _dialogs;

    /// Current showing dialog.
    private GameObject _currentDialog;

    #region public method

    /// <summary>
    /// Keeps the first instance as the singleton; a later instance removes only this component and
    /// leaves its GameObject in the scene.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    /// <summary>
    /// Looks the controller up by scene object name instead of through the singleton. It returns
    /// null with a warning when no object named OBJECT_NAME exists, and also returns null if that
    /// object lacks the component.
    /// </summary>
    [System.Obsolete("Use CLDialogController.Instance instead.")]
    public static CLDialogController Find()
    {
        GameObject findGo = GameObject.Find(OBJECT_NAME);
        if (!findGo)
        {
            Debug.LogWarning("[CLUI Error] [" + OBJECT_NAME + "] is not Found!!!");
            return null;
        }
        return findGo.GetComponent<CLDialogController>();
    }

    /// Show ok-dialog prefab.
    public GameObject ShowOkDialog(string title, string message)
    {
        return ShowOkDialog(title, message, null);
    }

    /// Show ok-dialog prefab.
    // ! @param listener listener of OK button
    public GameObject ShowOkDialog(string title, string message, UnityAction listener)
    {
        return ShowOneButtonDialog(title, message, "OK", listener);
    }

    /// Show ok cakcel dialog prefab.
    public GameObject ShowOkCancelDialog(string title, string message, UnityAction okListener, UnityAction cancelListener = null)
    {
        // Cancel is passed as the first button so it is added to the footer before OK, and
        // cancelListener is bound to it; okListener goes with OK.
        return ShowTwoButtonsDialog(title, message, "キャンセル", "OK", cancelListener, okListener);
    }

    /// Show One button dialog prefab.
    public GameObject ShowOneButtonDialog(string title, string message, string button, UnityAction listener, CLDialogButtonType buttonType = CLDialogButtonType.NORMAL)
    {
        // The dictionary form keys buttons by their label, so a given label can appear only once.
        Dictionary<string, UnityAction> buttonDictionary = new Dictionary<string, UnityAction>();
        buttonDictionary.Add(button, listener);
        return ShowDialog(title, message, buttonDictionary);
    }

    /// Show Two buttons dialog prefab.
    public GameObject ShowTwoButtonsDialog(string title, string message, string button1, string button2, UnityAction listener1, UnityAction listener2)
    {
        return ShowTwoButtonsDialog(title, message, button1, listener1, CLDialogButtonType.NORMAL, button2, listener2, CLDialogButtonType.NORMAL);
    }

    /// Show Two buttons dialog prefab.
    public GameObject ShowTwoButtonsDialog(string title, string message, string button1, UnityAction listener1, CLDialogButtonType buttonType1, string button2, UnityAction listener2, CLDialogButtonType buttonType2)
    {
        // Buttons are added in list order, so button1 ends up first in the footer.
        List<CLDialogButtonInfo> list = new List<CLDialogButtonInfo>();
        list.Add(new CLDialogButtonInfo(button1, listener1, buttonType1));
        list.Add(new CLDialogButtonInfo(button2, listener2, buttonType2));
        return ShowDialog(title, message, list);
    }

    /// Show Three buttons dialog prefab.
    public GameObject ShowThreeButtonsDialog(string title, string message, string button1, string button2, string button3, UnityAction listener1, UnityAction listener2, UnityAction listener3)
    {
        return ShowThreeButtonsDialog(title, message, button1, listener1, CLDialogButtonType.NORMAL, button2, listener2, CLDialogButtonType.NORMAL, button3, listener3, CLDialogButtonType.NORMAL);
    }

    /// Show Three buttons dialog prefab.
    public GameObject ShowThreeButtonsDialog(string title, string message, string button1, UnityAction listener1, CLDialogButtonType buttonType1, string button2, UnityAction listener2, CLDialogButtonType buttonType2, string button3, UnityAction listener3, CLDialogButtonType buttonType3)
    {
        List<CLDialogButtonInfo> list = new List<CLDialogButtonInfo>();
        list.Add(new CLDialogButtonInfo(button1, listener1, buttonType1));
        list.Add(new CLDialogButtonInfo(button2, listener2, buttonType2));
        list.Add(new CLDialogButtonInfo(button3, listener3, buttonType3));
        return ShowDialog(title, message, list);
    }

    public GameObject ShowDialog(CLDialogInfo dialogInfo)
    {
        // Casting null selects the dictionary overload of ShowDialog(string, string, ...), which
        // would otherwise be ambiguous with the list overload. Only the title and message of the
        // info are used here.
        return ShowDialog(dialogInfo.title, dialogInfo.message, (Dictionary<string, UnityAction>)null);
    }

    public GameObject ShowDialog(CLDialogInfo dialogInfo, Dictionary<string, UnityAction> buttonList = null)
    {
        return ShowDialog(dialogInfo.title, dialogInfo.message, buttonList);
    }

    public GameObject ShowDialog(GameObject prefab)
    {
        // The prefab must carry its own CLDialogView. It is queued like any other dialog, but it
        // gets no title, body or buttons from here.
        return Show(prefab);
    }

    public GameObject ShowDialog(string title, GameObject bodyPrefab, string buttonText, UnityAction buttonListener, CLDialogButtonType buttonType = CLDialogButtonType.NORMAL)
    {
        List<CLDialogButtonInfo> buttonInfoList = new List<CLDialogButtonInfo>();
        buttonInfoList.Add(new CLDialogButtonInfo(buttonText, buttonListener, buttonType));

        return ShowDialog(title, bodyPrefab, buttonInfoList);
    }

    public GameObject ShowDialog(string title, GameObject bodyPrefab, Dictionary<string, UnityAction> buttonList = null)
    {
        // ShowDialogWithBodyPrefab has already displayed or queued the dialog, so the title and
        // buttons are filled in afterwards on the live instance.
        CLDialogView view = ShowDialogWithBodyPrefab(bodyPrefab);
        view.SetTitle(title);
        AddButtons(view, buttonList);

        return view.gameObject;
    }

    public GameObject ShowDialog(string title, GameObject bodyPrefab, List<CLDialogButtonInfo> buttonInfoList)
    {
        CLDialogView view = ShowDialogWithBodyPrefab(bodyPrefab);
        view.SetTitle(title);
        AddButtons(view, buttonInfoList);

        return view.gameObject;
    }

    public GameObject ShowDialog(string title, string message, Dictionary<string, UnityAction> buttonList = null)
    {
        // Title and body are set after the dialog is instantiated and possibly already shown; an
        // empty title hides the header (see CLDialogView.SetTitle).
        CLDialogView view = ShowDialogMain();
        view.SetTitle(title);
        view.SetBody(message);
        AddButtons(view, buttonList);

        return view.gameObject;
    }

    public GameObject ShowDialog(string title, string message, List<CLDialogButtonInfo> buttonInfoList)
    {
        var view = ShowDialogMain();
        view.SetTitle(title);
        view.SetBody(message);
        AddButtons(view, buttonInfoList);

        return view.gameObject;
    }

    /// <summary>
    /// A null or empty dictionary adds nothing. Otherwise each key becomes the button text and its
    /// value the click listener, using AddButton's default NORMAL type.
    /// </summary>
    public void AddButtons(CLDialogView view, Dictionary<string, UnityAction> buttonList)
    {
        if (buttonList != null)
        {
            if (buttonList.Count > 0)
            {
                foreach (string key in buttonList.Keys)
                {
                    view.AddButton(key, buttonList[key]);
                }
            }
        }
    }

    /// <summary>
    /// Unlike the dictionary form, each entry keeps its own button type and duplicate labels are
    /// allowed; a null list adds nothing.
    /// </summary>
    public void AddButtons(CLDialogView view, List<CLDialogButtonInfo> buttonInfoList)
    {
        if (buttonInfoList != null)
        {
            foreach (CLDialogButtonInfo info in buttonInfoList)
            {
                view.AddButton(info.text, info.onClick, info.buttonType);
            }
        }
    }

    /// Show dialog with body prefab.
    private CLDialogView ShowDialogWithBodyPrefab(GameObject bodyPrefab)
    {
        // The custom body is inserted at the default text body's sibling index under the same
        // parent, which pushes the text body one slot down. The text body is then hidden, so the
        // custom body takes its place in the layout order.
        var view = ShowDialogMain();

        GameObject dialogBody = Instantiate(bodyPrefab);
        // A CLDialogExtension on the body root is stored on the view, so callers can later reach
        // body components through CLDialogView.GetExtensionData<T>.
        var dialogExtension = dialogBody.GetComponent<CLDialogExtension>();
        if (dialogExtension)
        {
            view.extensionData = dialogExtension;
        }

        var dialogBodyGo = view.dialogBody.gameObject;
        if (dialogBodyGo)
        {
            dialogBody.transform.SetParent(dialogBodyGo.transform.parent, false);
            dialogBody.transform.SetSiblingIndex(dialogBodyGo.transform.GetSiblingIndex());
            dialogBodyGo.SetActive(false);
        }

        return view;
    }

    /// Show dialog.
    // !
    /// <returns>Target CLDialog GameObject</returns>
    private CLDialogView ShowDialogMain()
    {
        // Returns null, with an error logged, when no dialog prefab is assigned or when Show
        // rejects the instance.
        if (!_dialogPrefabs)
        {
            Debug.LogError("[CLUI Error] _dialogPrefabs is null.");
            return null;
        }

        GameObject go = Show(_dialogPrefabs);

        if (go == null)
        {
            return null;
        }

        return go.GetComponent<CLDialogView>();
    }

    /// Show.
    // !
    /// <returns>Target CLDialog GameObject</returns>
    private GameObject Show(GameObject prefab)
    {
        // Instances are always parented under the dialogs node, and that child order is the queue
        // GetNextDialog reads.
        GameObject newDialog = Instantiate(prefab);
        if (!newDialog)
        {
            Debug.LogError("[CLUI Error] Instantiate Failure.");
            return null;
        }
        // CLDialogControllerの子供に追加
        newDialog.transform.parent = _dialogs.transform;
        // 位置調整
        RectTransform newDialogRect = newDialog.GetComponent<RectTransform>();
        // The anchored position is reset after parenting, so each dialog sits exactly at its
        // anchor point whatever offset the prefab was saved with.
        newDialogRect.anchoredPosition = new Vector2(0f, 0f);

        CLDialogView dialog = newDialog.GetComponent<CLDialogView>();
        if (!dialog)
        {
            Debug.LogError("[CLUI Error] Target is not CLDialog.");
            return null;
        }
        // The controller learns about closes only through this callback, which is fired from
        // CLDialogView.OnFinishCloseAnimation.
        dialog.SetNotifyCloseCallback(OnCloseDialog);
        // While a dialog is current, the new one stays inactive as a queued child. Otherwise it
        // becomes current and is shown together with the background screen.
        if (_currentDialog)
        {
            newDialog.SetActive(false);
        }
        else
        {
            _currentDialog = newDialog;
            dialog.Show();
            _bgScreen.Show();
        }

        return newDialog;
    }

    /// Close current dialog.
    public void CloseCurrentDialog(bool fromOutsideTap = false)
    {
        if (!_currentDialog)
        {
            return;
        }

        CLDialogView dialog = _currentDialog.GetComponent<CLDialogView>();
        if (!dialog)
        {
            Debug.LogError("[CLUI Error] Target is not CLDialog.");
            return;
        }
        // An outside tap is ignored if that dialog has outside-tap closing turned off. Either way
        // only the close animation starts here; _currentDialog changes later, in OnCloseDialog.
        if (fromOutsideTap)
        {
            dialog.CloseByOutsideTap();
        }
        else
        {
            dialog.Close();
        }


    }
    #endregion

    #region private method
    private void OnCloseDialog()
    {
        Debug.Log("OnCloseDialog");

        // Runs while the closing dialog is still a child of the dialogs node, because its Destroy
        // call comes only after this callback returns.
        GameObject dialog = GetNextDialog();
        if (!dialog)
        {
            Debug.Log("Not exist next dialog.");
            // With nothing queued, the current slot is cleared and the background hidden, so the
            // next Show displays its dialog immediately.
            _currentDialog = null;
            _bgScreen.Hide();

            return;
        }
        CLDialogView nextDialog = dialog.GetComponent<CLDialogView>();
        if (!nextDialog)
        {
            Debug.LogError("[CLUI Error] Target is not CLDialog.");
            return;
        }
        Debug.Log("Exist next dialog.");

        // The queued dialog was deactivated in Show; calling Show() here reactivates it and plays
        // its show animation, while the background stays visible.
        _currentDialog = dialog;
        nextDialog.Show();
    }

    public GameObject GetCurrentDialog()
    {
        return _currentDialog;
    }

    private GameObject GetNextDialog()
    {
        // Index 0 is taken to be the dialog now closing, so a single child means the queue is
        // empty and index 1 is the oldest waiting dialog. For example, with A current and B and C
        // queued, closing A returns B.
        if (_dialogs.transform.childCount <= 1)
        {
            return null;
        }

        var trans = _dialogs.transform.GetChild(1);

        if (!trans)
        {
            return null;
        }

        return trans.gameObject;
    }
    #endregion
}
