/*
 * Fills the boost tab by scanning every orb store entry in the shop master and skipping those
 * whose item id is not the boost type. Each match gets an item view that is linked back to this
 * menu and placed under the shared parent object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CLViews;
using GameDataConstants;

public class STBoostShopTabMenuView : STSuperShopTabMenuView
{
	[SerializeField]
	GameObject _boostShopItemPrefab;

	void Start()
	{
	}

	public void Setup()
	{
		List<STOrbStoreItem> orbStoreItemList = STModelManager<STShopMaster>.instance.orbStoreItemDataMap.Values.ToList();

		foreach (STOrbStoreItem orbStoreItem in orbStoreItemList)
		{
			if (orbStoreItem.itemId != (int)ItemType.BOOST)
			{
				continue;
			}

			GameObject shopItemObj = Instantiate(_boostShopItemPrefab) as GameObject;
			shopItemObj.GetComponent<STBoostShopItemView>().Setup(orbStoreItem);
			shopItemObj.GetComponent<STBoostShopItemView>().SetParent(this);
			shopItemObj.transform.SetParent(_parentObject.transform, false);
		}
	}
}
