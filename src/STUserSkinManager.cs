/*
 * Singleton list of skin ids the user owns, kept without duplicates in the order they were added.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class STUserSkinManager : STModelManager<STUserSkinManager>
{
	List<int> _userCharacterSkinList = new List<int>();

	public List<int> userCharacterSkinList {
		get {
			return _userCharacterSkinList;
		}
	}

	public void AddUserCharacterSkin(int skinId) {
		// Adding an id already in the list does nothing.
		if (_userCharacterSkinList.Contains(skinId)) {
			return;
		}
		_userCharacterSkinList.Add(skinId);
	}
}
