/*
 * Holds one tutorial step. Its index doubles as its position in the tutorial list, and
 * description_jp stores a localization key. The Is checks cover indices 0 to 3.
 */
using UnityEngine;

public class TutorialModel {

	public int index;
	public string description_jp;
	public string description_en;
	public string name = string.Empty;

	public TutorialModel(int index, string name, string description_key, string description_en) {
		this.index = index;
		this.name = name;
		this.description_jp = description_key;
		this.description_en = description_en;
	}
		
	public bool IsSingle() {
		return index == 0;
	}

	public bool IsDouble() {
		return index == 1;
	}

	public bool IsFlick() {
		return index == 2;
	}

	public bool IsHold() {
		return index == 3;
	}
}
