/*
 * Reports whether Escape went down this frame unless the static flag is cleared; BaseAlertPanel
 * clears it when an alert panel is enabled and sets it when one is disabled.
 */
using UnityEngine;

/// <summary>
/// Input utils.
/// </summary>
public sealed class InputUtils
{
    private static bool _canGetAndroidBackKey = true;

    public static bool canGetAndroidBackKey
    {
        get { return _canGetAndroidBackKey; }
        set { _canGetAndroidBackKey = value; }
    }

    public static bool GetAndroidBackKey()
    {
        if (!canGetAndroidBackKey) return false;

        if(Application.platform == RuntimePlatform.Android)
        {
            return Input.GetKeyDown(KeyCode.Escape);
        }

        return  Input.GetKeyDown(KeyCode.Escape);
    }
}
