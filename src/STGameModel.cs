/*
 * Holds per-play judgment tallies. STDetailPlayData creates nine STNoteJudgment counters keyed 0
 * to 8, each tied to the note type with that int value, and it also carries a fever flag. The
 * counters start at zero and change only through their Countup methods.
 */
using System.Collections.Generic;

public class STDetailPlayData
{
	private bool _isEnteredFever;
	private Dictionary<int,STNoteJudgment> _noteJudgmentsMap = new Dictionary<int,STNoteJudgment>();

	public STDetailPlayData()
	{
		this.InitNoteJudgments();
	}

	public bool isEnteredFever {
		get{
			return _isEnteredFever;
		}
		set{
			_isEnteredFever = value;
		}
	}

	public Dictionary<int, STNoteJudgment> noteJudgmentsMap {
		get {
			return _noteJudgmentsMap;
		}
	}

	private void InitNoteJudgments()
	{
		// Keys are the ints 0 to 8, matching how STDetailPlayDataManager indexes the map by
		// (int)noteType; higher types get no entry.
		for(var i = 0; i < 9; i++) {
			STNoteJudgment noteJudgment = new STNoteJudgment((NoteVariables.NoteType)i, 0, 0, 0, 0);
			_noteJudgmentsMap.Add(i, noteJudgment);
		}
	}
}

public class STNoteJudgment
{
	/// <summary>
	/// Public field, read directly when the note JSON is built.
	/// </summary>
	public NoteVariables.NoteType _noteType;
	private int _perfectCount;
	private int _greatCount;
	private int _badCount;
	private int _missCount;

	public STNoteJudgment (NoteVariables.NoteType noteType, int perfect, int great, int bad, int miss)
	{
		_noteType = noteType;
		_perfectCount = perfect;
		_greatCount = great;
		_badCount = bad;
		_missCount = miss;
	}

	public int perfectCount {
		get {
			return _perfectCount;
		}
	}

	public int greatCount {
		get {
			return _greatCount;
		}
	}

	public int badCount {
		get {
			return _badCount;
		}
	}

	public int missCount {
		get {
			return _missCount;
		}
	}

	public void PerfectCountup()
	{
		_perfectCount++;
	}

	public void GreatCountup()
	{
		_greatCount++;
	}

	public void BadCountup()
	{
		_badCount++;
	}

	public void MissCountup()
	{
		_missCount++;
	}
}
