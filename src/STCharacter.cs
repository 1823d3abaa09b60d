/*
 * Character model built from master data: per-level parameter rows, a skin dictionary keyed by
 * skin ID, a theme colour hex and a growth type. The level cap, the experience table and the
 * per-level experience maxima come from the character master by growth type, and the current skin
 * is read from and written to the character manager. SelectDefaultSkin both picks a skin and
 * records it as current, so reading image can change manager state.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * キャラモデル
 */
public class STCharacter : STCategorizedModel
{
	public static readonly string TABLE_NAME = "character_table";
	private string _name = string.Empty;                                                                                                // キャラ名
	private Dictionary<int, STCharacterSkin> _characterSkinDict = new Dictionary<int, STCharacterSkin>();                               // キャラスキン辞書　<スキンID, スキンモデル>
	private Dictionary<int, STCharacterParameter> _characterParameterTable = new Dictionary<int, STCharacterParameter>();                // レベル毎の各パラメータ数値 <レベル, パラメータ数値>
	private string _colorHex;                                                                                                           // キャラテーマカラー
	private GrowthType _growthType;                                                                                                     // 成長タイプ

	/**
	 * コンストラクタ
	 */
	public STCharacter(int id, string name, int growthType, string colorHex) : base(id)
	{
		_name = name;
		_growthType = (GrowthType)growthType;
		_colorHex = colorHex;
	}

	/**
	 * 指定レベルのパラメータをセット
	 * param level : Lv
	 * param parameter : パラメータモデル
	 */
	public void SetCharacterParameter(int level, STCharacterParameter parameter)
	{
		// Overwrites any row already set for the level instead of throwing.
		_characterParameterTable[level] = parameter;
	}

	public STCharacterParameter GetCharacterParameter(int level)
	{
		// Unknown levels give null.
		if (!_characterParameterTable.ContainsKey(level))
		{
			return null;
		}

		return _characterParameterTable[level];
	}

	public CharacterType characterType
	{
		// The master ID itself is cast to CharacterType.
		get { return (CharacterType)_id; }
	}

	public string name
	{
		get { return _name; }
	}

	// スキン画像
	public Sprite image
	{
		get
		{
			int skinId = STModelManager<STCharacterManager>.instance.GetCharacterCurrentSkin(_id);
			STCharacterSkin characterSkin;

			// If the current skin ID is not registered, the lowest-order skin is used instead.
			if (!_characterSkinDict.TryGetValue(skinId, out characterSkin))
			{
				characterSkin = SelectDefaultSkin();
				return characterSkin.image;
			}

			return characterSkin.image;
		}
	}

	public Dictionary<int, STCharacterSkin> characterSkinDict
	{
		get { return _characterSkinDict; }
	}
	
	public Dictionary<int, STCharacterParameter> characterParameterTable
	{
		get { return _characterParameterTable; }
	}

	public Color themeColor
	{
		get
		{
			Color color = new Color();

			// The stored hex has no leading #, so one is added; if parsing fails the result is
			// white.
			if (ColorUtility.TryParseHtmlString("#" + _colorHex, out color))
			{
				return color;
			}

			return Color.white;
		}
	}

	// 最大Lv
	public int maxLevel
	{
		get { return STModelManager<STCharacterMaster>.instance.GetMaxLevel(_growthType); }
	}

	public GrowthType growthType
	{
		get { return _growthType; }
	}

