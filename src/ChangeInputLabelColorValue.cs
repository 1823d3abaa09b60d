/*
 * Starts the input's active text color at the faint color (half-transparent white by default) and
 * switches it to the full color when UpdateInputDefaultColor is called.
 */
using UnityEngine;

public class ChangeInputLabelColorValue : MonoBehaviour {
    
    [SerializeField]
    private UIInput _uiInput;

    [SerializeField]
    private Color _fromColor = new Color(1f, 1f, 1f, 0.5f);

    [SerializeField]
    private Color _toColor = new Color(1f, 1f, 1f, 1f);

    private void Start()
    {
        // Falls back to a UIInput on the same object when none is assigned.
        if (_uiInput == null)
        {
            _uiInput = GetComponent<UIInput>();
        }

        _uiInput.activeTextColor = _fromColor;
    }

    public void UpdateInputDefaultColor()
    {
        _uiInput.activeTextColor = _toColor;
    }
}
