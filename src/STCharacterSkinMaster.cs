/*
 * Singleton dictionary of character skins, filled through the shared Register helper and read by
 * id, with null for an unknown id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Skin data keyed by skin id.
/// </summary>
public class STCharacterSkinMaster : STModelManager<STCharacterSkinMaster> {
	private Dictionary<int, STCharacterSkin> _dataMap = new Dictionary<int, STCharacterSkin>();

	//キャラクタースキン情報
	public Dictionary<int, STCharacterSkin> skinMap {
		get { return _dataMap; }
	}

	//キャラクタースキン情報をクリア
	public void ClearCharacterSkinData() {
		_dataMap.Clear();
	}

	//キャラクタースキン情報を登録
	public bool RegisterCharacterSkin(STCharacterSkin characterSkin, bool isOverride) {
		// With isOverride false, a duplicate skin id is rejected and false is returned.
		return Register(_dataMap, characterSkin.id, characterSkin, isOverride);
	}

	//キャラクタースキン情報を取得
	public STCharacterSkin FindSkinById(int characterSkinId) {
		return FindByKey(_dataMap, characterSkinId, null);
	}
}
