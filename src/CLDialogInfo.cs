using UnityEngine;

/// <summary>
/// Asset holding dialog text so it can be edited in the editor instead of code.
/// </summary>
public class CLDialogInfo : ScriptableObject
{
    [SerializeField]
    private string _title;

    [SerializeField]
    [TextArea(5, 5)]
    private string _message;

    /// <summary>
    /// Defaults to true, so outside taps close the dialog unless this is turned off.
    /// </summary>
    [SerializeField]
    private bool _closeByOutsideTap = true;

    /// <summary>
    /// Editor note only; it is never shown in the dialog.
    /// </summary>
    [SerializeField]
    [TextArea(5, 5)]
    private string _comment = string.Empty;

    /// <summary>
    /// CLDialog title of getter and setter.
    /// </summary>
    public string title
    {
        set
        {
            _title = value;
        }
        get
        {
            return _title;
        }
    }

    /// <summary>
    /// CLDialog message of getter and setter.
    /// </summary>
    public string message
    {
        set
        {
            _message = value;
        }
        get
        {
            return _message;
        }
    }

    /// <summary>
    /// Close dialog by outside Tap.
    /// </summary>
    public bool closeByOutsideTap
    {
        set
        {
            _closeByOutsideTap = value;
        }
        get
        {
            return _closeByOutsideTap;
        }
    }

    /// <summary>
    /// Comment.
    /// </summary>
    public string comments
    {
        set
        {
            _comment = value;
        }
        get
        {
            return _comment;
        }
    }
}
