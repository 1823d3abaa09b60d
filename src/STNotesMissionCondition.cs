/*
 * Note mission condition holding a note type and a judgement value, with the count passed to the
 * base. The note type is cast from an int with no range check.
 */
using UnityEngine;

/**
 * ノーツ系ミッション達成条件
 */
public class STNotesMissionCondition : STSuperMissionCondition
{
	public static readonly string TABLE_NAME = "notes_mission_condition_table";
	private NoteVariables.NoteType _noteType; // 判定情報の種別
	private int _judgement = 0; // 判定情報

	/**
	 * コンストラクタ
	 * */
	public STNotesMissionCondition(int id, int noteType, int judgement, int count) : base(id, count)
	{
		_noteType = (NoteVariables.NoteType)noteType;
		_judgement = judgement;
	}

	public NoteVariables.NoteType noteType
	{
		get { return _noteType; }
	}

	public int judgement
	{
		get { return _judgement; }
	}
}
