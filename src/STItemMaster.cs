/*
 * Keeps four separate id-keyed tables of item data: items, consumption counts, boost
 * magnifications and character experience items. Each table is filled by its own Register method
 * and read by id through FindByKey. Two lookups go beyond keys: FindBoostMagnificationByCount
 * scans the boost table for the best affordable entry, and GetItemSpriteById maps an item type to
 * a sprite path without touching any table. Each table has its own clear method except the
 * character experience table, and Clear itself empties only the item table.
 */
using System.Collections.Generic;
using UnityEngine;

public class STItemMaster : STModelManager<STItemMaster> {
    /// <summary>
    /// Keyed by item id; FindItemById(ItemType) reaches it by casting the enum value to int.
    /// </summary>
    private Dictionary<int, STItem> _dataMap = new Dictionary<int, STItem>();
    private Dictionary<int, STConsumptionItemCount> _consumptionItemCountList = new Dictionary<int, STConsumptionItemCount>();
    private Dictionary<int, STBoostMagnification> _boostMagnificationList = new Dictionary<int, STBoostMagnification>();
    private Dictionary<int, STCharacterExpItem> _characterExpItemList = new Dictionary<int, STCharacterExpItem>();

    //----------------------------------------------------
    // Propaty
    //----------------------------------------------------

    public Dictionary<int, STItem> itemMap { get { return _dataMap; } }
    public Dictionary<int, STConsumptionItemCount> consumptionItemCountList { get { return _consumptionItemCountList; } }
    public Dictionary<int, STBoostMagnification> boostMagnificationList { get { return _boostMagnificationList; } }
    public Dictionary<int, STCharacterExpItem> characterExpItemList { get { return _characterExpItemList; } }


    //----------------------------------------------------
    // Method
    //----------------------------------------------------

    public void Clear()
    {
        _dataMap.Clear();
    }

    public void ClearConsumptionItemCount()
    {
        _consumptionItemCountList.Clear();
    }

    public void ClearBoostMagnification()
    {
        _boostMagnificationList.Clear();
    }

    /// <summary>
    /// アイテムを登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterItem(STItem item, bool isOverride)
    {
        return Register(_dataMap, item.id, item, isOverride);
    }

    /// <summary>
    /// 消費アイテム・必要個数を登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterConsumptionItemCount(STConsumptionItemCount itemCount, bool isOverride)
    {
        // The key is itemCount.id; isOverride and the bool result pass straight through to
        // Register.
        return Register(_consumptionItemCountList, itemCount.id, itemCount, isOverride);
    }

    /// <summary>
    /// ブーストアイテム・倍率を登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterBoostMagnification(STBoostMagnification boostMagnification, bool isOverride)
    {
        return Register(_boostMagnificationList, boostMagnification.id, boostMagnification, isOverride);
    }

    /// <summary>
    /// キャラアイテムの乗数を登録する
    /// </summary>
    /// <returns></returns>
    public bool RegisterCharacterExpItem(STCharacterExpItem item, bool isOverride)
    {
        return Register(_characterExpItemList, item.id, item, isOverride);
    }

    /// <summary>
    /// アイテムIDによるアイテム情報取得。
    /// </summary>
    /// <param name="itemId">アイテムID</param>
    /// <returns>取得失敗時 : null, 
    ///          取得成功時: アイテム情報(STItem)</returns>
    public STItem FindItemById(ItemType itemId)
    {
        // Casts the enum to its integer value and delegates to the int overload, so this finds an
        // item only where the ItemType value equals that item's registered id.
        return FindItemById((int)itemId);
    }

    public STItem FindItemById(int itemId)
    {
        return FindByKey (_dataMap, itemId);
    }

    /// <summary>
    /// キャラアイテムの乗数のデータを取得する
    /// </summary>
    /// <param name="type"></param>
    public STCharacterExpItem FindCharacterExpItem(STCharacterExpItem.CharacterExpItemType type)
    {
        return FindByKey(_characterExpItemList, (int)type);
    }

