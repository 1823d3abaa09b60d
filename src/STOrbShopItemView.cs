/*
 * Displays one orb bundle that is bought with real money. SetupView stores the model, shows either
 * a shop image or the fallback item view, and fills the name, the description and the price. A
 * purchase tap passes the bundle id to the parent tab menu, and it does nothing until SetParent
 * has been called.
 */
using CLViews;
using GameDataConstants;
using UnityEngine;
using UnityEngine.UI;
using HTTP;

public class STOrbShopItemView : STSuperShopItemView
{
	STOrbShopTabMenuView _parent;

	[SerializeField]
	CLTextView _priceLabel;

	[SerializeField]
	CLButtonView _purchaseButton;

	STOrbShop _orbShop;

	public CLButtonView purchaseButton { get{ return _purchaseButton; } }

	void Start()
	{
	}

	public void SetupView(STOrbShop model)
	{
		_orbShop = model;

		// An empty file name falls back to SetupItemView(0), and so does a name with no matching
		// sprite under the shop image path.
		if (model.imageFileName == string.Empty)
		{
			SetupItemView(0);
		}
		else
		{
			Sprite sprite = Resources.Load<Sprite>(SHOP_IMAGE_FILE_PATH + model.imageFileName);
			if (sprite)
			{
				SetupShopImageView(sprite);
			}
			else
			{
				SetupItemView(0);
			}
		}

		string orbLabel = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_ORB");
		string itemName = orbLabel + " × " + model.count.ToString();
		SetupNameLebel(itemName);
		SetupDescription(model.description);
		SetupExpirationView(-1);

		SetupPriceLabel();
	}

	private void SetupPriceLabel()
	{
		if (_priceLabel == null)
		{
			return;
		}

		_priceLabel.SetText("LOCALIZATION_CURRENCY_SYMBOL", _orbShop.priceAndroid);
	}

	public void SetParent(STOrbShopTabMenuView parent)
	{
		_parent = parent; 
	}

	public void OnClickPurchaseButton()
	{
		if (_parent == null)
		{
			return;
		}

		_parent.PurchaseItem(_orbShop.bundleId);
	}
}
