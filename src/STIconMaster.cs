/*
 * Stores icon records in a map keyed by each icon's id, with clear, register and find-by-id
 * wrappers over the STModelManager helpers. iconList hands out the live map itself, so callers can
 * change it directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class STIconMaster : STModelManager<STIconMaster> {
    private Dictionary<int, STIcon> _dataMap = new Dictionary<int, STIcon>();

    //----------------------------------------------------
    // Propaty
    //----------------------------------------------------

    public Dictionary<int, STIcon> iconList{ get { return _dataMap; } }

    //----------------------------------------------------
    // Method
    //----------------------------------------------------

    public void Clear()
    {
        _dataMap.Clear();    
    }

    public bool RegisterIcon(STIcon icon, bool isOverride)
    {
        return Register(_dataMap, icon.id, icon, isOverride);
    }

    public STIcon FindIconById(int iconId)
    {
        return FindByKey (_dataMap, iconId);
    }
}
