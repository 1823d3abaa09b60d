/*
 * Stores character records by id in a singleton dictionary. Per-level parameters are kept inside
 * each character record, so a character must be registered before RegisterCharacterParameter can
 * succeed. Two assignable tables indexed by GrowthType give the level cap and the per-level EXP
 * values, and out-of-range lookups return 0 or null instead of throwing. The enum overload of
 * FindCharacterById casts to int and runs the same lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class STCharacterMaster : STModelManager<STCharacterMaster> {
	public static readonly string CHARACTER_LEVEL_TABLE_NAME = "character_level_table";
	private Dictionary<int, STCharacter> _dataMap = new Dictionary<int, STCharacter>();

	//キャラクター情報
	public Dictionary<int, STCharacter> characterMap {
		get { return _dataMap; }
	}

	//キャラクター情報をクリア
	public void ClearCharacterData() {
		_dataMap.Clear();
	}

	//キャラクター情報を登録
	public bool RegisterCharacter(STCharacter character, bool isOverride) {
		return Register(_dataMap, character.id, character, isOverride);
	}

	//キャラクター情報を取得
	public STCharacter FindCharacterById(int characterId) {
		return FindByKey(_dataMap, characterId, null);
	}

	//キャラクター情報を取得
	public STCharacter FindCharacterById(CharacterType characterId) {
		return FindCharacterById((int)characterId);
	}

	//レベルでのキャラクター情報を登録
	public bool RegisterCharacterParameter(int characterId, int level, STCharacterParameter characterParameter) {
		// Returns false and stores nothing when the character id is unknown.
		STCharacter character = FindCharacterById(characterId);
		if(character == null) {
			return false;
		}
		character.SetCharacterParameter(level, characterParameter);
		return true;
	}

	//パラメータ情報を取得
	public STCharacterParameter FindCharacterParameter(int characterId, int level) {
		STCharacter character = FindCharacterById(characterId);
		if(character == null) {
			return null;
		}
		return character.GetCharacterParameter(level);
	}

	//キャラクターのレベル上限はテーブルから取得
	private int[] _maxLevelTable;
	public int[] maxLevelTable {
		get { return _maxLevelTable; }
		set { _maxLevelTable = value; }
	}
	public int GetMaxLevel(GrowthType growthType) {
		// The GrowthType value is used directly as the array index; with a three-entry table,
		// growth type 3 or higher returns 0.
		if(_maxLevelTable.Length <= (int)growthType || _maxLevelTable.Length == 0) {
			return 0;
		}
		return _maxLevelTable[(int)growthType];
	}

	//キャラクターの指定レベルのEXPはテーブルから取得
	private int[][] _expTable;
	public int[][] expTable {
		get { return _expTable; }
		set { _expTable = value; }
	}
	public int[] GetExpTable(GrowthType growthType) {
		// An index past the end of the table yields null, which GetMaxExp turns into 0.
		if(_expTable.Length <= (int)growthType || _expTable.Length == 0) {
			return null;
		}
		return _expTable[(int)growthType];
	}
	public int GetMaxExp(GrowthType growthType, int level) {
		int[] levelArray = GetExpTable(growthType);
		if(levelArray == null) {
			return 0;
		}
		// The level is the array index: with an array of length 50, level 49 is the last value
		// read and level 50 returns 0.
		if(levelArray.Length <= level || levelArray.Length == 0) {
			return 0;
		}
		return levelArray[level];
	}
}
