/*
 * Opens the customize panel; its callback only forwards to the inherited open handler.
 */
using UnityEngine;

public class CustomPanelOpenButton : OpenPanelButton
{
    public void OnClickColorSchemeButtonCallBack()
    {
        OnClickOpenButtonCallBack();
    }
}
