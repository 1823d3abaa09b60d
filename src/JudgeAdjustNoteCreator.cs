/*
 * Instantiates the notes of the parsed chart under a shared parent and keeps them in a list, so
 * the manager can destroy them when it restarts the loop. Only SINGLE notes are created; every
 * other note type in noteList is skipped. When the note-colour flag is on, the colour scheme
 * alternates from one created note to the next.
 */
using System.Collections.Generic;
using UnityEngine;

public class JudgeAdjustNoteCreator : MonoBehaviour
{
	[SerializeField]
	private Transform noteParent;

	private GameObject _singleNotePrefab;
	private GameObject _doubleNotePrefab;
	private GameObject _flickNotePrefab;
	private GameObject _scratchNotePrefab;
	private GameObject _holdNotePrefab;
	private GameObject _holdAnchorPrefab;
	private GameObject _holdEffectPrefab;

	/// <summary>
	/// Set by the manager from the parsed chart before PlayNote is called.
	/// </summary>
	public List<NoteVariables> noteList { get; set; }
	public List<GameObject> instanceNoteList { get; private set; }

	private int doubleNoteCreateCount;
	/// <summary>
	/// Kept across passes, so the alternation continues from the last note of the previous pass.
	/// </summary>
	private bool noteColorChange = false;
	private int doubleNoteColorChangeNum = 2;

	void Awake ()
	{
		_singleNotePrefab = Resources.Load (GameSceneConstants.RESOURCES_PATH_SINGLENOTEPREFAB) as GameObject;
	}

	public void PlayNote ()
	{
		// Each call replaces the list, so notes from an earlier pass are no longer tracked here.
		instanceNoteList = new List<GameObject> ();
		for (int i = 0; i < noteList.Count; i++) {
			NoteVariables data = noteList [i];
			GameObject createNote;
			switch (data.noteType) {
				case NoteVariables.NoteType.SINGLE:
					createNote = CreateSingleNote (data);
					instanceNoteList.Add (createNote);
					break;
				default:
					break;
			}
		}
	}
		

	private GameObject CreateSingleNote (NoteVariables data)
	{
		GameObject note = CreateNote (_singleNotePrefab);
		note.GetComponent<BaseNoteController> ().SetUp (data);
		if (DataManager.IsNoteColorChangeFlag) {
			// Flipped before use, so the first note of the first pass gets true, the next false,
			// and so on.
			noteColorChange = !noteColorChange;
			note.transform.GetChild (0).GetComponent<BaseNoteAnimatorController> ().isNoteColorScheme = noteColorChange;
		}
		return note;
	}

	private GameObject CreateNote (GameObject prefab)
	{
		GameObject note = Instantiate (prefab) as GameObject;
		note.transform.parent = noteParent;
		// Renames the instance to the prefab's own name, which drops the clone suffix Unity adds.
		note.name = prefab.name;
		return note;
	}
}
