/*
 * Shows an icon in the base item view, given the icon or an id resolved through the icon master.
 */
using UnityEngine;
using STCommon;

public class STIconView : STSuperItemView
{
    public void Setup(STIcon icon)
    {
        base.Setup(icon);
    }

    public void Setup(int iconId)
    {
        STIcon icon = STModelManager<STIconMaster>.instance.FindIconById(iconId);
        base.Setup(icon);
    }
}
