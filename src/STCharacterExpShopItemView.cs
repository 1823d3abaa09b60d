/*
 * Shows one orb-priced character experience entry and runs its purchase confirmation. The base
 * Setup fills the view from the store entry, and SetParent links the character experience tab
 * menu; until that link is set, a purchase tap does nothing. The tap opens a dialog with a cancel
 * button and an orb-cost button. Only the orb button sends the purchase request, through the
 * parent and with this entry's id.
 */
using UnityEngine;
using UnityEngine.Events;
using CLViews;
using GameDataConstants;
using ApiHandleConstants;
using ApiRequestParameter;
using Message;

public class STCharacterExpShopItemView : STSuperOrbShopView
{
	STCharacterExpShopTabMenuView _parent;

	void Start()
	{
	}

	public void Setup (STOrbStoreItem model)
	{
		base.Setup(model);
	}

	public void SetParent(STCharacterExpShopTabMenuView parent)
	{
		_parent = parent; 
	}

	public void OnClickPurchaseButton()
	{
		if (_parent == null)
		{
			return;
		}

		GameObject bodyObj = CLDialogController.Instance.ShowDialog("LOCALIZATION_PURCHASE_ITEM_CONFIRMATION", _dialogBodyPrefab);
		STPurchaseConfirmationDialogBodyView purchaseConfirmationDialog = CLDialogView.GetExtensionData<STPurchaseConfirmationDialogBodyView>(bodyObj);

		// Setup item view
		STItem item = STModelManager<STItemMaster>.instance.FindItemById((int)ItemType.CHARACTER_EXP_ITEM);
		// The count line is filled only when the character experience item exists in the item
		// master and the stored count is zero or more.
		if (item != null && _orbStoreItem.count >= 0)
		{
			string itemName = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_CHARACTER_EXP");
			purchaseConfirmationDialog.Setup(item, itemName, _orbStoreItem.count);
		}

		// Add Negative and Positive button
		CLDialogView dialogView = bodyObj.GetComponent<CLDialogView>();

		GameObject orbButton = Instantiate(_dialogButtonPrefab) as GameObject;
		STItem orbItem = STModelManager<STItemMaster>.instance.FindItemById((int)ItemType.ORB);
		if (orbItem != null)
		{
			string localizationKey = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_PURCHASE_ITEM_BY_ITEM");
			string str = string.Format(localizationKey, _orbStoreItem.value.ToString());
			orbButton.GetComponent<STDialogButton>().Setup(orbItem, str);
		}

		// Setup buttons
		string cancel = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_CANCEL");
		dialogView.AddButton(cancel);
		dialogView.AddButton(orbButton, () => 
			{
				_parent.SendPurchaseOrbItemRequest(_orbStoreItem.id);
			});
	}
}
