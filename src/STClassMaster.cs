/*
 * Keeps rank classes by id in a singleton and maps a player rating to a rank by scanning every
 * class for rating thresholds and order values. It also derives the rating range of one rank from
 * the next higher order, and builds sprite paths and display names for ranks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class STClassMaster : STModelManager<STClassMaster>{

	private Dictionary<int, STClass> _dataMap = new Dictionary<int, STClass>();

	public Dictionary<int, STClass> classList {
		get { return _dataMap; }
	}

	public void Clear() {
		_dataMap.Clear();
	}

	public STClass FindClassById(int id)
	{
		return FindByKey(_dataMap, id, null);
	}
		
	public bool RegisterClass(STClass classData, bool isOverride)
	{
		return Register(_dataMap, classData.id, classData, isOverride);
	}

	public string GetRankImagePathByRating(int rating)
	{
		// Builds the sprite path from the rank found for the rating; the folder and the image key
		// are joined with a slash.
		return ResourceNameConstants.RESOURCES_PATH_CLASS_SPRITES + "/" + GetRankByRating(rating).imageKey;
	}

	public static Sprite GetRankImageByKey(string key) {
		return Resources.Load<Sprite>(ResourceNameConstants.RESOURCES_PATH_CLASS_SPRITES + key);
	}

	public string GetRankImagePath()
	{
		return ResourceNameConstants.RESOURCES_PATH_CLASS_SPRITES;
	}

	/// <summary>
	/// Picks the class with the highest order whose rating threshold is at or below the given
	/// rating. With classes (rating 0, order 1), (1000, order 2) and (2000, order 3), rating 1500
	/// gives the order 2 class. Order starts at 0, so only classes with a positive order can be
	/// chosen; a negative rating gives null.
	/// </summary>
	public STClass GetRankByRating(int rating) {
		STClass ret = null;
		if(rating < 0) {
			return ret;
		}
		int order = 0;
		foreach(STClass data in _dataMap.Values) {
			if(data.rating <= rating && order < data.order) {
				ret = data;
				order = data.order;
			}
		}
		return ret;
	}

	/// <summary>
	/// min is the class's own threshold and max is one below the threshold of the class with the
	/// next larger order, so for a 1000 rating class followed by 2000, the range is 1000 to 1999.
	/// Both stay -1 for an unknown id, and max stays -1 for the top rank.
	/// </summary>
	public void GetMinMaxRating(int id, out int min, out int max) {
		min = -1;
		max = -1;	
		STClass data = FindClassById(id);
		if(data == null) {
			return;
		}
		min = data.rating;

		STClass nextRatingData = null;
		foreach(STClass nextData in _dataMap.Values) {
			if(data.order < nextData.order) {
				//次のランクなら
				if(nextRatingData == null || nextData.order < nextRatingData.order) {
					nextRatingData = nextData;
				}
			}
		}
		if(nextRatingData == null) {
			return;
		}
		max = nextRatingData.rating - 1;

	}


	public string GatRankName(string rankname)
	{
		string rankString = string.Empty;
		// The name is split on '・'; the first part is localized and a non-empty second part is
		// appended after a space, so "KEY・3" becomes the localized KEY text plus " 3".
		string[] splited = rankname.Split(new char[]{'・'});
		if (splited.Length != 0) {
			rankString = Localization.Get(splited[0], true);
			if (splited.Length > 1 && !(splited[1] == string.Empty)) {
				rankString = rankString + " " + splited[1];
			}
		}
		return rankString;
	}
}
