/*
 * Turns a parsed tutorial chart into note objects: Awake loads each note prefab once, and PlayNote
 * walks noteList in order, instantiating each note under noteParent with its NoteVariables. Hold
 * notes are wired in two passes that share an anchor: the start creates it and the end later finds
 * it among noteParent's children, so a hold's start must come before its end in noteList. One
 * noteColorChange flag, shared by single and double notes, alternates their colour scheme when
 * DataManager.IsNoteColorChangeFlag is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialNoteCreator : MonoBehaviour {

	[SerializeField]
	private Transform noteParent;

	public List<NoteVariables> noteList {
		get;
		set;
	}

	private GameObject _singleNotePrefab;
	private GameObject _doubleNotePrefab;
	private GameObject _flickNotePrefab;
	private GameObject _scratchNotePrefab;
	private GameObject _holdNotePrefab;
	private GameObject _holdAnchorPrefab;
	private GameObject _holdEffectPrefab;
	private int doubleNoteCreateCount;
	private bool noteColorChange;
	private int doubleNoteColorChangeNum = 2;

	void Awake() {
		_singleNotePrefab = (GameObject)Resources.Load (GameSceneConstants.RESOURCES_PATH_SINGLENOTEPREFAB);
		_doubleNotePrefab = (GameObject)Resources.Load (GameSceneConstants.RESOURCES_PATH_DOUBLENOTEPREFAB);
		_holdNotePrefab = (GameObject)Resources.Load (GameSceneConstants.RESOURCES_PATH_HOLDNOTEPREFAB);
		_flickNotePrefab = (GameObject)Resources.Load (GameSceneConstants.RESOURCES_PATH_FLICKNOTEPREFAB);
		_scratchNotePrefab = (GameObject)Resources.Load (GameSceneConstants.RESOURCES_PATH_SCRATCHNOTEPREFAB);
		_holdAnchorPrefab = (GameObject)Resources.Load (GameSceneConstants.RESOURCES_PATH_HOLDANCHORPREFAB);
		_holdEffectPrefab = (GameObject)Resources.Load (GameSceneConstants.RESOURCES_PATH_HOLDEFFECTPREFAB);
	}

	public void PlayNote() {
		GameObject obj = null;
			for (int j = 0; j < noteList.Count; j++) {
				NoteVariables noteData = noteList [j];
				switch (noteData.noteType) {
				case NoteVariables.NoteType.SINGLE:
					CreateSingleNote (noteData);
					break;
				case NoteVariables.NoteType.DOUBLE:
					CreateDoubleNote (noteData);
					break;
				case NoteVariables.NoteType.HOLDSTART:
					CreateHoldStartNote (noteData);
					break;
				case NoteVariables.NoteType.HOLDEND:
					CreateHoldEndNote (noteData);
					break;
				case NoteVariables.NoteType.FLICK:
					obj = CreateNote (_flickNotePrefab);
					obj.GetComponent<BaseNoteController>().SetUp(noteData);
					break;
				case NoteVariables.NoteType.SCRATCH:
					obj = CreateNote (_scratchNotePrefab);
					obj.GetComponent<BaseNoteController>().SetUp(noteData);
					break;
				}
			}

	}
//シングルノーツ作成メソッド
void CreateSingleNote(NoteVariables data) {
		GameObject obj = CreateNote (_singleNotePrefab);
		obj.GetComponent<BaseNoteController> ().SetUp (data);
		if (DataManager.IsNoteColorChangeFlag) {
			// Each single note flips the shared flag, so singles alternate A, B, A.
			noteColorChange = !noteColorChange;
			obj.transform.GetChild (0).GetComponent<BaseNoteAnimatorController> ().isNoteColorScheme = noteColorChange;
		}
}

	//ダブルノーツ作成メソッド
	void CreateDoubleNote(NoteVariables data) {
		GameObject obj = CreateNote (_doubleNotePrefab);
		obj.GetComponent<BaseNoteController>().SetUp(data);
		if (DataManager.IsNoteColorChangeFlag) {
			// Doubles flip only on every second note: at count 0 and 1 the colour is kept, and at
			// count 2 it flips and the count resets, so notes pair up as A, A, B, B.
			if (doubleNoteCreateCount >= doubleNoteColorChangeNum) {
				noteColorChange = !noteColorChange;
				doubleNoteCreateCount = 0;
			}
			obj.transform.GetChild (0).GetComponent<BaseNoteAnimatorController> ().isNoteColorScheme = noteColorChange;
			doubleNoteCreateCount++;
		}
	}

	//ホールド開始ノーツ作成メソッド
	public void CreateHoldStartNote(NoteVariables data) {
		GameObject holdStartObj = CreateNote (_holdNotePrefab);
		holdStartObj.GetComponent<BaseNoteController>().SetUp(data);
		GameObject anchorObj = CreateNote(_holdAnchorPrefab);
		HoldAnchorController anchorController = anchorObj.GetComponent<HoldAnchorController> ();
		anchorController.transform.parent = noteParent;
		anchorController.element1 = holdStartObj.transform;
		// The anchor is set up with the matching end note's variables, found by a holdStart equal
		// to this note's id.
		anchorController.SetUp(GetHoldEndVarible(data.noteID));
		holdStartObj.GetComponent<HoldNoteController> ().holdAnchorController = anchorController;
	}

	//ホールド終了ノーツ作成メソッド
	public void CreateHoldEndNote(NoteVariables data) {
		GameObject holdEndObj = CreateNote (_holdNotePrefab);
		// Looks for the child anchor whose noteVariables.noteID equals this end note's id; it
		// returns null when none matches.
		GameObject holdAnchorObj = GetHoldAnchorNote (data.noteID);
		HoldAnchorController anchorController = holdAnchorObj.GetComponent<HoldAnchorController> ();
		anchorController.transform.parent = noteParent;
		anchorController.element2 = holdEndObj.transform;
		holdEndObj.GetComponent<HoldNoteController> ().holdAnchorController = anchorController;
		holdEndObj.GetComponent<BaseNoteController>().SetUp(data);
	}

	private NoteVariables GetHoldEndVarible(int id) {
		NoteVariables vari  = new NoteVariables ();
		for (int i = 0; i < noteList.Count; i++) {
			// The first note whose holdStart names the given id wins; with no match, a freshly
			// constructed NoteVariables is returned.
			if (noteList [i].holdStart == id) {
				vari = noteList [i];
				break;
			}
		}
		return vari;
	}

	private GameObject CreateNote(GameObject prefab) {
		GameObject obj = Instantiate (prefab);
		//Gridの下にノーツをおく
		obj.transform.parent = noteParent;
		//複製した時の名前を元に戻す
		obj.name = prefab.name;
		return obj;
	}

	private GameObject GetHoldAnchorNote(int id) {
		for (int i = 0; i < noteParent.childCount; i++) {
			HoldAnchorController controller = noteParent.GetChild (i).GetComponent<HoldAnchorController> ();
			if (controller != null) {
				if (controller.noteVariables.noteID == id) {
					return noteParent.GetChild (i).gameObject;
				}
			}
		}
		return null;
	}
}
