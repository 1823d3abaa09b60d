/*
 * Single dialog view holding a header, a title, a text body and a horizontal button footer, plus
 * the open and close animation flow. Buttons are instantiated from one of three prefabs by type,
 * bound to their listener and to Close, and placed in the footer, which grows to fit the tallest
 * button. Closing plays the "close" animator state, whose end calls OnFinishCloseAnimation. That
 * method runs the close listener, then the notify callback the controller registers, and finally
 * destroys the dialog. Extension data set by the controller lets callers reach components of a
 * custom body.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CLViews;

public class CLDialogView : CLUIComponentView
{
    
    [SerializeField]
    private CLImageView _dialogHeader;
    /// <summary>
    /// CLDialog header of getter and setter.
    /// </summary>
    public CLImageView dialogHeader
    {
        set
        {
            _dialogHeader = value;
        }
        get
        {
            return _dialogHeader;
        }
    }

    [SerializeField]
    private CLTextView _dialogTitle;
    /// <summary>
    /// CLDialog title of getter and setter.
    /// </summary>
    public CLTextView dialogTitle
    {
        set
        {
            _dialogTitle = value;
        }
        get
        {
            return _dialogTitle;
        }
    }

    [SerializeField]
    private CLTextView _dialogBody;
    /// <summary>
    /// CLDialog Body of getter and setter.
    /// </summary>
    public CLTextView dialogBody
    {
        set
        {
            _dialogBody = value;
        }
        get
        {
            return _dialogBody;
        }
    }

    [SerializeField]
    private CLHorizontalListView _dialogFooter;
    /// <summary>
    /// CLDialog Footer of getter and setter.
    /// </summary>
    public CLHorizontalListView dialogFooter
    {
        set
        {
            _dialogFooter = value;
        }
        get
        {
            return _dialogFooter;
        }
    }

    [SerializeField]
    private GameObject _normalButtonPrefab;

    [SerializeField]
    private GameObject _positiveButtonPrefab;

    [SerializeField]
    private GameObject _negativeButtonPrefab;

    private UnityAction _closeListener;

    private UnityAction _notifyCloseCallback;

    private CLDialogExtension _extensionData;
    public CLDialogExtension extensionData
    {
        set { _extensionData = value; }
        get { return _extensionData; }
    }

    [SerializeField]
    private bool _closeByOutsideTap = true;

    #region Title API

    /// <summary>
    /// Set a title.
    /// </summary>
    /// <param name="title">title string</param>
    public void SetTitle(string title)
    {
        if (_dialogTitle == null)
        {
            Debug.LogWarning("[CLUI Error] dialogTitle is null.");
            return;
        }

        // An empty title hides the whole header, and any non-empty title reactivates it.
        if (title.Length == 0)
        {
            _dialogHeader.gameObject.SetActive(false);
        }
        else
        {
            _dialogHeader.gameObject.SetActive(true);
        }

        _dialogTitle.SetText(title);
    }

    /// <summary>
    /// Set a title using string formating
    /// </summary>
    /// <param name="formatStr"></param>
    /// <param name="values"></param>
    public void SetTitle(string formatStr, params object[] values)
    {
        if (_dialogTitle == null)
        {
            Debug.LogWarning("[CLUI Error] dialogTitle is null.");
            return;
        }

        // Unlike SetTitle(string), this overload leaves the header's visibility unchanged.
        _dialogTitle.SetText(formatStr, values);
    }

    /// <summary>
    /// Get a title.
    /// </summary>
    public string GetTitle()
    {
        if (_dialogTitle == null)
        {
            Debug.LogWarning("[CLUI Error] dialogTitle is null.");
            // Returns an empty string rather than null when no title view is assigned.
            return string.Empty;
        }

        return _dialogTitle.GetText();
    }

    #endregion

    #region Body API

    /// <summary>
    /// Set a body.
    /// </summary>
    /// <param name="body">body string</param>
    public void SetBody(string body)
    {
        if (_dialogBody == null)
        {
            Debug.LogWarning("[CLUI Error] dialogBody is null.");
            return;
        }

        _dialogBody.SetText(body);
    }

    /// <summary>
    /// Set a body using string formating
    /// </summary>
    /// <param name="formatStr"></param>
    /// <param name="values"></param>
    public void SetBody(string formatStr, params object[] values)
    {
        if (_dialogBody == null)
        {
            Debug.LogWarning("[CLUI Error] dialogBody is null.");
            return;
        }

        _dialogBody.SetText(formatStr, values);
    }

    /// <summary>
    /// Get a body.
    /// </summary>
    public string GetBody()
    {
        if (_dialogBody == null)
        {
            Debug.LogWarning("[CLUI Error] dialogBody is null.");
            return string.Empty;
        }

        return _dialogBody.GetText();
    }

    #endregion

    #region Button API
    /// <summary>
    /// original ボタン追加用関数
    /// </summary>
    /// <param name="dialog"></param>
    /// <param name="text"></param>
    /// <param name="listener"></param>
    /// <param name="buttonType"></param>
    public static void AddButton(GameObject dialog, string text, UnityAction listener, CLDialogButtonType buttonType = CLDialogButtonType.NORMAL)
    {
        // Static helper for callers holding only the dialog GameObject; it logs a warning and adds
        // nothing if that object has no CLDialogView.
        var dialogView = dialog.GetComponent<CLDialogView>();

        if (!dialogView)
        {
            Debug.LogWarning("[CLUI Warning] " + dialog.name + " is not attached CLDialogView.");
            return;
        }

        dialogView.AddButton(text, listener, buttonType);
    }

    /// <summary>
    /// ボタン追加用関数
    /// </summary>
    /// <param name="buttonText"></param>
    /// <param name="listener"></param>
    /// <param name="buttonType"></param>
    public void AddButton(string buttonText, UnityAction listener = null,CLDialogButtonType buttonType = CLDialogButtonType.NORMAL)
    {
        // Instantiates a fresh copy of the prefab for the given type, with NORMAL as the fallback
        // for any other type value.
        var buttonPrefab = Instantiate(GetButtonPrefab(buttonType));
        AddButton(buttonPrefab, listener, buttonText);
    }

    public void AddButton(GameObject button, UnityAction listener, string text = null)
    {
        if (!_dialogFooter)
        {
            Debug.LogWarning("[CLUI Error] dialogFooter is null.");
            return;
        }

        // The button root must carry a CLDialogButtonView whose buttonView exposes the clickable
        // CLButtonView. Otherwise nothing is bound and the instance is never placed in the footer.
        CLDialogButtonView dialogButtonView = button.GetComponent<CLDialogButtonView>();
        if (!dialogButtonView)
        {
            Debug.LogError("[CLUI Error] AddButton() : CLDialogButtonView is not attached.");
            return;
        }

        CLButtonView buttonView = dialogButtonView.buttonView;
        if (!buttonView)
        {
            Debug.LogError("[CLUI Error] AddButton() : CLButtonView is not attached.");
            return;
        }
        // A null text keeps the prefab's own label.
        if (text != null)
        {
            buttonView.SetButtonText(text);
        }
        if (listener != null)
        {
            buttonView.AddOnClickListener(listener);
        }
        // Close is added after the caller's listener, so every footer button also starts the
        // dialog's close animation.
        buttonView.AddOnClickListener(Close);

        _dialogFooter.AddChild(button, false);
        // The footer is activated whenever a button is added to it.
        _dialogFooter.gameObject.SetActive(true);

        RectTransform footerRect = _dialogFooter.GetComponent<RectTransform>();
        // The footer's height only ever grows. With a 60-high footer, an 80-high button makes it
        // 80, while a 40-high button leaves it at 60; the width is never touched.
        if (footerRect.sizeDelta.y < button.GetComponent<RectTransform>().sizeDelta.y)
        {
            footerRect.sizeDelta = new Vector2(footerRect.sizeDelta.x, button.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    public GameObject GetButtonPrefab(CLDialogButtonType type)
    {
        switch (type)
        {
            // The default label sits with NORMAL, so unknown enum values fall back to the normal
            // prefab.
            default:
            case CLDialogButtonType.NORMAL:
                return _normalButtonPrefab;

            case CLDialogButtonType.POSITIVE:
                return _positiveButtonPrefab;

            case CLDialogButtonType.NEGATIVE:
                return _negativeButtonPrefab;

        }
    }

    #endregion Button API

    #region Animation API

    /// <summary>
    /// Show the dialog.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
        // Activates the object first, because a dialog queued by the controller is inactive, and
        // then plays the "show" state.
        var showAnimation = Animator.StringToHash("show");
        var animator = this.gameObject.GetComponent<Animator>();
        PlayAnimation(animator, showAnimation);
    }

    public void SetCloseByOutsideTapEnable(bool enable)
    {
        _closeByOutsideTap = enable;
    }

    public void CloseByOutsideTap()
    {
        if (!_closeByOutsideTap)
        {
            return;
        }
        // Respects the flag set by SetCloseByOutsideTapEnable or in the inspector, which is true
        // by default.
        Close();
    }

    /// <summary>
    /// Close the dialog.
    /// </summary>
    public void Close()
    {
        // Reuses whatever close listener is already stored, so a listener from SetCloseListener or
        // an earlier Close(listener) still fires.
        Close(_closeListener);
    }

    /// <summary>
    /// Close the dialog.
    /// </summary>
    public void Close(UnityAction listener)
    {
        // The passed listener replaces the stored one even when it is null. It is invoked only
        // once the close animation reports back.
        _closeListener = listener;
        var closeAnimation = Animator.StringToHash("close");
        var animator = this.GetComponent<Animator>();
        PlayAnimation(animator, closeAnimation);
    }

    /// <summary>
    /// Set close event listener.
    /// </summary>
    /// <param name="listener">UnityAction</param>
    public void SetCloseListener(UnityAction listener)
    {
        _closeListener = listener;
    }

    /// <summary>
    /// Set notify close event callback listener.
    /// </summary>
    /// <param name="listener"></param>
    public void SetNotifyCloseCallback(UnityAction listener)
    {
        _notifyCloseCallback = listener;
    }
  
    /// <summary>
    /// Call from Close Animation !!
    /// </summary>
    public void OnFinishCloseAnimation()
    {
        // The close listener runs before the controller's notify callback, so at that moment the
        // controller still treats this dialog as current.
        if (_closeListener != null)
        {
            _closeListener.Invoke();
        }

        if (_notifyCloseCallback != null)
        {
            _notifyCloseCallback.Invoke();
        }

        gameObject.SetActive(false);
        // The object is deactivated immediately, while Destroy takes effect at the end of the
        // frame. The controller's callback above has already run with this object still under the
        // dialogs node.
        Destroy(gameObject);
    }

    public CLButtonView GetDialogButtonByIndex(int index)
    {
        if (!_dialogFooter)
        {
            return null;
        }
        // The index counts footer children in insertion order, so 0 is the first button added. It
        // must be within the footer's child count, because GetChild throws for any other index.
        var trans = _dialogFooter.transform.GetChild(index);
        if (!trans)
        {
            return null;
        }

        return trans.GetComponent<CLDialogButtonView>().buttonView;
    }

    public void SetDialogButtonEnable(int index, bool enable)
    {
        CLButtonView button = GetDialogButtonByIndex(index);
        if (button == null)
        {
            return;
        }
        // A null result from GetDialogButtonByIndex is skipped silently.
        button.SetEnable(enable);
    }

    /// <summary>
    /// GetExtensionDataMethod
    /// Get attached CLDialogExtenion
    /// </summary>
    /// <typeparam name="T"> T is a component type attached to the extension.</typeparam>
    /// <param name="dialog">CLDialog GameObject.</param>
    /// <returns>Component of type T on the CLDialogExtension. If it doesn't exist, return null .</returns>
	public static T GetExtensionData<T>(GameObject dialog) where T : class
    {
        // Each missing link (the object, the view, the extension) logs a warning and returns null;
        // otherwise the lookup goes to the extension's own GetComponent.
        if (dialog == null)
        {
            Debug.LogWarning("[CLUI Error] dialog GameObject is null");
            return null;
        }

        var dialogView = dialog.GetComponent<CLDialogView>();
        if (dialogView == null)
        {
            Debug.LogWarning("[CLUI Error] CLDialogView is null");
            return null;
        }
        var extensionData = dialogView.extensionData;
        if (extensionData == null)
        {
            Debug.LogWarning("[CLUI Error] extensionData is null");
            return null;
        }
        return extensionData.GetExtensionData<T>();

    }

    #endregion Animation API
}
