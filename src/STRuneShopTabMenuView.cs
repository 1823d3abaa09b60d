/*
 * Fills the rune tab by scanning every orb store entry in the shop master and skipping those whose
 * item id is not the rune type. Each match gets an item view that is linked back to this menu and
 * placed under the shared parent object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CLViews;
using GameDataConstants;

public class STRuneShopTabMenuView : STSuperShopTabMenuView
{
	[SerializeField]
	GameObject _runeShopItemPrefab;

	void Start()
	{
	}

	public void Setup()
	{
		List<STOrbStoreItem> orbStoreItemList = STModelManager<STShopMaster>.instance.orbStoreItemDataMap.Values.ToList();

		foreach (STOrbStoreItem orbStoreItem in orbStoreItemList)
		{
			if (orbStoreItem.itemId != (int)ItemType.RUNE)
			{
				continue;
			}

			GameObject shopItemObj = Instantiate(_runeShopItemPrefab) as GameObject;
			shopItemObj.GetComponent<STRuneShopItemView>().Setup(orbStoreItem);
			shopItemObj.GetComponent<STRuneShopItemView>().SetParent(this);
			shopItemObj.transform.SetParent(_parentObject.transform, false);
		}
	}
}
