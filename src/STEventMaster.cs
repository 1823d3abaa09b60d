/*
 * Holds point event records in one map keyed by each record's id. RegisterPointEvent fills the map
 * and FindPointEventById reads it back. Both pass their work to the Register and FindByKey helpers
 * of the STModelManager base, so the storing and lookup rules are the base class's.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class STEventMaster : STModelManager<STEventMaster> {

    // データIDがキーのポイントイベントデータマップ
    private Dictionary<int, STPointEvent> _pointEventDataMap = new Dictionary<int, STPointEvent>();

    //----------------------------------------------------
    // Propaty
    //----------------------------------------------------

    // ゲッター
    public Dictionary<int, STPointEvent> pointEventDataMap { get { return _pointEventDataMap; } }

    //----------------------------------------------------
    // Method
    //----------------------------------------------------

    public void ClearPointEvent() { _pointEventDataMap.Clear();  }     

    /// <summary>
    /// ポイントイベントを登録する
    /// </summary>    
    /// <returns></returns>
    public bool RegisterPointEvent(STPointEvent pointEvent, bool isOverride)
    {
        // The key is taken from pointEvent.id, so a null pointEvent throws before Register is
        // reached; isOverride and the bool result pass through unchanged.
        return Register(_pointEventDataMap, pointEvent.id, pointEvent, isOverride);
    }

    /// <summary>
    /// IDによるポイントイベント情報取得。
    /// 
    /// </summary>
    /// <param name="id">ポイントイベントId</param>
    /// <returns>取得失敗時 : null, 
    ///          取得成功時: ポイントイベント情報(STPointEvent)</returns>
    public STPointEvent FindPointEventById(int id)
    {
        return FindByKey(_pointEventDataMap, id); 
    }
}
