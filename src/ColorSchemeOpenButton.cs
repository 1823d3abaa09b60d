/*
 * Opens the configured panel through the base class and logs no analytics event.
 */
using UnityEngine;

public class ColorSchemeOpenButton : OpenPanelButton
{
    public void OnClickColorSchemeButtonCallBack(){
        OnClickOpenButtonCallBack();
    }
}
