/*
 * Shows one orb-priced shop entry from an STOrbStoreItem, with no expiration label. _tab records
 * which shop tab the view belongs to.
 */
using UnityEngine;
using UnityEngine.UI;

public class STSuperOrbShopView : STSuperShopItemView {

	[SerializeField] private STShopSceneConstants.ShopTab _tab;

	protected STOrbStoreItem _orbStoreItem;

	//ダイアログのPrefab
	[SerializeField] protected GameObject _dialogBodyPrefab;
	[SerializeField] protected GameObject _dialogButtonPrefab;

	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * Public Methods
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */

	public virtual void Setup(STOrbStoreItem model) {
		_orbStoreItem = model;

		// An empty image name, or a sprite missing from the shop sprite folder, both fall back to
		// the item's own icon view.
		if (model.imageFileName == string.Empty) {
			SetupItemView(_orbStoreItem.itemId);
		} else {
			Sprite sprite = Resources.Load<Sprite>(SHOP_IMAGE_FILE_PATH + model.imageFileName);
			if (sprite) {
				SetupShopImageView(sprite);
			} else {
				SetupItemView(_orbStoreItem.itemId);
			}
		}

		string itemName = STModelManager<STItemMaster>.instance.FindItemById(_orbStoreItem.itemId).name;
		// For example, an item named Boost with count 3 reads "Boost × 3".
		SetupNameLebel(itemName + " × " + _orbStoreItem.count);
		SetupDescription(_orbStoreItem.description);

		SetupItemCountButtonView(ItemType.ORB, _orbStoreItem.value);
		SetupExpirationView(-1);
	}

	public STShopSceneConstants.ShopTab GetTab() {
		return _tab;
	}
}
