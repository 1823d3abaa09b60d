/*
 * Holds one chart entry: the note's ID, lane, direction values, link to a hold start, start and
 * arrive times and its type. It is a struct, so each assignment or list read makes a copy, and
 * changing a copy does not change the chart list.
 */
using UnityEngine;

/// <summary>
/// ノートの変数
/// </summary>
public struct NoteVariables
{
    //プロパティ
    //譜面データのノートのID
    public int noteID; 

    //ノートの到達フレーム
    public int arrivedFrame;

    //このノートの目標地点
    public int guidPositionNum;

    //swipeの方向
    public int swipeType;

    //Flickの方向
    public int flickType;

    //Hold終端か否か
    public int isHoldEnd;

    //HoldStartのID
    public int holdStart;

    //曲開始からのノートの開始時間
    public float noteStartTime;

    //曲開始からのノートの到達目標時間
    public float noteArriveTime;

    //ノートの種類
    public enum NoteType
    {
        /// <summary>
        /// Members have no explicit values, so their order fixes their integer values.
        /// </summary>
        SINGLE,
        DOUBLE,
        HOLDSTART,
        HOLDEND,
        SWIPE,
        FLICK,
        SCRATCH,
        Miss,               // ミス音の設定用 (STClapSelector)
    }

    //譜面データのノートの種類
    public NoteType noteType;

    //Debug用にノートの値を返すメソッド
    public string ToString()
    {
        // JsonUtility writes the struct's public fields in indented form.
        return (JsonUtility.ToJson(this, true));
    }

    public bool IsHoldEnd()
    {
        // Decides from noteType alone and does not read the isHoldEnd field.
        if (noteType == NoteType.HOLDEND)
        {
            return (true);
        }
        else
        {
            return (false);
        }
    }
}
