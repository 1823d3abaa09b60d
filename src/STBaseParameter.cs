/*
 * Stores a fixed set of integer stats for one master-data id. The constructor copies every value
 * once, and read-only getters expose them. STCharacterParameter reuses this shape unchanged and
 * only adds the name of the table its rows come from.
 */
using UnityEngine;

public class STBaseParameter : STSuperMasterDataModel
{
    private int _level;         // レベル
    private int _energy;        // エネルギー
    private int _soul;          // ソウル
    private int _mind;          // メンタル
    private int _single;        // シングル
    private int _doubleTap;     // ダブル
    private int _scratch;       // スクラッチ
    private int _flick;         // フリック
    private int _hold;          // ホールド
    private int _tension;       // テンション
    private int _luck;          // 運
    private int _critical;      // クリティカル
    private int _judgeCorrection;//判定補正
    private int _cure;          // 回復

    /// <summary>
    /// All fourteen stat arguments are ints in a fixed order, so a caller that swaps two of them
    /// still compiles. The argument order must match the field assignments below.
    /// </summary>
    public STBaseParameter(int id, int level, int energy, int soul, int mind, int single,
    int doubleTap, int scratch, int flick, int hold, int tension, int luck, int critical,
    int judgeCorrection, int cure) : base(id)
    {
        _level = level;
        _energy = energy;
        _soul = soul;
        _mind = mind;
        _single = single;
        _doubleTap = doubleTap;
        _scratch = scratch;
        _flick = flick;
        _hold = hold;
        _tension = tension;
        _luck = luck;
        _critical = critical;
        _judgeCorrection = judgeCorrection;
        _cure = cure;
    }

    public int level
    {
        get { return _level; }
    }

    public int energy
    {
        get { return _energy; }
    }

    public int soul
    {
        get { return _soul; }
    }

    public int mind
    {
        get { return _mind; }
    }

    public int single
    {
        get { return _single; }
    }

    public int doubleTap
    {
        get { return _doubleTap; }
    }

    public int scratch
    {
        get { return _scratch; }
    }

    public int flick
    {
        get { return _flick; }
    }

    public int hold
    {
        get { return _hold; }
    }

    public int tension
    {
        get { return _tension; }
    }

    public int luck
    {
        get { return _luck; }
    }

    public int critical
    {
        get { return _critical; }
    }

    public int judgeCorrection
    {
        get { return _judgeCorrection; }
    }

    public int cure
    {
        get { return _cure; }
    }
}

public class STCharacterParameter : STBaseParameter
{
    /// <summary>
    /// Names the source table for rows of this type; the base class carries no table name.
    /// </summary>
    public static readonly string TABLE_NAME = "character_parameter_table";
    /// <summary>
    /// Forwards all fifteen arguments, id included, to the base constructor in the same order and
    /// adds no state of its own.
    /// </summary>
    public STCharacterParameter(int id, int level, int energy, int soul, int mind, int single,
    int doubleTap, int scratch, int flick, int hold, int tension, int luck, int critical, 
    int judgeCorrection, int cure) : base(id, level, energy, soul, mind, single, doubleTap, 
        scratch, flick, hold, tension, luck, critical, judgeCorrection, cure)
    {
    }

}