	// 指定レベルでの総合力
	public int GetTotalPower(int level)
	{
		if (!_characterParameterTable.ContainsKey(level))
		{
			return 0;
		}

		int power = 0;
		var param = _characterParameterTable[level];

		Debug.Log("[Character param] energy : " + param.energy + 
				", soul : " + param.soul +
				", mind : " + param.mind +
				", single : " + param.single +
				", doubleTap : " + param.doubleTap +
				", scratch : " + param.scratch +
				", flick : " + param.flick +
				", hold : " + param.hold +
				", tension : " + param.tension +
				", luck : " + param.luck +
				", critical : " + param.critical +
				", judgeCorrection : " + param.judgeCorrection +
				", cure : " + param.cure);

		// Each note-type value plus the buff factor is truncated to int on its own, so fractional
		// parts are lost term by term before the sum.
		power = param.energy +
				param.soul +
				param.mind +
				(int)(param.single + STParameterConstants.TOTAL_POWER_NOTE_TYPE_BUFF_FACTOR) +
				(int)(param.doubleTap + STParameterConstants.TOTAL_POWER_NOTE_TYPE_BUFF_FACTOR) +
				(int)(param.scratch + STParameterConstants.TOTAL_POWER_NOTE_TYPE_BUFF_FACTOR) +
				(int)(param.flick + STParameterConstants.TOTAL_POWER_NOTE_TYPE_BUFF_FACTOR) +
				(int)(param.hold + STParameterConstants.TOTAL_POWER_NOTE_TYPE_BUFF_FACTOR) +
				param.tension +
				param.luck +
				param.critical +
				param.judgeCorrection +
				param.cure;

		return power;
	}

	// 経験値テーブル
	public int[] expTable
	{
		get { return STModelManager<STCharacterMaster>.instance.GetExpTable(_growthType); }
	}

	// 最大経験値
	public int GetMaxExp(int level)
	{
		return STModelManager<STCharacterMaster>.instance.GetMaxExp(_growthType, level);
	}

	// 指定レベル最大に至るために必要な経験値
	public int GetNecessaryExpToMaxLevel(int currentLevel, int currentExp)
	{
		int necessaryExp = 0;
		// Sums the maxima from the current level through maxLevel, then subtracts the exp already
		// earned. E.g. level 3, maxLevel 4, maxima 100 and 150, exp 40: 100 + 150 - 40 = 210.
		for (int i = 1; i <= maxLevel; i++)
		{
			if (currentLevel <= i)
			{
				necessaryExp += GetMaxExp(i);
			}
		}
		necessaryExp -= currentExp;

		return necessaryExp;
	}

	// 指定経験値を現在経験値に足した際のレベルと、余り経験値を取得
	public void CalcExpAndLevel(int currentLevel, int currentExp, int addExp, out int level, out int exp)
	{
		level = currentLevel;
		exp = currentExp + addExp;

		// If the maximum at the start level is not positive, the summed exp stays on the current
		// level.
		int maxExp = GetMaxExp(level);
		if (maxExp <= 0)
		{
			return;
		}

		// Each pass spends one level's maximum and moves up a level. E.g. level 1, maxima 100 then
		// 120, exp 30 + 250 = 280: level 2 with 180, then level 3 with 60 if maxLevel allows,
		// stopping if 60 is below level 3's maximum.
		while (exp >= maxExp)
		{
			if (level == maxLevel)
			{
				// At the cap, any surplus is clipped to that level's maximum.
				if (exp > maxExp)
				{
					exp = maxExp;
				}

				return;
			}

			++level;
			exp -= maxExp;
			maxExp = GetMaxExp(level);

			if (maxExp < 0)
			{
				return;
			}
		}
	}

	// キャラスキンを登録
	public void RegisterCharacterSkin(STCharacterSkin skin)
	{
		// Duplicate skin IDs are logged and ignored, so the first registered skin wins.
		if (_characterSkinDict.ContainsKey(skin.id))
		{
			Debug.LogWarning("RegisterCharacterSkin : Already added skin : " + skin.id);
			return;
		}

		_characterSkinDict.Add(skin.id, skin);
	}

	// 優先の立ったスキンを選択した状態にして返す、存在しない場合は先頭のスキン
	public STCharacterSkin SelectDefaultSkin()
	{
		if (_characterSkinDict.Count <= 0)
		{
			return null;
		}

		List<STCharacterSkin> list = new List<STCharacterSkin>(_characterSkinDict.Values);
		
		// Sorts by ascending order value, so the skin with the smallest order becomes the default.
		list.Sort((STCharacterSkin a, STCharacterSkin b) =>
		{
			return a.order - b.order;
		});

		STCharacterSkin defaultSkin = list[0];
		STModelManager<STCharacterManager>.instance.SetCharacterCurrentSkin(_id, defaultSkin.id);
		return defaultSkin;
	}
}
