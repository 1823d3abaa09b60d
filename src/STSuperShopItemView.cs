/*
 * Base class for shop entry views. Subclasses call these protected setters to fill the image,
 * name, description, price button and expiration label. Each setter except the price one skips a
 * view that isn't assigned.
 */
using UnityEngine;

public class STSuperShopItemView : MonoBehaviour {
	[SerializeField] private STSuperItemView _itemView = null;
	[SerializeField] private CLViews.CLImageView _shopImageView;
	[SerializeField] private CLViews.CLTextView _nameLabelView;
	[SerializeField] private CLViews.CLTextView _itemDescriptionView;
	[SerializeField] private CLViews.CLTextView _expirationView;
	[SerializeField] private STConsumptionItemCountView _itemCountButtonView;

 	/// <summary>
 	/// Resources-relative folder; subclasses append a sprite file name to it.
 	/// </summary>
 	protected readonly string SHOP_IMAGE_FILE_PATH = "UI/STShopScene/Sprites/";

	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * Protected Methods
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */

	protected void SetupShopImageView(Sprite sprite) {
		if (_shopImageView) {
			_shopImageView.SetSprite(sprite);
		}
	}

	protected void SetupItemView(int itemId) {
		if (_itemView == null) {
			return;
		}
		STSuperItem item = STModelManager<STItemMaster>.instance.FindItemById(itemId);
		if (item != null) {
			_itemView.Setup(item);
			//中身は146だが特殊な使われ縦横比固定方法だと下2列が隠れるので画像のアスペクト比固定
			_itemView.itemImage.GetComponent<UnityEngine.UI.Image>().preserveAspect = true;
		}
	}

	protected void SetupNameLebel(string name) {
		if (_nameLabelView) {
			_nameLabelView.SetText(name);
		}
	}

	protected void SetupItemCountButtonView(ItemType itemType, int price) {
		// The ItemType value doubles as the item id of the currency. If no such item exists, the
		// price button is left untouched.
		STItem item = STModelManager<STItemMaster>.instance.FindItemById((int)itemType);
		if (item == null) {
			return;
		}

		_itemCountButtonView.Setup(item, price);
	}

	protected void SetupDescription(string description) {
		if (_itemDescriptionView) {
			_itemDescriptionView.SetText(description);
		}
	}

	protected void SetupExpirationView(int count) {
		if (_expirationView == null) {
			return;
		}

		// Negative counts hide the label, as the orb view does with -1. A count of 0 or more is
		// shown as text, e.g. 3 as "3".
		if (count < 0) {
			_expirationView.gameObject.SetActive(false);
		} else {
			_expirationView.gameObject.SetActive(true);
			_expirationView.SetText(count.ToString());
		}
	}
}
