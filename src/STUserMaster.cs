/*
 * User master singleton holding the user level table, the maximum rank and a banner map keyed by
 * banner ID.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 *  ユーザのマスタデータ
 */
public class STUserMaster : STModelManager<STUserMaster>
{
	public static readonly string USER_LEVEL_TABLE_NAME = "user_level_table";

	private int[] _userLevelTable = null;
	private int _maxRank = 0;

	private Dictionary<int, STBannerItem> _bannerMap = new Dictionary<int, STBannerItem>();

	// ユーザレベルテーブルを返す
	public int[] userLevelTable
	{
		set { _userLevelTable = value; }
		get { return _userLevelTable; }
	}

	// ランクの最大値
	public int maxRank
	{
		set { _maxRank = value; }
		get { return _maxRank; }
	}

	/**
	 *  指定ランク -> 必要経験値
	 */
	public int GetNecessaryExp(int rank)
	{
		// A missing table or an out-of-range rank gives 0. E.g. a five-entry table returns values
		// for ranks 0 to 4 and gives 0 for rank 5 or -1.
		if (_userLevelTable == null)
		{
			return 0;
		}

		if (_userLevelTable.Length <= rank || rank < 0)
		{
			return 0;
		}

		return _userLevelTable[rank];
	}

	public Dictionary<int, STBannerItem> bannerMap
	{
		get { return _bannerMap; }
	}

	public bool RegisterBanner(STBannerItem banner)
	{
		// Registers the banner through the manager's Register helper, using the banner ID as key.
		return Register(_bannerMap, banner.id, banner, true);
	}
}
