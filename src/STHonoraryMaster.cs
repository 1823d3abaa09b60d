/*
 * Keeps honorary records in an id-keyed map and separately caches one array of sprites loaded from
 * a Resources folder, which LoadSprite searches by name. Clear empties the map but leaves the
 * sprite cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class STHonoraryMaster : STModelManager<STHonoraryMaster> {
    private Sprite[] _loadedSprite;

    private Dictionary<int, STHonorary> _dataMap = new Dictionary<int, STHonorary>();

    //----------------------------------------------------
    // Propaty
    //----------------------------------------------------

    public Dictionary<int, STHonorary> honoraryList{ get { return _dataMap; } }

    //----------------------------------------------------
    // Method
    //----------------------------------------------------

    public void Clear()
    {
        _dataMap.Clear();    
    }

    public bool RegisterHonorary(STHonorary honorary, bool isOverride)
    {
        return Register(_dataMap, honorary.id, honorary, isOverride);
    }

    public STHonorary FindHonoraryById(int honoraryId)
    {
        return FindByKey (_dataMap, honoraryId);
    }

    public Sprite LoadSprite(string spriteName)
    {
        // The folder is loaded only on the first call; later calls reuse the cached array, even
        // when it came back empty.
        if (_loadedSprite == null)
        {
            _loadedSprite = Resources.LoadAll<Sprite> (ResourceNameConstants.RESOURCES_PATH_COMMON_SPRITES + "Honorary");
        }
        // Array.Find returns the first sprite whose name matches exactly, or null when none does
        // or when spriteName is null.
        return System.Array.Find (_loadedSprite, (sprite) => sprite.name.Equals (spriteName));
    }
}