    public int GetCharacterExpItemIncrement(STCharacterExpItem.CharacterExpItemType type)
    {
        // Gives 0 rather than null when the type has no entry, so callers can use the result
        // directly as a number.
        var item = FindByKey(_characterExpItemList, (int)type);
        if (item == null) { return 0; }
        else { return item.increment; }
    }

    /// <summary>
    /// IDによるアイテム名取得
    /// </summary>
    /// <param name="itemId">アイテムID</param>
    /// <returns>取得成功時 : アイテム名
    ///          取得失敗時 : 「Unknown」</returns>             
    public string GetItemNameById(int itemId)
    {
        // A missing id yields the literal "Unknown" instead of null.
        STItem	document = FindByKey (_dataMap, itemId);
        if (document == null) {
            return "Unknown";
        }
        return document.name;
    }

    /// <summary>
    /// Static and independent of the registered tables: the switch picks a fixed Resources path for
    /// five item types, and any other id logs an error and returns null without loading anything.
    /// Resources.Load itself gives null when nothing is at the chosen path.
    /// </summary>
    public static Sprite GetItemSpriteById(int itemId)
    {
        string spritePath = null;
        // The order of the cases has no effect.
        switch( itemId )
        {
            case (int)ItemType.ORB:
                spritePath = ResourceNameConstants.ITEM_SPRITE_PATH_ORB;
                break;

            case (int)ItemType.RUNE:
                spritePath = ResourceNameConstants.ITEM_SPRITE_PATH_RUNE;
                break;

            case (int)ItemType.BOOST:
                spritePath = ResourceNameConstants.ITEM_SPRITE_PATH_BOOST;
                break;

            case (int)ItemType.CHARACTER_EXP_ITEM:
                spritePath = ResourceNameConstants.ITEM_SPRITE_PATH_CHARA_EXP;
                break;

            case (int)ItemType.PLAYER_EXP:
                spritePath = ResourceNameConstants.ITEM_SPRITE_PATH_PLAYER_EXP;
                break;

            default:
                Debug.LogError("[GetItemSpriteById Error] Not found sprite!! id = " + itemId);
                return null;    
        }

        return Resources.Load<Sprite>(spritePath);
    }

    /// <summary>
    /// 消費アイテム－必要個数の取得
    /// </summary>
    /// <param name="id">ＩＤ</param>
    /// <returns>取得成功時 : 消費アイテム-必要個数モデル
    ///          取得失敗時 : null</returns>   
    public STConsumptionItemCount FindConsumptionItemCountById(int id)
    {
        return FindByKey (_consumptionItemCountList, id);
    }

    /// <summary>
    /// ブーストアイテム－倍率の取得
    /// </summary>
    /// <param name="id">ＩＤ</param>
    /// <returns>取得成功時 : ブーストアイテム-倍率モデル
    ///          取得失敗時 : null</returns>   
    public STBoostMagnification FindBoostMagnificationById(int id)
    {
        return FindByKey (_boostMagnificationList, id);
    }

    /// <summary>
    /// ブーストアイテムの取得
    /// 所持数以下で最大の倍率のブーストを取得する
    /// </summary>
    /// <param name="count">所持数</param>
    /// <returns>取得成功時 : ブーストアイテム-倍率モデル
    ///          取得失敗時 : null</returns>   
    public STBoostMagnification FindBoostMagnificationByCount(int count)
    {
        // Keeps the entry with the largest consumeCount not above count. Example: entries with
        // consumeCount 1, 5 and 10, met in that order, with count 7: 1 is taken, 5 replaces it,
        // and 10 is skipped, so 5 is returned. If every entry exceeds count, or the table is
        // empty, the result stays null.
        STBoostMagnification retItem = null;

        foreach( var item in _boostMagnificationList.Values )
        {
            //所持個数よりも大きいものは取得しない
            if (item.consumeCount > count)
            {
                continue;
            }
            //リストの中で最大の所持数を取得
            if( retItem == null )
            {
                retItem = item;
                continue;
            }
            // The strict comparison keeps the first entry met when two share the same
            // consumeCount, so the winner of a tie depends on dictionary enumeration order.
            if( retItem.consumeCount < item.consumeCount )
            {
                retItem = item;
                continue;
            }
        }

        return retItem;
    }
}
