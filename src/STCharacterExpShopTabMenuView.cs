/*
 * Fills the character experience tab by scanning every orb store entry in the shop master and
 * skipping those whose item id is not the character experience type. Each match gets an item view
 * that is linked back to this menu and placed under the shared parent object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CLViews;
using GameDataConstants;

public class STCharacterExpShopTabMenuView : STSuperShopTabMenuView
{
	[SerializeField]
	GameObject _characterExpShopItemPrefab;

	void Start()
	{
	}

	public void Setup()
	{
		List<STOrbStoreItem> orbStoreItemList = STModelManager<STShopMaster>.instance.orbStoreItemDataMap.Values.ToList();

		foreach (STOrbStoreItem orbStoreItem in orbStoreItemList)
		{
			if (orbStoreItem.itemId != (int)ItemType.CHARACTER_EXP_ITEM)
			{
				continue;
			}

			GameObject shopItemObj = Instantiate(_characterExpShopItemPrefab) as GameObject;
			shopItemObj.GetComponent<STCharacterExpShopItemView>().Setup(orbStoreItem);
			shopItemObj.GetComponent<STCharacterExpShopItemView>().SetParent(this);
			shopItemObj.transform.SetParent(_parentObject.transform, false);
		}
	}
}
