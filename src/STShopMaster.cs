/*
 * Holds three id-keyed tables for shop data: orb shop entries, orb store items and free store
 * items. Each has its own clear, register and find-by-id method over the STModelManager helpers.
 * Orb shop entries can also be looked up by bundle id through a linear scan, and GetOrbShopList
 * hands out a list copy of them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class STShopMaster : STModelManager<STShopMaster> {
    private Dictionary<int, STOrbShop> _orbShopDataMap       = new Dictionary<int, STOrbShop>();
    private Dictionary<int, STOrbStoreItem> _orbStoreItemDataMap = new Dictionary<int, STOrbStoreItem>();
    private Dictionary<int, STFreeStoreItem> _freeStoreItemDataMap = new Dictionary<int, STFreeStoreItem>();

    // Getter
    public Dictionary<int, STOrbShop> orbShopDataMap { get { return _orbShopDataMap; } }
    public Dictionary<int, STOrbStoreItem> orbStoreItemDataMap { get { return _orbStoreItemDataMap; } }
    public Dictionary<int, STFreeStoreItem> freeStoreItemDataMap { get { return _freeStoreItemDataMap; } }

    #region Clear

    public void ClearOrbShopData()
    {
        _orbShopDataMap.Clear();
    }

    public void ClearOrbStoreItemData()
    {
        _orbStoreItemDataMap.Clear();
    }

    public void ClearFreeStoreItemData()
    {
        _freeStoreItemDataMap.Clear();
    }

    #endregion

    #region Register

    /// <summary>
    /// オーブ商品情報を登録する
    /// </summary>    
    public bool RegisterOrbShopData(STOrbShop orb, bool isOverride)
    {
        // The key is orb.id; isOverride and the bool result pass through Register unchanged.
        return Register(_orbShopDataMap, orb.id, orb, isOverride);
    }

    /// <summary>
    /// オーブ開放所持金商品情報を登録する
    /// </summary>    
    public bool RegisterOrbStoreItemData(STOrbStoreItem storeItem, bool isOverride)
    {
        return Register(_orbStoreItemDataMap, storeItem.id, storeItem, isOverride);
    }

    /// <summary>
    /// 通常報酬情報を登録する
    /// </summary>    
    public bool RegisterFreeStoreItemData(STFreeStoreItem storeItem, bool isOverride)
    {
        return Register(_freeStoreItemDataMap, storeItem.id, storeItem, isOverride);
    }
       
    #endregion    

    /// <summary>
    /// IDによるオーブ商品情報取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public STOrbShop FindOrbShopById(int id)
    {
        return FindByKey(_orbShopDataMap, id);
    }

    public STOrbShop FindOrbShopByBundleId(string bundleId)
    {
        // Iterates a ToList copy of the values and returns the first entry whose bundleId equals
        // the argument by ordinal string comparison. A null argument matches an entry with a null
        // bundleId, and no match returns null.
        foreach (var orb in _orbShopDataMap.Values.ToList())
        {
            if (orb.bundleId == bundleId)
            {
                return orb;
            }
        }

        return null;
    }

    /// <summary>
    /// IDによるオーブ解放商品情報取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public STOrbStoreItem FindOrbStoreItemById(int id)
    {
        return FindByKey(_orbStoreItemDataMap, id);
    }

    /// <summary>
    /// IDによる通常報酬取得
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public STFreeStoreItem FindFreeStoreItemById(int id)
    {
        return FindByKey(_freeStoreItemDataMap, id);
    }

    public List<STOrbShop> GetOrbShopList()
    {
        // Each call builds a new list, so adding to or removing from it leaves the map unchanged;
        // the order is the dictionary's enumeration order.
        return _orbShopDataMap.Values.ToList();
    }
}
