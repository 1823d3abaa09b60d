/*
 * Fills the body of the purchase confirmation dialog. The item view is set up from the item, and
 * the description is built from a localized count template that takes the count and the item name.
 * Either part is skipped when its serialized reference is unset.
 */
using CLViews;
using GameDataConstants;
using UnityEngine;
using UnityEngine.UI;

public class STPurchaseConfirmationDialogBodyView : MonoBehaviour
{
	[SerializeField]
	STConsumptionItemCountView _itemView;

	[SerializeField]
	CLTextView _descriptionText;

	public void Setup(STItem item, string itemName, int count)
	{
		if (_itemView != null)
		{
			_itemView.Setup(item);
		}

		if (_descriptionText != null)
		{
			string localizationBase = CLLanguageManager.Instance.GetLocalizedText("LOCALIZATION_ITEM_COUNT_TYPE_A");
			string str = string.Format(localizationBase, count.ToString(), itemName);
			Debug.Log ("check item name text " + localizationBase + " / str " + str);

			_descriptionText.SetText(
				"LOCALIZATION_ITEM_COUNT_TYPE_A", count.ToString(), itemName);
		}
	}
}
